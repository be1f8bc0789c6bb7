/*
 * Presents the four safety-output off-delay values of one device as a bindable view model that is
 * also a data item, with each value limited to 0 to 60000. Every iDataItem member is passed on to
 * an inner DataItem, whose Items collection holds the bind index, the bind table name, the ID and
 * the four output elements. Either constructor builds those elements and then creates the string
 * binding targets. The first constructor starts from a passive device with all delays at zero, and
 * the second from stored elements that it swaps for change-tracking copies. When any output
 * element changes, Event_HasChanges is raised, and updateViewData then sends this item to
 * Project.Update and reloads the four database-side strings found by BindTableName and BindIndex.
 * A nested NUnit fixture runs both constructors against project stubs and checks change tracking
 * on the two bind elements and the four outputs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.WPF_Binding;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Message;
using System.ComponentModel;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
	public class OutputOffDelay_VM:
		IOutputOffDelayInternalError, iDataItem, iBindItem
	{
		#region iOuputOffDelayDotNet members

		/// <summary>
		/// Column names of this table's elements; both constructors use them to name or recognise
		/// elements, and the tests look elements up in Items by them.
		/// </summary>
		private struct OutputOffDelayInternalError_statics {
			public static string ColumnName_Id = "ID";
			public static string ColumnName_SafetyOuput1 = "SAFETY_OUTPUT1";
			public static string ColumnName_SafetyOuput2 = "SAFETY_OUTPUT2";
			public static string ColumnName_SafetyOuput3 = "SAFETY_OUTPUT3";
			public static string ColumnName_SafetyOuput4 = "SAFETY_OUTPUT4";
		}

		private delegate void voidSenderDelegate(object sender);

		/// <summary>
		/// compare Delegate-Method for the event Event_HasChanges, for prooving different existing handlers
		/// </summary>
		/// <param name="prospectiveHandler"></param>
		/// <returns></returns>
		public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler) {
			// Matches on the handler's Method alone and ignores its target, so the same method
			// subscribed from another instance also counts as registered; with no subscribers or a
			// null candidate the result is false.
			if (this.Event_HasChanges != null && prospectiveHandler != null) {
				// The invocation list is scanned with PLINQ, and Any stops at the first match.
				return (this.Event_HasChanges.GetInvocationList()
					.AsParallel()
					.Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method)));
			} else {
				return false;
			}
		}

		/// <summary>
		/// Raised with this view model as sender, not the element, whenever one of the four output
		/// elements reports a changed value.
		/// </summary>
		public event EventHandler_OutputOffDelayInternalError_HasChanges Event_HasChanges;
		/// <summary>
		/// Subscribed to each output element's Event_ValueChanged. Listeners are notified first,
		/// and only then does updateViewData push the item to the project and refresh the
		/// database-side strings.
		/// </summary>
		private void handler_OutputOffDelayInternalError_HasChanges(object sender){
			if (Event_HasChanges != null) {
				Event_HasChanges(this);
			}
			updateViewData();
		}


		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// Initializes a new instance of the <see cref="Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs.OutputOffDelay_VM"/> class.
		/// </summary>
		/// <param name="id">Identifikator</param>
		/// <param name="passiveDevice">Zugehöriges Gerätebasisobjekt</param>
		public OutputOffDelay_VM(string id, iPassiveDevice passiveDevice)
		{
			// Project comes from the device and must be set here, because updateViewData at the
			// end calls Project.Update and casts Project to iProject.
			_MyDataItem = new DataItem();
			_MyDataItem.Project = passiveDevice.Project;


			// 1. Item: index
			_Item_BindIndex = new DataItemElementVerificationValue(Projects.Data.Items.BindItem.ColumnName_BindIndex, passiveDevice.Index);
			((IDataItemElement)_Item_BindIndex).Event_ValueChanged += OnEvent_BindIndexChanged;

			// reference in list of DataItems
			Items.Add((IDataItemElement)_Item_BindIndex);

			// 2. Item: tablename
			_Item_BindTableName = new DataItemElementVerificationValue(Projects.Data.Items.BindItem.ColumnName_BindTableName, passiveDevice.TableName);
			((IDataItemElement)_Item_BindTableName).Event_ValueChanged += OnEvent_BindTableNameChanged;
			// reference in list of DataItems
			Items.Add((IDataItemElement)_Item_BindTableName);


			// ID is a plain element without a verification value, so it is neither tracked nor
			// wrapped for binding.
			_Item_Id = new DataItemElement(OutputOffDelayInternalError_statics.ColumnName_Id, id);
			Items.Add(_Item_Id);

			// Each delay starts at 0 and is a verification value, so its changes are tracked, and
			// its ValueChanged drives the HasChanges handler.
			var Action_SafetyOuput1 = new DataItemElementVerificationValue(OutputOffDelayInternalError_statics.ColumnName_SafetyOuput1, 0);
			Action_SafetyOuput1.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;

			// The view binds to this min/max wrapper, whose allowed range is 0 to 60000. Items
			// receives the inner element rather than the wrapper, which is why testAllRequirements
			// can cast Items entries to IVerificationValue.
			this._Item_SafetyOuput1 = new TwoWayBindingMinMaxItem(Action_SafetyOuput1);
			this._Item_SafetyOuput1.Min = 0;
			this._Item_SafetyOuput1.Max = 60000;
			Items.Add(Action_SafetyOuput1);

			// Outputs 2, 3 and 4 follow the same pattern as output 1.
			var Action_SafetyOuput2 = new DataItemElementVerificationValue(OutputOffDelayInternalError_statics.ColumnName_SafetyOuput2, 0);
			Action_SafetyOuput2.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;

			this._Item_SafetyOuput2 = new TwoWayBindingMinMaxItem(Action_SafetyOuput2);
			this._Item_SafetyOuput2.Min = 0;
			this._Item_SafetyOuput2.Max = 60000;
			Items.Add(Action_SafetyOuput2);

			var Action_SafetyOuput3 = new DataItemElementVerificationValue(OutputOffDelayInternalError_statics.ColumnName_SafetyOuput3, 0);
			Action_SafetyOuput3.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;

			this._Item_SafetyOuput3 = new TwoWayBindingMinMaxItem(Action_SafetyOuput3);
			this._Item_SafetyOuput3.Min = 0;
			this._Item_SafetyOuput3.Max = 60000;
			Items.Add(Action_SafetyOuput3);

			var Action_SafetyOuput4 = new DataItemElementVerificationValue(OutputOffDelayInternalError_statics.ColumnName_SafetyOuput4, 0);
			Action_SafetyOuput4.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;

			this._Item_SafetyOuput4 = new TwoWayBindingMinMaxItem(Action_SafetyOuput4);
			this._Item_SafetyOuput4.Min = 0;
			this._Item_SafetyOuput4.Max = 60000;
			Items.Add(Action_SafetyOuput4);


			// The inner DataItem's TableName is always Table_Name; the device's own table name
			// goes only into the bind table name element.
			TableName = Table_Name;

			// The binding targets must exist before updateViewData runs, because it writes into
			// them; swapping these two calls would dereference null fields.
			createBindingTargets();
			updateViewData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs.OutputOffDelay_VM"/> class.
		/// </summary>
		/// <param name="initElements">InitElements</param>
		public OutputOffDelay_VM(IDataItemElement[] initElements, iProject correspondingProject)
		{
			// Rebuilds the view model from stored elements. The inner DataItem is built from the
			// same array, and recognised bind and output columns are then replaced in its Items by
			// change-tracking copies.
			_MyDataItem = new DataItem(initElements, correspondingProject);

			// set all values from given List
			foreach (var item in initElements) {
				// A copy is made for every element but is only used when the name matches a bind
				// or output column.
				var shadowCopyItem = new DataItemElementVerificationValue(item.Name, item.Value);
				bool itemIsFound = false;
				#region Suchen der Rohdaten und Erzeugen der gewünschten Elemente
				if (item.Name == BindItem.ColumnName_BindIndex) {
					this._Item_BindIndex = shadowCopyItem;
					((IDataItemElement)_Item_BindIndex).Event_ValueChanged += OnEvent_BindIndexChanged;
					itemIsFound = true;
				} else if (item.Name == BindItem.ColumnName_BindTableName) {
					this._Item_BindTableName = shadowCopyItem;
					((IDataItemElement)_Item_BindTableName).Event_ValueChanged += OnEvent_BindTableNameChanged;
					itemIsFound = true;
				} else if (item.Name == OutputOffDelayInternalError_statics.ColumnName_Id) {
					// ID keeps the passed element itself and leaves itemIsFound false, so that
					// element is not replaced in Items.
					this._Item_Id = item;
				} else if (item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput1) {
					// Output columns get the same handler and the same 0 to 60000 range as in the
					// other constructor. An output column missing from initElements leaves its
					// field null, and createBindingTargets then throws a NullReferenceException.
					shadowCopyItem.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;
					this._Item_SafetyOuput1 = new TwoWayBindingMinMaxItem(shadowCopyItem);
					this._Item_SafetyOuput1.Min = 0;
					this._Item_SafetyOuput1.Max = 60000;
					itemIsFound = true;
				} else if (item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput2) {
					shadowCopyItem.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;
					this._Item_SafetyOuput2 = new TwoWayBindingMinMaxItem(shadowCopyItem);
					this._Item_SafetyOuput2.Min = 0;
					this._Item_SafetyOuput2.Max = 60000;
					itemIsFound = true;
				} else if (item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput3) {
					shadowCopyItem.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;
					this._Item_SafetyOuput3 = new TwoWayBindingMinMaxItem(shadowCopyItem);
					this._Item_SafetyOuput3.Min = 0;
					this._Item_SafetyOuput3.Max = 60000;
					itemIsFound = true;
				} else if (item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput4) {
					shadowCopyItem.Event_ValueChanged += this.handler_OutputOffDelayInternalError_HasChanges;
					this._Item_SafetyOuput4 = new TwoWayBindingMinMaxItem(shadowCopyItem);
					this._Item_SafetyOuput4.Min = 0;
					this._Item_SafetyOuput4.Max = 60000;
					itemIsFound = true;
				} 

				// if checked between known columns, then exchange the element with my shadow copy
				if (itemIsFound) {
					// The element with the same name is removed and the copy appended, so replaced
					// elements move to the end of Items. If DataItem holds no such element, the
					// copy stays outside Items while still backing the field.
					var mydataItemElement = _MyDataItem.Items.FirstOrDefault(i => i.Name == item.Name);

					if (mydataItemElement != null) {
						_MyDataItem.Items.Remove(mydataItemElement);
						_MyDataItem.Items.Add(shadowCopyItem);
					}				
				}
            #endregion
				
			}



			// Unlike the other constructor, no updateViewData runs here, so the item is not passed
			// to Project.Update and the database-side strings hold the element text until the
			// first output change.
			createBindingTargets();
			TableName = Table_Name;
		}

		#endregion

		#region privats variables

		/// <summary>
		/// Runs at the end of the first constructor and after every output change.
		/// </summary>
		private void updateViewData(){
			Project.Update(this);

			// Project must also be an iProject, or this cast throws InvalidCastException; the
			// lookup uses the current BindTableName and BindIndex.
			var safetyOutputDB = ((iProject)Project).Get.DeviceInitDataSafetyOutputDelay.ByBinding(BindTableName, BindIndex);
			// When the lookup finds nothing, the four strings keep their previous values.
			if(safetyOutputDB != null){
				this._SafetyOutput1FromDataBase.Value = safetyOutputDB.SafetyOutput1.TextValue;
				this._SafetyOutput2FromDataBase.Value = safetyOutputDB.SafetyOutput2.TextValue;
				this._SafetyOutput3FromDataBase.Value = safetyOutputDB.SafetyOutput3.TextValue;
				this._SafetyOutput4FromDataBase.Value = safetyOutputDB.SafetyOutput4.TextValue;
			}
		}

		/// <summary>
		/// Seeds each string target with the current text of its output element; calling this again
		/// would replace objects that a view may already hold. IsEditAllowed starts as true.
		/// </summary>
		private void createBindingTargets(){
			this._SafetyOutput1FromDataBase =
				new TwoWayBindingValue<string>() {
					Value = this.SafetyOutput1.TextValue,
				};
				
			this._SafetyOutput2FromDataBase =
				new TwoWayBindingValue<string>() {
					Value = this.SafetyOutput2.TextValue,
				};
				
			this._SafetyOutput3FromDataBase =
				new TwoWayBindingValue<string>() {
					Value = this.SafetyOutput3.TextValue,
				};
				
			this._SafetyOutput4FromDataBase =
				new TwoWayBindingValue<string>() {
					Value = this.SafetyOutput4.TextValue,
				};

			_IsEditAllowed = new TwoWayBindingValue<bool>() {
				Value = true
			};
		}

		#endregion

		#region iOutputOffDelayInternalErrorViewModel
		// Indexer over SafetyOutput1..SafetyOutput4
		public ITwoWayBindingMinMaxItem this[int input] {
			get {
				// Only positions 1 to 4 are valid; anything else returns null.
				if (input > 4 || input < 1) {
					return null;
				}
				// The property is found by name through reflection, so input 3 reads
				// SafetyOutput3, which returns _Item_SafetyOuput3. If those properties were
				// renamed, GetProperty would return null and this getter would throw.
				return (ITwoWayBindingMinMaxItem)typeof(OutputOffDelay_VM).GetProperty("SafetyOutput" + input).GetValue(this, null);
			}
		}

		// ViewModel
		public TwoWayBindingValue<bool> IsEditAllowed {
			get {
				return _IsEditAllowed;
			}
		}

		// Id
		public string Id {
			get {
				// Casts the value to string, so the ID element must hold a string or null.
				return (string)_Item_Id.Value;
			}
		}

		// Delay1
		public TwoWayBindingValue<string> SafetyOutput1FromDataBase {
			get {
				return _SafetyOutput1FromDataBase;
			}
		}
		/// <summary>
		/// The bindable min/max wrapper of output 1, separate from SafetyOutput1FromDataBase, which
		/// holds the text last read through the project lookup.
		/// </summary>
		public ITwoWayBindingMinMaxItem SafetyOutput1 {
			get {
				return _Item_SafetyOuput1;
			}
		}

		// Delay2
		public TwoWayBindingValue<string> SafetyOutput2FromDataBase {
			get {
				return _SafetyOutput2FromDataBase;
			}
		}
		public ITwoWayBindingMinMaxItem SafetyOutput2 {
			get {
				return _Item_SafetyOuput2;
			}
		}

		// Delay3
		public TwoWayBindingValue<string> SafetyOutput3FromDataBase {
			get {
				return _SafetyOutput3FromDataBase;
			}
		}
		public ITwoWayBindingMinMaxItem SafetyOutput3 {
			get {
				return _Item_SafetyOuput3;
			}
		}

		// Delay4
		public TwoWayBindingValue<string> SafetyOutput4FromDataBase {
			get {
				return _SafetyOutput4FromDataBase;
			}
		}
		public ITwoWayBindingMinMaxItem SafetyOutput4 {
			get {
				return _Item_SafetyOuput4;
			}
		}

		#endregion

		#region IDataItemElement
		/// <summary>
		/// This and the iDataItem members below hand each call on to the inner DataItem unchanged.
		/// </summary>
		public IUpdateResult UpdateHelperPre_All()
		{
			return _MyDataItem.UpdateHelperPre_All();
		}

		public IUpdateResult UpdateHelperPre_This()
		{
			return _MyDataItem.UpdateHelperPre_This();
		}

		public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
		{
			return _MyDataItem.UpdateHelperPost_This(myResult, mergedResult);
		}
		public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
		{
			return _MyDataItem.UpdateHelperPost_All(mergedResult);
		}
		public void GetHelper()
		{
			_MyDataItem.GetHelper();
		}

		/// <summary>
		/// updateViewData reads this value and requires it to be an iProject as well.
		/// </summary>
		public ProjectInterfaces.IProjectCore Project {
			get {
				return _MyDataItem.Project;	
			}
			set {
				_MyDataItem.Project = value;	
			}
		}

		public bool AutoUpdate {
			get {
				return _MyDataItem.AutoUpdate;
			}
			set {
				_MyDataItem.AutoUpdate = value;
			}
		}

		/// <summary>
		/// The live collection of the inner DataItem; the first constructor fills it through this
		/// property.
		/// </summary>
		public ObservableCollection<IDataItemElement> Items {
			get{return _MyDataItem.Items;}
		}

		/// <summary>
		/// Both constructors set this to Table_Name.
		/// </summary>
		public string TableName {
			get {
				return _MyDataItem.TableName;
			}
			set {
				_MyDataItem.TableName = value;
			}
		}

		public int Index {
			get {
				return _MyDataItem.Index;
			}
			set {
				_MyDataItem.Index = value;
			}
		}

		public bool ToDelete {
			get {
				return _MyDataItem.ToDelete;
			}
			set {
				_MyDataItem.ToDelete = value;
			}
		}

		/// <summary>
		/// The result comes from DataItem.Equals on the inner item, not from this wrapper's own
		/// fields.
		/// </summary>
		public bool Equals(iDataItem Item)
		{
			return _MyDataItem.Equals(Item);
		}

		public void handler_ProjectDataItem_ValueChanged(
			object sender, string tablename, int index, string columname, object value)
		{
			_MyDataItem.handler_ProjectDataItem_ValueChanged(sender, tablename, index, columname, value);
		}

		#endregion

		#region iBindItem
		public event Action<object> Event_BindTableNameChanged;
		/// <summary>
		/// Hooked to the bind table name element's ValueChanged and re-raised with this view model
		/// as sender instead of the element.
		/// </summary>
		private void OnEvent_BindTableNameChanged(object sender)
		{
			if (Event_BindTableNameChanged != null) {
				Event_BindTableNameChanged(this);
			}
		}

		public event Action<object> Event_BindIndexChanged;
		/// <summary>
		/// Hooked to the bind index element's ValueChanged and re-raised with this view model as
		/// sender.
		/// </summary>
		private void OnEvent_BindIndexChanged(object sender)
		{
			if (Event_BindIndexChanged != null) {
				Event_BindIndexChanged(this);
			}
		}

		public int BindIndex {
			get {
				// Unboxes to int, so the element must hold an int; the first constructor seeds it
				// with the device's Index.
				return (int)((IDataItemElement)_Item_BindIndex).Value;
			}
			set {
				// Sets the verification value and the value to the same number; after setting 77,
				// testAllRequirements checks that they match and that VerificationValueIsChanged
				// is true.
				_Item_BindIndex.VerificationValue = value;
				((IDataItemElement)_Item_BindIndex).Value = value;
			}
		}

		public string BindTableName {
			get {
				return (string)((IDataItemElement)_Item_BindTableName).Value;
			}
			set {
				// Same two-step write as BindIndex; the tests check it with "1234".
				_Item_BindTableName.VerificationValue = value;
				((IDataItemElement)_Item_BindTableName).Value = value;
			}
		}

		#endregion

		#region eigene Daten
		/// <summary>
		/// The name that both constructors write into TableName.
		/// </summary>
		public static readonly string Table_Name = "DeviceInitDataSafetyOutputDelay";
		#endregion
		
		#region privates
		#region privates anlegen
		/// <summary>
		/// The inner data item that every iDataItem member delegates to; its Items holds the
		/// elements below except the min/max wrappers.
		/// </summary>
		iDataItem _MyDataItem;

		// Bind
		IVerificationValue _Item_BindIndex;
		/// <summary>
		/// Both bind elements are typed as IVerificationValue, and the casts to IDataItemElement
		/// elsewhere in this class reach their Value and events.
		/// </summary>
		IVerificationValue _Item_BindTableName;
		// M
		IDataItemElement _Item_Id;
		/// <summary>
		/// Wrappers around the output verification values; the wrapped elements themselves sit in
		/// Items.
		/// </summary>
		TwoWayBindingMinMaxItem _Item_SafetyOuput1;
		TwoWayBindingMinMaxItem _Item_SafetyOuput2;
		TwoWayBindingMinMaxItem _Item_SafetyOuput3;
		TwoWayBindingMinMaxItem _Item_SafetyOuput4;

		// VM	
		private TwoWayBindingValue<string> _SafetyOutput1FromDataBase;
		/// <summary>
		/// Holds the text last read by updateViewData, or the element text set in
		/// createBindingTargets when nothing has been read yet.
		/// </summary>
		private TwoWayBindingValue<string> _SafetyOutput2FromDataBase;
		private TwoWayBindingValue<string> _SafetyOutput3FromDataBase;
		private TwoWayBindingValue<string> _SafetyOutput4FromDataBase;

		// temp VM daten
		TwoWayBindingValue<bool> _IsEditAllowed;


		#endregion

		#endregion

		#region Testfälle
		/// <summary>
		/// Runs in a single-threaded apartment, and each test gets a fresh project stub from
		/// TestSetup.
		/// </summary>
		[NUnit.Framework.TestFixture][NUnit.Framework.RequiresSTA]
		class TestOutputOffDelay
		{
			#region SETUP
			PrjStub TestProject;
			[SetUp] public void TestSetup()
			{
				// PrjStub's Get returns a GetStub whose DeviceInitDataSafetyOutputDelay is the
				// template stub, which is what updateViewData queries; Messages.Global is replaced
				// by a stub as well.
				TestProject = new PrjStub();

				// Testdatensätze
				var GetStubTestProject = new GetStub();
				GetStubTestProject.Test_DeviceInitDataSafetyOutputDelay = new ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate();
				
				TestProject.Test_Get = GetStubTestProject;
				Messages.Global = new MessagesStub("Dummy");
			}
			#endregion
			#region Stubs
			/// <summary>
			/// Only Project, TableName and Index are auto-properties, the three members the first
			/// constructor reads; every other member throws NotImplementedException.
			/// </summary>
			public class PassiveDeviceStubTemplate:
			iPassiveDevice
			{
				#region iPassiveDevice
				public int DeviceNr {
					get {
						throw new NotImplementedException();
					}
					set {
						throw new NotImplementedException();
					}
				}

				public List<iPassivePort> Ports {
					get {
						throw new NotImplementedException();
					}
				}

				public List<iPassiveText> Texts {
					get {
						throw new NotImplementedException();
					}
				}
				#endregion
				#region iPassiveBaseContent
				public string Id {
					get {
						throw new NotImplementedException();
					}
					set {
						throw new NotImplementedException();
					}
				}

				#endregion
				#region iStatusItem
				private event Action<object> EventStatusChangedStore;
				/// <summary>
				/// These accessors store handlers in a private event, so subscribing does not
				/// throw.
				/// </summary>
				public event Action<object> EventStatusChanged {
					add {
						EventStatusChangedStore += value;
					}
					remove {
						EventStatusChangedStore -= value;
					}
				}

				public iStatus Status {
					get {
						throw new NotImplementedException();
					}
				}
				#endregion
				#region iDataItem
				public IUpdateResult UpdateHelperPre_All()
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPre_This()
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
				{
					throw new NotImplementedException();
				}

				public void GetHelper()
				{
					throw new NotImplementedException();
				}

				public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project {
					get;
					set;
				}

				public bool AutoUpdate {
					get {
						throw new NotImplementedException();
					}
					set {
						throw new NotImplementedException();
					}
				}

				public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items {
					get {
						throw new NotImplementedException();
					}
				}

				public string TableName {
					get;
					set;
				}

				public int Index {
					get;
					set;
				}

				public bool ToDelete {
					get {
						throw new NotImplementedException();
					}
					set {
						throw new NotImplementedException();
					}
				}

				public bool Equals(iDataItem Item)
				{
					throw new NotImplementedException();
				}

				public void handler_ProjectDataItem_ValueChanged(
					object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException();
				}
				#endregion
				#region iGetBase
				public IBaseIdObject GetBase()
				{
					throw new NotImplementedException();
				}
				#endregion
				#region noch nicht vorhandene methodenzugriffe
				public void RefreshPorts()
				{
					throw new NotImplementedException();
				}
				#endregion
			}
			/// <summary>
			/// Overrides only the safety output delay lookup and returns whatever the test assigns
			/// to Test_DeviceInitDataSafetyOutputDelay.
			/// </summary>
			public class GetStub: ProjectGetStubTemplateEmpty
			{
				public IProjectGetDeviceInitDataSafetyOutputDelay Test_DeviceInitDataSafetyOutputDelay;

				public override IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay {
					get {
						return Test_DeviceInitDataSafetyOutputDelay;
					}
				}
			}
			public class PrjStub:
			ProjectStubTemplateEmpty
			{
				public UpdateResult Test_UpdateResult;
				public iDataItem Test_UpdatedItem;
				public iProjectGet Test_Get;

				/// <summary>
				/// Records the item passed in and returns Test_UpdateResult, which stays null
				/// unless a test sets it.
				/// </summary>
				public override IUpdateResult Update(iDataItem itemToUpdate)
				{
					Test_UpdatedItem = itemToUpdate;
					return Test_UpdateResult;
				}
				public override iProjectGet Get {
					get {
						return Test_Get;
					}
				}


				public override bool ReadOnly {

					get;
					set;
				}
			}
			#endregion


			#region Test Konstruktoren
			/// <summary>
			/// For both bind elements and all four outputs, looked up by name in the inner Items,
			/// checks that value and verification value start equal and unchanged. After a write
			/// through the public member, it checks that the value is stored, still equals its
			/// verification value, and counts as changed.
			/// </summary>
			private void testAllRequirements(OutputOffDelay_VM cut)
			{
				IVerificationValue currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == BindItem.ColumnName_BindTableName)
					as IVerificationValue;


				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				cut.BindTableName = "1234";
				Assert.AreEqual("1234", ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");

				currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == BindItem.ColumnName_BindIndex)
					as IVerificationValue;

				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				cut.BindIndex = 77;
				Assert.AreEqual(77, ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");

				// Elemente
				currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput1)
					as IVerificationValue;

				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				// The assertion requires the text "10000" written to the wrapper to arrive in the
				// inner element as the int 10000. The write also fires the HasChanges handler and
				// so runs updateViewData against the project stub.
				cut.SafetyOutput1.TextValue = "10000";
				Assert.AreEqual(10000, ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");

				currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput2)
					as IVerificationValue;

				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				cut.SafetyOutput2.TextValue = "20000";
				Assert.AreEqual(20000, ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");

				currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput3)
					as IVerificationValue;

				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				cut.SafetyOutput3.TextValue = "30000";
				Assert.AreEqual(30000, ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");

				currentItem = cut._MyDataItem.Items.FirstOrDefault(
					item => item.Name == OutputOffDelayInternalError_statics.ColumnName_SafetyOuput4)
					as IVerificationValue;

				// prooooof direct change
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsFalse(currentItem.VerificationValueIsChanged, "Changed status falsch");

				cut.SafetyOutput4.TextValue = "40000";
				Assert.AreEqual(40000, ((IDataItemElement)currentItem).Value, "Daten falsch");
				Assert.AreEqual(
					((IDataItemElement)currentItem).Value,
					currentItem.VerificationValue, "Daten falsch");
				Assert.IsTrue(currentItem.VerificationValueIsChanged, "Changed status falsch");
			}

			[Test]
			public void Kontruktor1Test()
			{
				// The device stub leaves Index at 0 and TableName at null, so the bind elements
				// start as 0 and null and the first equality checks compare those values.
				var cut = new OutputOffDelay_VM("TestId",new PassiveDeviceStubTemplate(){
					Project = TestProject
				});

				testAllRequirements(cut);
			}

			[Test]
			public void Kontruktor2Test()
			{
				// Provides an element for every column, with output values 1 to 4; without any one
				// of the output columns, construction would throw.
				var items = new IDataItemElement[] { 
					new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
					new DataItemElement("BIND_TABLE_NAME", "Hui"),
					new DataItemElement("BIND_INDEX", 3),
					new DataItemElement("ID", "Buh"),
					new DataItemElement("SAFETY_OUTPUT1", 1),
					new DataItemElement("SAFETY_OUTPUT2", 2),
					new DataItemElement("SAFETY_OUTPUT3", 3),
					new DataItemElement("SAFETY_OUTPUT4", 4)
				};

				// Uses a new ProjectStubTemplate instead of the TestProject built in TestSetup.
				var cut = new OutputOffDelay_VM(items,new ProjectStubTemplate());

				testAllRequirements(cut);
			}
			#endregion
		}
		#endregion
	}
}
