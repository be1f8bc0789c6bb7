/*
 * Builds the list entries for choosing a connected USB device: each entry keeps the connected
 * device it stands for and shows a label "[SessionNr] …" as its Content. The one-argument
 * constructor labels the device as unknown. The two-argument constructor first checks that the
 * connected and base devices share a unique id, then shows the localized device name and, when a
 * project is loaded, a project label and the project name. Every text comes from the process-wide
 * Messages.Global. The nested NUnit tests swap that global for stubs that record which message ids
 * were asked for, so the number and order of lookups is part of the tested contract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
  /// <summary>
  /// Being a ListBoxItem, an instance can be added to a ListBox as it is; the ListBox shows its
  /// Content string.
  /// </summary>
  public class UsbDeviceSelectionItem: ListBoxItem
  {
    /// <summary>
    /// Each constructor sets this only after its null checks pass, so a constructed item never
    /// holds null here.
    /// </summary>
    private IConnectedDevice _ConnectedDevice = null;
    /// <summary>
    /// Class id 159 identifies this class in every error it raises; method id 1 is the one-argument
    /// constructor and 2 is the two-argument one, and the tests assert these exact numbers.
    /// </summary>
    private ErrorConfig _ErrorConfig = new ErrorConfig(errStream, "FMSCStudio", 159);
    /// <summary>
    /// Static initializers run before the first instance is created, so errStream is already loaded
    /// when the instance field above builds its ErrorConfig, even though it is declared later.
    /// </summary>
    private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml");

    public UsbDeviceSelectionItem(IConnectedDevice connectedDevice)
    {
      // Error (class 159, method 1, error 1).
      if (connectedDevice == null)
        throw new FE_NullPointerException(new Error(_ErrorConfig, 1, 1));

      this._ConnectedDevice = connectedDevice;

      // With SessionNr 0 and an unknown-device text of "Unknown Device", Content becomes "[0]
      // Unknown Device"; exactly one message is looked up.
      Content = "[" + connectedDevice.SessionNr + "] "
        + Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice");
    }


    public UsbDeviceSelectionItem(IConnectedDevice connectedDevice, IBaseDevice baseDevice)
    {
      // The checks run in a fixed order: connected device null is error 1, base device null is
      // error 2, and a unique id problem is error 3, so the first failing check decides the error
      // that is raised.
      if (connectedDevice == null)
        throw new FE_NullPointerException(new Error(_ErrorConfig, 1, 2));
      if (baseDevice == null)
        throw new FE_NullPointerException(new Error(_ErrorConfig, 2, 2));
      // The ids must be equal and the connected id must not be null; for example, a connected id
      // of 0 against a base id of UInt32.MaxValue raises error 3.
      if (connectedDevice.DeviceUniqueId != baseDevice.UsbActions.DeviceUniqueId || connectedDevice.DeviceUniqueId == null)
        throw new FE_InvalidDataException(new Error(_ErrorConfig, 3, 2));

      this._ConnectedDevice = connectedDevice;

      // With a project present, two messages are looked up (device name and project label);
      // without one, only the device name is looked up.
      if (connectedDevice.ProjectName != null)
      {
        // The device name message id is the base device id with "-Name" appended, e.g.
        // "Cyvofen_Id_Dev_0_Master" gives "Cyvofen_Id_Dev_0_Master-Name".
        string deviceName = Messages.Global.Get(baseDevice.Id + "-Name");
        // Traced with the test values: SessionNr 0, name "FMSC-Master", label "Project:" and
        // project "Mein Projekt" give "[0] FMSC-Master Project: Mein Projekt".
        Content = "[" + connectedDevice.SessionNr + "] " + deviceName + " " 
          + Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_LabelProject")
          + " " + connectedDevice.ProjectName.ProjectName;
      }
      else
      {
        // Same name lookup as the project branch, so "[0] FMSC-Master" results when no project is
        // loaded.
        string deviceName = Messages.Global.Get(baseDevice.Id + "-Name");
        Content = "[" + connectedDevice.SessionNr + "] " + deviceName;
      }
    }


    /// <summary>
    /// Read-only, so callers can get back the device behind a selected entry but cannot swap it.
    /// </summary>
    public IConnectedDevice ConnectedDevice { get { return _ConnectedDevice; } }


    /// <summary>
    /// WPF controls such as ListBoxItem must be created on an STA thread, hence RequiresSTA; the
    /// tests run without a window.
    /// </summary>
    [TestFixture, RequiresSTA]
    private class UsbDeviceSelectionItemTest
    {
      [Test]
      public void Test_UsbDeviceSelectionItem_Constructor_OneParameter()
      {
        // A flag records that the catch ran, so the test also fails when no exception is thrown at
        // all.
        bool expectedExceptionThrown = false;
        try
        {
          new UsbDeviceSelectionItem((IConnectedDevice)null);
        }
        catch (Exception exc)
        {
          Assert.IsInstanceOf(typeof(FE_NullPointerException), exc, "FE_NullPointerException erwartet");
          // The exception is cast to FE_ErrorException to read the error numbers assigned in the
          // constructor.
          Assert.AreEqual(159, ((FE_ErrorException)exc).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
          Assert.AreEqual(1, ((FE_ErrorException)exc).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
          Assert.AreEqual(1, ((FE_ErrorException)exc).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
          expectedExceptionThrown = true;
        }
        Assert.IsTrue(expectedExceptionThrown, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-1 (IConnectedDevice)");

        string deviceNameInMsm = "Unknown Device";
        List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
        keyValuePairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice", deviceNameInMsm));
        MessagesStubTemplate glbMsm = new MessagesStubTemplate(keyValuePairs);
        // Messages.Global is shared process-wide, so each test installs its own stub before
        // building an item; earlier tests' stubs would otherwise leak in.
        Messages.Global = glbMsm;

        const UInt16 sessionNr = 0;
        ConnectedDeviceStub cd = new ConnectedDeviceStub
        {
          ProjectName = null,
          SessionNr = sessionNr
        };
        UsbDeviceSelectionItem usbDeviceSelectionItem = new UsbDeviceSelectionItem(cd);
        // The stub records every requested id, so an extra or missing lookup in the constructor
        // fails here.
        Assert.AreEqual(1, glbMsm.AbgefragteMsgIds.Count, "Es wurden zuwenige / zuviele Messages bei GloablMessages abgefragt");
        Assert.AreEqual("Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice", glbMsm.AbgefragteMsgIds[0], "Es wurde bei Global die falsche MessageId abgerufen");
        Assert.AreEqual("[" + sessionNr + "] " + deviceNameInMsm, usbDeviceSelectionItem.Content, "Der Content wurde falsch gesetzt");
      }


      [Test]
      public void Test_UsbDeviceSelectionItem_Constructor_TwoParameter()
      {
        bool expectedExceptionThrown = false;
        try
        {
          // A non-null base stub is passed so that only the connected-device null check can fail,
          // giving error 1 of method 2.
          new UsbDeviceSelectionItem((IConnectedDevice)null, new BaseDeviceStub());
        }
        catch (Exception exc)
        {
          Assert.IsInstanceOf(typeof(FE_NullPointerException), exc, "FE_NullPointerException erwartet");
          Assert.AreEqual(159, ((FE_ErrorException)exc).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
          Assert.AreEqual(2, ((FE_ErrorException)exc).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
          Assert.AreEqual(1, ((FE_ErrorException)exc).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
          expectedExceptionThrown = true;
        }
        Assert.IsTrue(expectedExceptionThrown, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-1 (IConnectedDevice");

        expectedExceptionThrown = false;
        try
        {
          // The connected device is a default stub, so the first check passes and the null base
          // device yields error 2.
          new UsbDeviceSelectionItem(new ConnectedDeviceStub(), (IBaseDevice)null);
        }
        catch (Exception exc)
        {
          Assert.IsInstanceOf(typeof(FE_NullPointerException), exc, "FE_NullPointerException erwartet");
          Assert.AreEqual(159, ((FE_ErrorException)exc).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
          Assert.AreEqual(2, ((FE_ErrorException)exc).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
          Assert.AreEqual(2, ((FE_ErrorException)exc).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
          expectedExceptionThrown = true;
        }
        Assert.IsTrue(expectedExceptionThrown, "FE_NullPointerException erwartet");

        // The ids are made unequal (UInt32.MaxValue against 0) so that the id check raises error
        // 3.
        BaseDeviceStub baseDevice = new BaseDeviceStub
        {
          UsbActions = new BaseUsbActionsStub() { DeviceUniqueId = System.UInt32.MaxValue }
        };
        ConnectedDeviceStub connectedDevice = new ConnectedDeviceStub
        {
          DeviceUniqueId = 0
        };
        expectedExceptionThrown = false;
        try
        {
          new UsbDeviceSelectionItem((IConnectedDevice)connectedDevice, (IBaseDevice)baseDevice);
        }
        catch (Exception exc)
        {
          Assert.IsInstanceOf(typeof(FE_InvalidDataException), exc, "FE_InvalidDataException erwartet");
          Assert.AreEqual(159, ((FE_ErrorException)exc).error.ClassID, "Es wurde eine falsche Class-Id gesetzt");
          Assert.AreEqual(2, ((FE_ErrorException)exc).error.MethodID, "Es wurde eine falsche Method-Id gesetzt");
          Assert.AreEqual(3, ((FE_ErrorException)exc).error.ErrorID, "Es wurde eine falsche Error-Id gesetzt");
          expectedExceptionThrown = true;
        }
        Assert.IsTrue(expectedExceptionThrown, "FE_InvalidException erwartet: Die DeviceUniqueId von IConnectedDevice & IBaseDevice ist nicht gleich");


        string deviceNameInMsm = "Cyvofen_Id_Dev_0_Master-Name";
        string deviceName = "FMSC-Master";
        List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
        keyValuePairs.Add(new KeyValuePair<string, string>(deviceNameInMsm, deviceName));
        MessagesStubTemplate glbMsm = new MessagesStubTemplate(keyValuePairs);
        Messages.Global = glbMsm;

        // The device id plus "-Name" must match the stubbed message key, otherwise the name lookup
        // would not find "FMSC-Master".
        baseDevice = new BaseDeviceStub
        {
          Id = "Cyvofen_Id_Dev_0_Master",
          Texts = new iBaseText[] { new BaseTextStub() { Id = deviceNameInMsm } },
          UsbActions = new BaseUsbActionsStub() { DeviceUniqueId = System.UInt32.MaxValue }
        };

        // Equal ids now pass the check, and a null ProjectName takes the single-lookup branch.
        const UInt16 sessionNr = 0;
        connectedDevice = new ConnectedDeviceStub
        {
          DeviceUniqueId = System.UInt32.MaxValue,
          ProjectName = null,
          SessionNr = sessionNr
        };

        UsbDeviceSelectionItem usbDeviceSelectionItem = new UsbDeviceSelectionItem((IConnectedDevice)connectedDevice, (IBaseDevice)baseDevice);
        Assert.AreEqual(1, glbMsm.AbgefragteMsgIds.Count, "Es wurden zuwenige / zuviele Messages bei GloablMessages abgefragt");
        Assert.AreEqual(deviceNameInMsm, glbMsm.AbgefragteMsgIds[0], "Es wurde bei Global die falsche MessageId abgerufen");
        Assert.AreEqual("[" + sessionNr + "] " + deviceName, usbDeviceSelectionItem.Content, "Der Content wurde falsch gesetzt");


        deviceNameInMsm = "Cyvofen_Id_Dev_0_Master-Name";
        deviceName = "FMSC-Master";
        string projectLabel = "Project:";
        keyValuePairs = new List<KeyValuePair<string, string>>();
        keyValuePairs.Add(new KeyValuePair<string, string>(deviceNameInMsm, deviceName));
        keyValuePairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_LabelProject", projectLabel));
        glbMsm = new MessagesStubTemplate(keyValuePairs);
        Messages.Global = glbMsm;

        baseDevice = new BaseDeviceStub
        {
          Id = "Cyvofen_Id_Dev_0_Master",
          Texts = new iBaseText[] { new BaseTextStub() { Id = deviceNameInMsm } },
          UsbActions = new BaseUsbActionsStub() { DeviceUniqueId = System.UInt32.MaxValue }
        };

        String projectName = "Mein Projekt";
        ProjectNameModule pnm = new ProjectNameModule(projectName);
        const UInt16 sessionNrRePro = 0;
        connectedDevice = new ConnectedDeviceStub
        {
          DeviceUniqueId = System.UInt32.MaxValue,
          ProjectName = pnm,
          SessionNr = sessionNrRePro
        };

        // The project branch asks for two ids; Contains is used for each so the order of lookups
        // does not matter.
        usbDeviceSelectionItem = new UsbDeviceSelectionItem(connectedDevice, baseDevice);
        Assert.AreEqual(2, glbMsm.AbgefragteMsgIds.Count, "Es wurden zuwenige / zuviele Messages bei GloablMessages abgefragt");
        CollectionAssert.Contains((System.Collections.IEnumerable)glbMsm.AbgefragteMsgIds, deviceNameInMsm, "Bei Global wurde nicht mit der geforderten MessageId angefragt");
        CollectionAssert.Contains((System.Collections.IEnumerable)glbMsm.AbgefragteMsgIds, "Cyvofen_Id_Gui_UsbDeviceSelection_LabelProject", "Bei Global wurde nicht mit der geforderten MessageId angefragt");
        Assert.AreEqual("[" + sessionNrRePro + "] " + deviceName + " " + projectLabel + " " + projectName, usbDeviceSelectionItem.Content, "Der Content wurde falsch gesetzt");
      }


      [Test]
      public void Test_UsbDeviceSelectionItem_ConnectedDevice()
      {
        string messagesValue = "Fmsc-Device";
        // The one-argument constructor always queries Messages.Global, so a stub must be installed
        // even though only the property is checked here.
        MessagesStub glbMsmStub = new MessagesStub(messagesValue);
        Messages.Global = glbMsmStub;

        ConnectedDeviceStub cd = new ConnectedDeviceStub();
        UsbDeviceSelectionItem usbDeviceSelectionItem = new UsbDeviceSelectionItem(cd);
        Assert.IsNotNull(usbDeviceSelectionItem.ConnectedDevice, "Das im Konstruktor übergebene ConnectedDevice steht nicht über die Get-Accessor-Method der Property zur Verfügung");
        // The same instance passed in must come back, not a copy.
        Assert.AreEqual(cd, usbDeviceSelectionItem.ConnectedDevice, "Das im Konstruktor übergebene ConnectedDevice steht nicht über die Get-Accessor-Method der Property zur Verfügung");
      }


      private class BaseDeviceStub : BaseDeviceStubTemplate
      { }


      /// <summary>
      /// Only Text and Id can be set; every other member throws NotImplementedException, so any
      /// read of them during a test fails that test.
      /// </summary>
      private class BaseTextStub : iBaseText
      {
        #region iBaseText Member

        public System.Windows.TextAlignment Alignment
        {
          get { throw new NotImplementedException(); }
        }

        public Boolean IsActive
        {
          get { throw new NotImplementedException(); }
        }

        public Boolean FixPosition
        {
          get { throw new NotImplementedException(); }
        }

        public iBasePosition Position
        {
          get { throw new NotImplementedException(); }
        }

        public Boolean ReadOnly
        {
          get { throw new NotImplementedException(); }
        }

        public String ShowTrigger
        {
          get { throw new NotImplementedException(); }
        }

        public String Text
        {
          get;
          set;
        }

        public String Layout
        {
          get { throw new NotImplementedException(); }
        }

        public String ColorId
        {
          get { throw new NotImplementedException(); }
        }

        public String RatioId
        {
          get { throw new NotImplementedException(); }
        }

        public String StyleId
        {
          get { throw new NotImplementedException(); }
        }
        #endregion


        #region iBaseIdObject Member

        public String Id
        {
          get;
          set;
        }
        #endregion

        #region IBaseIdObject Member

        public IBaseIdObject Owner
        {
          get { throw new NotImplementedException(); }
        }

        public IBaseIdObject Find(string Id)
        {
          throw new NotImplementedException();
        }

        #endregion
      }


      /// <summary>
      /// The constructor check reads only DeviceUniqueId; CanEditDeviceNr throws if read.
      /// </summary>
      private class BaseUsbActionsStub: IBaseUsbActions
      {
        public bool CanEditDeviceNr
        {
          get { throw new System.NotImplementedException(); }
        }

        public bool CanEraseUserArea
        {
          get;
          set;
        }

        public bool CanLiveDebugStream
        {
          get;
          set;
        }

        public bool CanOpenProject
        {
          get;
          set;
        }

        public bool CanReadErrorLog
        {
          get;
          set;
        }

        public bool CanReadHistoryLog
        {
          get;
          set;
        }

        public bool CanSaveProject
        {
          get;
          set;
        }

        public uint DeviceUniqueId
        {
          get;
          set;
        }
      }


      /// <summary>
      /// Empty subclass, so the test can build connected devices through the shared template with
      /// object initializers.
      /// </summary>
      private class ConnectedDeviceStub: ConnectedDeviceStubTemplate
      { }
    }
  }
}
