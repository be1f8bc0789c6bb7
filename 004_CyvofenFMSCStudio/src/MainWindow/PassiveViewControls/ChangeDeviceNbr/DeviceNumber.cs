/*
 * View model for a dialog in which a passive device picks a new device number from 1 to
 * MAX_NBR_SLAVES, excluding numbers held by the master's other devices. The constructor validates
 * the device and the list of used numbers, copies that list and calls CalcFreeDeviceNbrs. That
 * call fills FreeDeviceNbrs and preselects the device's current number in SelectedDeviceNbr. When
 * only the device's own number is available, the label switches to the no-free text and OK is
 * disabled. SaveNewDeviceNbr later writes the bound selection back to the device. The nested NUnit
 * fixture builds the view model from stubs and checks these results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using NUnit.Framework;


namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr
{
    public class DeviceNumber : IDeviceNumberViewModel
    {
        /// <summary>
        /// Maximum number of Slaves
        /// </summary>
        private const int MAX_NBR_SLAVES = 16;

        private iPassiveDevice OwnDevice;
        /// <summary>
        /// Captured once at construction; it is always offered, preselected, and compared in
        /// SaveNewDeviceNbr to detect a change.
        /// </summary>
        private int OwnDeviceNbr_Initial;

        /// <summary>
        /// The dialog writes the user's choice here through the binding, and SaveNewDeviceNbr reads
        /// it.
        /// </summary>
        private TwoWayBindingValue<int> _SelectedDeviceNbr = new TwoWayBindingValue<int>();
        public TwoWayBindingValue<int> SelectedDeviceNbr { get { return _SelectedDeviceNbr; } }

        /// <summary>
        /// Ascending array of selectable numbers; it always has at least one entry, the device's
        /// own number.
        /// </summary>
        private TwoWayBindingValue<int[]> _FreeDeviceNbrs = new TwoWayBindingValue<int[]>();
        public TwoWayBindingValue<int[]> FreeDeviceNbrs { get { return _FreeDeviceNbrs; } }

        /// <summary>
        /// Windows-Title
        /// </summary>
        public string WindowTitle { get; private set; }
        /// <summary>
        /// Windows-Label (%0 --> Initial Device Number)
        /// </summary>
        public string WindowLabel { get; private set; }

        /// <summary>
        /// OK-Button enabled
        /// </summary>
        public bool OK_Button_Enabled { get; private set; }

        /// <summary>
        /// List with used Device Numbers of the other Passive Devices of this Master
        /// </summary>
        private int[] UsedDeviceNbrs;

        /// <summary>
        /// Error-Config
        /// </summary>
        protected ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 222);




        /// <summary>
        /// The null check must come before DeviceNr is read, and a device numbered 0 is rejected
        /// with error 2. Title and label are set before the used list is checked, so error 3 can
        /// still follow them.
        /// </summary>
        public DeviceNumber(iPassiveDevice owndevice, int[] useddevicenbrs, iMessages messages)
        {
            int i;
            Error err;
            FE_ErrorException fex;

            if (owndevice == null)
            {
                throw (new FE_NullPointerException(new Error(_EC, 1)));
            }

            OwnDevice = owndevice;
            OwnDeviceNbr_Initial = owndevice.DeviceNr;
            if (OwnDeviceNbr_Initial == 0)
            {
                throw (new FE_ErrorException(new Error(_EC, 2)));
            }

            WindowTitle = messages.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Title");
            WindowLabel = messages.InsertParameterToString(messages.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Label"), new List<string> { OwnDeviceNbr_Initial.ToString() });

            OK_Button_Enabled = true;

            // The list may hold up to MAX_NBR_SLAVES + 1 entries (17); null, empty or longer lists
            // raise error 3.
            if ((useddevicenbrs == null) || (useddevicenbrs.Length < 1) || (useddevicenbrs.Length > (MAX_NBR_SLAVES + 1)))
            {
                throw (new FE_ErrorException(new Error(_EC, 3)));
            }

            // Copied element by element, so later edits to the caller's array do not change the
            // free-number result.
            UsedDeviceNbrs = new int[useddevicenbrs.Length];
            for (i = 0; i < useddevicenbrs.Length; i++)
            {
                UsedDeviceNbrs[i] = useddevicenbrs[i];
            }

            try
            {
                if (CalcFreeDeviceNbrs() == false)
                {
                    WindowLabel = messages.InsertParameterToString(messages.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_LabelNoFree"), new List<string> { OwnDeviceNbr_Initial.ToString() });
                    OK_Button_Enabled = false;
                }
            }

            catch (Exception e)
            {
                err = new Error(_EC, 4);
                fex = e as FE_ErrorException;
                if (fex != null)
                {
                    err.Inner = fex.error;
                }
                throw (new FE_ErrorException(err));
            }
        }


        /// <summary>
        /// Works in two passes over 1..MAX_NBR_SLAVES: the first counts the free numbers to size
        /// the array, and the second fills it in ascending order. A number counts as free if it is
        /// the device's own or absent from the used list. With the tests' own number 1 and used
        /// {0,2,4,6,8}, this yields 12 numbers: 1,3,5,7,9..16. It returns false when the count is 0
        /// or 1.
        /// </summary>
        private bool CalcFreeDeviceNbrs()
        {
            int nfree = 0;
            int i;
            int n;


            for (i = 1; i <= MAX_NBR_SLAVES; i++)
            {
                if ((i == OwnDeviceNbr_Initial) || (UsedDeviceNbrs.Contains(i) == false))
                {
                    nfree++;
                }
            }

            // Set before either branch, so both the normal and the no-free path leave the
            // selection at the initial number.
            SelectedDeviceNbr.Value = OwnDeviceNbr_Initial;

            if (nfree <= 1)
            {
                // No free Device Numbers
                _FreeDeviceNbrs.Value = new int[1];
                _FreeDeviceNbrs.Value[0] = OwnDeviceNbr_Initial;
                return (false);
            }

            n = 0;
            _FreeDeviceNbrs.Value = new int[nfree];
            for (i = 1; i <= MAX_NBR_SLAVES; i++)
            {
                if ((i == OwnDeviceNbr_Initial) || (UsedDeviceNbrs.Contains(i) == false))
                {
                    _FreeDeviceNbrs.Value[n] = i;
                    n++;
                }
            }

            return (true);
        }


        /// <summary>
        /// Save new DeviceNr (if it differs from the old one) in OwnDevice
        /// </summary>
        public void SaveNewDeviceNbr()
        {
            // ACHTUNG: Bei Fehler sofort Return, da 'DeviceNr' der Geraeteklasse abgefragt wird !!!
            // set - Methode darf nur gesetzt werden, falls Wert != 0 (weil es sonst als 'unbekannt' gewertet wird)
            if (SelectedDeviceNbr.Value == OwnDeviceNbr_Initial)
            {
                return;
            }
            // Guards the setter against values outside 1..MAX_NBR_SLAVES, for example a binding
            // that left 0 or 17.
            if ((SelectedDeviceNbr.Value <= 0) || (SelectedDeviceNbr.Value > MAX_NBR_SLAVES))
            {
                return;
            }
            OwnDevice.DeviceNr = SelectedDeviceNbr.Value;

            return;
        }



        //======================================================== UnitTests ========================================================
        /// <summary>
        /// Tests fuer DeviceNumber
        /// </summary>       
        [TestFixture]
        class Test_DeviceNumber
        {
            /// <summary>
            /// Plain settable DeviceNr, so a test can read back what SaveNewDeviceNbr wrote.
            /// </summary>
            class PassiveDeviceStub : PassiveDeviceStubTemplateEmpty
            {
                public override int DeviceNr { get; set; }
            }

            class MessageStub : MessagesStubTemplate
            {
            }

            /// <summary>
            /// NUnit runs SetUp before each test, so every test starts from own number 1 and used
            /// {0,2,4,6,8}.
            /// </summary>
            private iPassiveDevice OwnDevice;
            private int[] UsedDeviceNbrs;
            private MessageStub MsgStub;


            [SetUp]
            public void SetUp()
            {
                MsgStub = new MessageStub();
                MsgStub.IdAndMsgPairs = new List<KeyValuePair<string, string>>();
                (MsgStub.IdAndMsgPairs).Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Title", "Test Title"));
                (MsgStub.IdAndMsgPairs).Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Label", "Test Label %0"));
                (MsgStub.IdAndMsgPairs).Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_LabelNoFree", "Label No Free %0"));

                OwnDevice = new PassiveDeviceStub();
                OwnDevice.DeviceNr = 1;
                UsedDeviceNbrs = new int[5];
                for (int i = 0; i < 5; i++)
                {
                    UsedDeviceNbrs[i] = 2 * i;
                }
            }

            [Test]
            public void Test_DeviceNumber_Constructor()
            {
                DeviceNumber uut = new DeviceNumber(OwnDevice, UsedDeviceNbrs, MsgStub);

                string Target_Title = MsgStub.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Title");
                Assert.AreEqual(Target_Title, uut.WindowTitle);

                String Target_Label = MsgStub.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Label") + "+" + OwnDevice.DeviceNr.ToString();
                Assert.AreEqual(Target_Label, uut.WindowLabel);
                
            }

            /// <summary>
            /// Checks that free numbers lie in range, are unique, strictly ascending and exclude
            /// every used number except the own one. As a nested class, it can read the private
            /// MAX_NBR_SLAVES and OwnDeviceNbr_Initial.
            /// </summary>
            [Test]
            public void Test_DeviceNumber_CalcFreeDeviceNbrs()
            {
                int i;
                int j;

                DeviceNumber uut = new DeviceNumber(OwnDevice, UsedDeviceNbrs, MsgStub);


                Assert.IsNotEmpty(uut.FreeDeviceNbrs.Value, "List 'FreeDeviceNbrs' is  empty");
                for (i = 0; i < uut.FreeDeviceNbrs.Value.Length; i++)
                {
                    Assert.Greater(uut.FreeDeviceNbrs.Value[i], 0, "Invalid value in List 'FreeDeviceNbrs' (<= 0, 0 = Master)");
                    Assert.LessOrEqual(uut.FreeDeviceNbrs.Value[i], MAX_NBR_SLAVES, "Invalid value in List 'FreeDeviceNbrs' (> MAX_NBR_SLAVES)");
                    for (j = 0; j < uut.FreeDeviceNbrs.Value.Length; j++)
                    {
                        if (i != j)
                        {
                            Assert.AreNotEqual(uut.FreeDeviceNbrs.Value[i], uut.FreeDeviceNbrs.Value[j], "List 'FreeDeviceNbrs' contains double values");
                        }
                    }
                }
                Assert.AreEqual(uut.OwnDeviceNbr_Initial, uut.SelectedDeviceNbr.Value);

                for (i = 0; i < (uut.FreeDeviceNbrs.Value.Length - 1); i++)
                {
                    Assert.Greater(uut.FreeDeviceNbrs.Value[i + 1], uut.FreeDeviceNbrs.Value[i], "List 'FreeDeviceNbrs' is not sorted correctly");
                }

                for (i = 0; i < UsedDeviceNbrs.Length; i++)
                {
                    if (UsedDeviceNbrs[i] != uut.OwnDeviceNbr_Initial)
                    {
                        // UsedDeviceNbr is not my own DeviceNbr
                        for (j = 0; j < uut.FreeDeviceNbrs.Value.Length; j++)
                        {
                            Assert.AreNotEqual(uut.FreeDeviceNbrs.Value[j], UsedDeviceNbrs[i], "List 'FreeDeviceNbrs' contains USED DeviceNbr");
                        }
                    }
                }
            }

            [Test]
            public void Test_DeviceNumber_CalcFreeDeviceNbrs_No_Free_DeviceNumber()
            {
                int i;

                // All of 1..16 are used, including the own number 1, so the count is 1 and
                // CalcFreeDeviceNbrs returns false.
                UsedDeviceNbrs = new int[MAX_NBR_SLAVES];
                for (i = 0; i < MAX_NBR_SLAVES; i++)
                {
                    UsedDeviceNbrs[i] = i + 1;
                }

                DeviceNumber uut = new DeviceNumber(OwnDevice, UsedDeviceNbrs, MsgStub);


                Assert.IsNotEmpty(uut.FreeDeviceNbrs.Value, "List 'FreeDeviceNbrs' is  empty");
                Assert.AreEqual(1, uut.FreeDeviceNbrs.Value.Length, "Mehr als die eigene DeviceNbr in FreeDeviceNbrs");
                Assert.AreEqual(uut.OwnDeviceNbr_Initial, uut.FreeDeviceNbrs.Value[0]);
                Assert.AreEqual(uut.OwnDeviceNbr_Initial, uut.SelectedDeviceNbr.Value);

                String Target_Title = MsgStub.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Title");
                Assert.AreEqual(Target_Title, uut.WindowTitle);

                String Target_Label = MsgStub.Get("Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_LabelNoFree") + "+" + OwnDevice.DeviceNr.ToString();
                Assert.AreEqual(Target_Label, uut.WindowLabel);
            }

            [Test]
            public void Test_DeviceNumber_SaveNewDeviceNbr()
            {
                DeviceNumber uut = new DeviceNumber(OwnDevice, UsedDeviceNbrs, MsgStub);

                // The selection still equals the initial number, so the call returns early and
                // DeviceNr stays 1, which the assertions then check.
                uut.SaveNewDeviceNbr();
                Assert.AreEqual(uut.SelectedDeviceNbr.Value, OwnDevice.DeviceNr);
                Assert.Greater(OwnDevice.DeviceNr, 0, "Invalid value for 'DeviceNbr' in object 'OwnDevice' (<= 0, 0 = Master)");
                Assert.LessOrEqual(OwnDevice.DeviceNr, MAX_NBR_SLAVES, "Invalid value for 'DeviceNbr' in object 'OwnDevice' (> MAX_NBR_SLAVES)");
            }
        }
    }
}
