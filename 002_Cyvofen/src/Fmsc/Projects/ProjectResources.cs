/*
 * Keeps count of the memory and timer resources a project holds against what a linked master
 * offers. It creates and deletes the matching resource rows through the project's Update, and
 * raises EventProjectResourceChanged whenever a count moves. A combination project that has an
 * Owner mirrors each resource into its main project, one bound entry per passive combination that
 * carries its name, and releases those entries on Return. _ResourceStatus holds the counts.
 * _SetResourcesCalled decides whether quantity follows usage, which keeps free capacity fixed, or
 * whether the master's quantity is a hard cap. A nested NUnit fixture drives these paths with
 * DataTable-backed test projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;


namespace Cyvofen.Fmsc.Projects
{
	/// <summary>
	/// Works for the single project given to the constructor or to ReAssignDataSet. Instances call
	/// into one another: a combination project's GetNew, IsResourceAvailable and Return reach the
	/// owner's Resources. The owner then updates its own counts, rows and events, so one local
	/// request can raise events on two instances.
	/// </summary>
	public class ProjectResources : IProjectResources
	{
		/// <summary>
		/// Opened once for the whole type from the assembly's embedded resources and handed to the
		/// ErrorConfig of every instance. GetManifestResourceStream looks the resource up by this
		/// exact name and returns null when no resource of that name exists.
		/// </summary>
		private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

		/// <summary>
		/// Passed into every Error this class throws, together with the two numbers written at each
		/// throw site. The tests compare the thrown errors against Error(x, y, 149), which matches
		/// the third argument given here.
		/// </summary>
		private Core.Errorhandling.ErrorConfig _Ec = new ErrorConfig(errStream, "CallaTia", 149);

		// Resources
		private iProject _Project;
		/// <summary>
		/// Quantity is what may be held and Usage is what is held, per type. IsResourceAvailable
		/// and the tests read free capacity as Quantity minus Usage, so any change to either field
		/// shifts what later requests may take.
		/// </summary>
		private ResourceStatus _ResourceStatus;
		/// <summary>
		/// Stays false until SetResources has finished. While it is false, GetNewInternal and
		/// updateResourceUsageAfterRemove move Quantity together with Usage, so the free amount
		/// does not change. Once it is true, Quantity keeps the master's figure. No method shown
		/// sets it back to false, ResetResources and ReAssignDataSet included.
		/// </summary>
		private bool _SetResourcesCalled = false;

		#region Constructors

		/// <summary>
		/// Konstruktor -> übergeben wird das Projekt und die angeforderte Speicher- und Timerressourcen des Masters
		/// </summary>
		/// <param name="project">Projekt</param>
		/// <param name="memUsage">benötigte Speicherressourcen vom Master</param>
		/// <param name="timUsage">benötigte Timerressourcen des Masters</param>
		/// <exception cref="FE_NullPointerException">Projekt wurde nicht initialisiert</exception>
		public ProjectResources(iProject project, int memUsage, int timUsage)
		{
			// Wird project null übergeben -> Fehler
			if (project == null)
			{
				// Usage comes only from memUsage and timUsage, never from the project's table, and
				// Quantity is set 10000 above it. For example, (10, 4) gives memory 10010/10 and
				// timer 10004/4, which leaves 10000 of each free until SetResources runs. The null
				// check throws before any field is assigned, and _Ec can already be used here
				// because field initializers run before the constructor body.
				throw new FE_NullPointerException(new Error(_Ec, 1, 1));
			}

			// project zuweisen
			_Project = project;
			// und Anforderungen für Master melden
			_ResourceStatus = new ResourceStatus() { MemoryQuantity = 10000 + memUsage, MemoryUsage = memUsage, TimerQuantity = 10000 + timUsage, TimerUsage = timUsage };
		}

		#endregion


		#region Properties

		/// <summary>
		/// Diese Delegate wird immer dann aufgerufen, wenn eine Veränderung an den Ressourcen des Projektes auftritt.
		/// </summary>
		/// <param name="Project">Projekt, welches den Event ausgelöst hat.</param>
		/// <param name="mem">true, wenn die Änderung den Speicher betraf, false wenn die Timer betroffen sind.</param>
		///<param name="quantiy">Anzahl der Ressource</param>
		///<param name="used">Anzahl der angeforderten Ressourcen</param>
		public event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;

		/// <summary>
		/// Gibt den aktuellen Ressourcenstatus zurück
		/// </summary>
		public ResourceStatus GetResourceStatus
		{
			// Callers derive free capacity from this as Quantity minus Usage, as the tests do
			// after every request and return.
			get { return _ResourceStatus; }
		}

		#endregion

		#region Public member methods
		/// <summary>
		/// Wird aufgerufen, wenn in den Einstellungen das verknüpfte Interface geöffnet, gelöscht oder neu geladen wird, 
		/// weil ein Subordinate ebenfalls auf diese Interface-Datei verweist.
		/// </summary>
		/// <param name="project">Projekt</param>
		public void ReAssignDataSet(iProject project)
		{
			// Swaps the project and rebuilds both counts from the new project's resource table:
			// usage becomes the number of rows of each type, and quantity is again set 10000 above
			// it. For example, 10 memory rows and 4 timer rows give 10010/10 and 10004/4. A
			// quantity set earlier by SetResources is overwritten here, while _SetResourcesCalled
			// keeps whatever value it had.
			_Project = project;
			int iRam = _Project.Get.Resources.CountOfType(ResourceType.Memory);
			int iTimer = _Project.Get.Resources.CountOfType(ResourceType.Timer);
			_ResourceStatus = new ResourceStatus() { MemoryQuantity = 10000 + iRam, MemoryUsage = iRam, TimerQuantity = 10000 + iTimer, TimerUsage = iTimer };
		}

		/// <summary>
		/// Wird aufgerufen, wenn das Projektinterface mit einem Masterinterface verknüpft wird.
		/// Setzt den welche Ressourcen vorhanden sind.
		/// </summary>
		/// <param name="masterDevice">Dekorator für verfügbare Ressourcen</param>
		/// <exception cref="FE_NullPointerException">Master wurde nicht initialisiert</exception>
		public void SetResources(iBaseDeviceMaster masterDevice)
		{
			int oldQuantity;

			// Two preconditions are checked in this order. A missing master throws error (1, 2). A
			// project that is not an IMainCore throws error (2, 2), even when the master is valid,
			// which Test_SetResources checks with a combination project. A combination project
			// gets its capacity through its owner in IsResourceAvailable instead.
			if (masterDevice == null)
			{
				// Wenn der Master null ist -> Fehlermeldung
				throw new FE_NullPointerException(new Error(_Ec, 1, 2));
			}
			if (!(_Project is IMainCore))
			{
				// Resourcen müssen von einem MainProject gesetzt werden
				throw new FE_ErrorException(new Error(_Ec, 2, 2));
			}

			// Each master entry replaces the quantity of its type, and usage is left untouched. A
			// master that offers less than is already used therefore leaves a negative free
			// amount, and IsResourceAvailable then answers false for any positive amount. A type
			// the master does not list keeps its previous quantity. A type other than memory or
			// timer changes nothing but still raises an event, with 0 as the last argument.
			foreach (var res in masterDevice.Resources)
			{
				oldQuantity = 0;
				switch (res.Type)
				{
					case ResourceType.Memory:			// Speicher
						// The value stored here is the current usage, not a previous quantity. The
						// event therefore reports (new quantity, usage), which Test_SetResources
						// checks as 10 and 0, and 90 and 0.
						oldQuantity = _ResourceStatus.MemoryUsage;
						_ResourceStatus.MemoryQuantity = res.Quantity;
						break;
					case ResourceType.Timer:		// Timer
						oldQuantity = _ResourceStatus.TimerUsage;
						_ResourceStatus.TimerQuantity = res.Quantity;
						break;
				}

				// One event is raised per master entry inside the loop, so subscribers see memory
				// and timer separately and in the master's order. generateBaseDeviceMaster(10, 90)
				// therefore yields one memory event followed by one timer event.
				if (EventProjectResourceChanged != null)
				{
					EventProjectResourceChanged(this, res.Type, res.Quantity, oldQuantity);
				}
			}

			// Set only after the loop has finished without throwing. From here on, GetNewInternal
			// stops raising Quantity, so the master's number becomes a cap. For example,
			// quantities of 20 and 10 let GetNewInternal succeed 20 and 10 times; every request
			// after that returns -1.
			_SetResourcesCalled = true;
		}

		/// <summary>
		/// Wird aufgerufen von einem Subordinate wenn die Verknüpfung mit einem MasterInterface gelöst wurde.
		/// Setzt Speicher und Timerressourcen auf 10000 zurück.
		/// </summary>
		public void ResetResources()
		{
			// Quantities go back to 10000 while usage is kept, so the free amount becomes 10000
			// minus usage. If SetResources ran earlier, the flag stays true, so later requests no
			// longer raise Quantity and 10000 then acts as the cap.
			_ResourceStatus.MemoryQuantity = 10000;
			_ResourceStatus.TimerQuantity = 10000;

			// Raises two events, timer before memory, each with (quantity, usage). No check on the
			// project type is made here, unlike in SetResources.
			if (EventProjectResourceChanged != null)
			{
				// Events feuern (für Maske)
				EventProjectResourceChanged(this, ResourceType.Timer, this._ResourceStatus.TimerQuantity, this._ResourceStatus.TimerUsage);
				EventProjectResourceChanged(this, ResourceType.Memory, this._ResourceStatus.MemoryQuantity, this._ResourceStatus.MemoryUsage);
			}
		}

		/// <summary>
		/// Fragt ab on bestimmte Ressourcen noch frei sind.
		/// </summary>
		/// <param name="resourceType">Typ der Ressource</param>
		/// <param name="amount">Menge der benötigte Ressourcen</param>
		/// <returns>true wenn die Ressourcen noch frei ist, ansonsten false</returns>
		public virtual bool IsResourceAvailable(ResourceType resourceType, int amount)
		{
			// The result starts at false, so a main project asked for a type other than memory or
			// timer reports it as unavailable.
			bool temp = false;
			// Any project that is not an ICombinationProject is answered from this instance's own
			// counts. A combination project asks its owner instead, because the owner is the one
			// that receives the master's quantities through SetResources.
			if (_Project is ICombinationProject)
			{
				// Wenn das Projekt ein Subprojekt ist, dann wird abgefragt, ob im Hauptprojekte genügend Ressourcen noch zur Verfügung stehen
				ICombinationProject prj = _Project as ICombinationProject;
				// Without an owner there is nothing to check against, so any amount is accepted.
				// Test_IsResourceAvailable asks for 100 here and gets true.
				if (prj.Owner == null)
				{
					// Wenn kein Hauptprojekt zugewiesen wurde, ist immer true
					temp = true;
				}
				else
				{
					// Mit dem aktuellen Projekt abchecken, ob alle (passiven) Kombinationen zu verfügung stehen
					IMainProject main = prj.Owner;
					// Each passive combination in the owner that carries this project's name gets
					// its own owner resource in getResourcesInMainProject, so the owner is asked
					// for count times amount. For example, with 20 memory free and two matching
					// combinations, an amount of 10 asks for 20 and passes, while 11 asks for 22
					// and fails.
					int iCountCombi = main.Get.PassiveCombination.ByName(prj.Name).Count();
					// With no matching combination, GetNew creates nothing in the owner, so no
					// amount needs checking against it.
					if (iCountCombi == 0)
					{
						// Wenn keine vorhanden sind, ist immer true
						temp = true;
					}
					else
					{
						// Aufruf mit Hauptprojekt um die Projektressourcen des Hauptprojekt abzuchecken
						temp = main.Resources.IsResourceAvailable(resourceType, iCountCombi * amount);
					}
				}
			}
			else
			{
				// Es ist ein Hauptprojekt -> direkte Abfrage
				switch (resourceType)
				{
					case ResourceType.Memory:	// Speicher
						// The check passes when Quantity minus Usage is at least amount. With
						// quantity 20 and usage 0, an amount of 20 gives true and 21 gives false.
						// The timer branch applies the same rule to the timer counts.
						temp = (_ResourceStatus.MemoryQuantity - _ResourceStatus.MemoryUsage<amount)?false:true;
						break;
					case ResourceType.Timer:	// Timer
						temp = (_ResourceStatus.TimerQuantity - _ResourceStatus.TimerUsage < amount) ? false : true;
						break;
				}
			}

			return temp;
		}

		/// <summary>
		/// Gibt eine neue Ressource an ein Subordinate.
		/// </summary>
		/// <param name="resourceType">Typ der Ressource (RAM/TIMER)</param>
		/// <returns>Index der neue Ressource in der Datenbank oder -1 wenn nicht mehr Ressourcen verfügbar ist</returns>
		public int GetNewInternal(ResourceType resourceType)
		{
			// Returns -1 unless the branch for the requested type finds Usage below Quantity; on
			// success it returns the new row's index. Only this instance's counts are checked,
			// never an owner, and nothing is mirrored into a main project. That is why GetNew
			// wraps this method for combination projects.
			int iIndex = -1;
			bool continueProcess = false;
			int oldQuantity = 0;
			int newQuantity = 0;
			switch (resourceType)
			{
				case ResourceType.Memory:		// Speicher
					// The test is strictly greater, so with Quantity 20 the 21st request fails.
					// Usage is raised first, so the value stored in oldQuantity is the usage after
					// the increment, and the event reports it as used.
					if (_ResourceStatus.MemoryQuantity > _ResourceStatus.MemoryUsage)
					{
						_ResourceStatus.MemoryUsage++;
						oldQuantity = _ResourceStatus.MemoryUsage;
						// Before SetResources, Quantity follows Usage up by one so the free amount
						// stays constant: 10000/0 becomes 10001/1. The timer branch below does the
						// same with the timer counts.
						if (!_SetResourcesCalled)
						{
							_ResourceStatus.MemoryQuantity++;
						}
						newQuantity = _ResourceStatus.MemoryQuantity;
						continueProcess = true;
					}
					break;
				case ResourceType.Timer:	// Timer
					if (_ResourceStatus.TimerQuantity > _ResourceStatus.TimerUsage)
					{
						_ResourceStatus.TimerUsage++;
						oldQuantity = _ResourceStatus.TimerUsage;
						if (!_SetResourcesCalled)
						{
							_ResourceStatus.TimerQuantity++;
						}
						newQuantity = _ResourceStatus.TimerQuantity;
						continueProcess = true;
					}
					break;
			}

			// The row is written only after the counts were raised. Internal set to true marks the
			// row as belonging to this project alone. GetNew later sets it to false when it has
			// mirrored the resource into the owner.
			if (continueProcess)
			{
				// Internal wird auf true gesetzt
				ResourceItem newItem = new ResourceItem(resourceType);
				newItem.Internal = true;
				// Update has to give newItem its index, because the index is read right afterwards
				// and returned. The test projects do this by treating Index 0 as new and copying
				// row.INDEX back into the item. The result of Update is not examined.
				_Project.Update(newItem, false);
				// und der neue Index gespeichert
				iIndex = newItem.Index;

				// The event carries (quantity, usage after the increment). For example, under a
				// master of 20, the 20th memory resource reports (20, 20), which
				// Test_GetNewInternal checks.
				if (EventProjectResourceChanged != null)
				{
					// Events feuern (für Maske)
					EventProjectResourceChanged(this, resourceType, newQuantity, oldQuantity);
				}
			}

			// melde den Index der neuen Ressource (wenn -1, dann ist keine Ressource mehr Verfügbar)
			return iIndex;
		}

		/// <summary>
		/// Gibt eine neue Ressource an ein Subordinate.
		/// </summary>
		/// <param name="resourceType">Typ der Ressource (RAM/TIMER)</param>
		/// <returns>Index der neue Ressource in der Datenbank oder -1 wenn nicht mehr Ressourcen verfügbar ist</returns>
		public virtual int GetNew(ResourceType resourceType)
		{
			// The result stays -1 when the availability check fails, and in that case no row and
			// no event are produced.
			int iIndex = -1;

			// Asks for one unit. For a combination project with an owner, this asks the owner for
			// one unit per matching passive combination. Only after that does GetNewInternal take
			// the local unit, which applies its own check against this instance's counts.
			if (IsResourceAvailable(resourceType, 1))
			{
				// Wenn Ressourcen im Hauptprojekt/Projekt noch frei sind
				// Ressourcen besorgen
				iIndex = GetNewInternal(resourceType);
				// wenn das Projekt ein Subprojekt ist
				if (_Project is ICombinationProject)
				{
					// Mirroring happens only when an owner is set. The owner entries are created
					// first; then the local row is reloaded by index and set to Internal false, so
					// a later Return knows it must release owner entries as well. With an owner
					// but no matching combination, no owner entry is created, yet the local row is
					// still marked not internal. A resource taken before Owner was set keeps
					// Internal true, and Return leaves the owner alone for it.
					if ((_Project as ICombinationProject).Owner != null)
					{
						// Ressource im Hauptprojekt besorgen
						getResourcesInMainProject(resourceType, iIndex);
						// Ressource als nicht internal markieren
						IResourceItem res = _Project.Get.Resources.ByIndex(iIndex);
						// The row is loaded again rather than reusing the item from
						// GetNewInternal, and it is written with a second Update. The test
						// projects record this second write in Test_Updated.
						res.Internal = false;
						_Project.Update(res, false);
					}
				}
			}

			return iIndex;
		}

		/// <summary>
		/// Gibt eine neue Ressource an ein Hauptprojekt unter Berücksichtigung des Gateway-Bindings
		/// Wird von Subordinate gerufen (also mit address).
		/// </summary>
		/// <param name="resourceType">Typ der Ressource (RAM/TIMER)</param>
		/// <param name="address">Adresse des Masters (-1 wenn nicht von Bedeutung)</param>
		/// <param name="addressOut">Output-Adresse des Subordinates (-1 wenn nicht von Bedeutung)</param>
		/// <param name="BindIndex">BindIndex der Schnittstelle</param>
		/// <param name="BindTableName">Name der Datenbanktabelle, auf welche sich der Index bezieht</param>
		/// <returns>Index der neuen Ressource in der Datenbank oder -1 wenn keine Figur neu angelegt werden konnte</returns>
		public virtual int GetNew(ResourceType resourceType, int address, int addressOut, int bindIndex, string bindTableName)
		{
			// Runs the one-argument GetNew first, including the owner mirroring, and only then
			// writes the binding. The owner entries are therefore bound to this row's index, not
			// to the address passed here. When GetNew returns -1, nothing is written and -1 is
			// returned.
			int temp = -1;

			// Neue Ressource anfragen
			temp = GetNew(resourceType);

			// Bei -1 sind keine Ressourcen mehr verfügbar
			if (temp != -1)
			{
				// sonst BindItem setzen
				IResourceItem bindItem = _Project.Get.Resources.ByIndex(temp);
				// The four binding values go onto the local row as given. For example,
				// GetNew(Memory, 7, 8, 9, table) stores 7, 8, 9 and the table name, while each
				// owner row gets Address = local index. Return(address, bindIndex, table) later
				// finds the row again by these values.
				bindItem.Address = address;
				bindItem.AddressOut = addressOut;
				bindItem.BindIndex = bindIndex;
				bindItem.BindTableName = bindTableName;
				_Project.Update(bindItem, false);
			}

			// Index der neuen Ressourcen zurückgeben
			return temp;
		}

		/// <summary>
		/// Setzt das Mapping für die Ressource von außen.
		/// </summary>
		/// <param name="resourceIndex">Index, welcher von GetNew oder GetNewInternal zurückgegeben wird</param>
		/// <param name="mapping">Versand-Typ der Ressource</param>
		public void SetResourceMapping(int resourceIndex, int mapping)
		{
			// An unknown index is ignored without error, unlike Return, which throws. Only Mapping
			// changes. The tests expect a new row to start with Mapping -1.
			IResourceItem res = _Project.Get.Resources.ByIndex(resourceIndex);
			if (res != null)
			{
				res.Mapping = mapping;
				_Project.Update(res, false);
			}
		}
		
		/// <summary>
		/// Markiert alle ResourceItems im Hauptprojekt (unabhängig von Binding) als nicht intern oder wieder als intern
		/// </summary>
		/// <param name="resourceIndex">Index, welcher von GetNew oder GetNewInternal zurückgegeben wird</param>
		/// <param name="internalFlag">Flag, ob intern (true) oder nicht inntern (false)</param>
		public void SetResourceInternalFlag(int resourceIndex, bool internalFlag)
		{
			// An unknown index is ignored. The flag steers Return: with Internal false, Return on
			// a combination project with an owner also releases the owner entries bound to this
			// index. With Internal true, those entries stay in the owner.
			IResourceItem res = _Project.Get.Resources.ByIndex(resourceIndex);
			if (res != null)
			{
				res.Internal = internalFlag;
				_Project.Update(res, false);
			}
		}

		/// <summary>
		/// Gibt das Flag, ob die Resource für das aktuelle Projekt intern oder extern ist, zurück.
		/// Die Flags der Komponenten im Hauptprojekte kann abweichen
		/// </summary>
		/// <param name="resourceIndex">Ressourcenindex</param>
		/// <returns>Null, wenn es zu dem Index keine Ressource gibt, true wenn die Resource intern ist, false wenn extern</returns>
		public bool? GetResourceInternalFlag(int resourceIndex)
		{
			// A result of null tells a missing row apart from a row that is internal or not. The
			// value is read from this project's row only; the owner's rows can hold different
			// flags.
			bool? temp = null;
			IResourceItem res = _Project.Get.Resources.ByIndex(resourceIndex);
			if (res != null)
			{
				temp = res.Internal;
			}

			return temp;
		}

		/// <summary>
		/// Gibt eine neue RAM/Timer an das Projekt zurück.
		/// Bindungen entfallen.
		/// </summary>
		/// <param name="resourceIndex">Arrayindex der Ressource (Rückgabewert vom Getnew oder Getbound)</param>
		public void Return(int resourceIndex)
		{
			// Removal runs in a fixed order. First the row is marked ToDelete and written. Then
			// the owner entries are released if the row was not internal. Last, the counts are
			// lowered and the event is raised. An unknown index throws error (1, 3) before
			// anything changes, so returning the same index twice throws on the second call, as
			// Test_Return_WithIndex expects.
			ResourceType resType;
			bool isInternal;
			// Index des Speichers
			IResourceItem res = _Project.Get.Resources.ByIndex(resourceIndex);

			// Wenn der Speicher nicht gefunden wurde, ist resource null
			if (res != null)
			{
				// Ressource löschen
				isInternal = res.Internal;
				resType = res.Type;
				// Internal and Type are copied into locals before this Update, so the later steps
				// don't read the item again. Removing the row is left to the project's Update; the
				// test projects delete it there when ToDelete is set.
				res.ToDelete = true;
				_Project.Update(res, false);
			}
			else
			{
				// Thrown for an index with no row, which includes an index returned before.
				// Nothing has been changed at this point.
				throw new FE_ErrorException(new Error(_Ec, 1, 3));
			}

			// Only rows marked not internal have owner entries. removeResourcesInMainProject then
			// calls the owner's Return once per matching passive combination.
			if(!isInternal)
			{
				// wenn das Projekt ein Subprojekt ist UND die Resource NICHT internal ist
				if (_Project is ICombinationProject)
				{
					if ((_Project as ICombinationProject).Owner != null)
					{
						// Anfrage im HauptProjekt, ob alle passiven Kombinationen die Resourcen zurück gegeben haben
						removeResourcesInMainProject(resourceIndex);
					}
				}
			}

			// Counts are lowered last. If an exception is thrown above, usage stays unchanged,
			// although the local row has already been written with ToDelete.
			updateResourceUsageAfterRemove(resType);
		}

		/// <summary>
		/// Gibt eine neue RAM/Timer an das Projekt zurück.
		/// </summary>
		/// <param name="address">Adresse (-1 wenn nicht von Bedeutung)</param>
		/// <param name="bindIndex">Index der Schnittstelle</param>
		/// <param name="BindTableName">Name der Datenbanktabelle, auf welche sich der Index bezieht</param>
		public void Return(int address, int bindIndex, string bindTableName)
		{
			// Follows the same sequence as Return(int), but the row is found by table name, bind
			// index and address. A miss throws error (1, 4) before anything changes, so a second
			// return with the same binding throws, as Test_Return_WithBinding expects.
			bool isInternal;
			int iIndex=0;
			ResourceType resType;
			// Index des Speichers
			IResourceItem temp = _Project.Get.Resources.ByBindingAndAddress(bindTableName, bindIndex, address);

			if (temp != null)
			{
				// Ressource löschen
				isInternal = temp.Internal;
				// The found row's Index is kept because owner entries were created with this index
				// as their Address; removeResourcesInMainProject needs it, not the address passed
				// in, to find them.
				iIndex = temp.Index;
				resType = temp.Type;
				temp.ToDelete = true;
				_Project.Update(temp, false);
			}
			else
			{
				// Raised when no row has this table name, bind index and address. The project, its
				// rows and the counts are left as they were.
				throw new FE_ErrorException(new Error(_Ec, 1, 4));
			}


			if (!isInternal)
			{
				// wenn das Projekt ein Subprojekt ist UND die Resource NICHT internal ist
				if (_Project is ICombinationProject)
				{
					if ((_Project as ICombinationProject).Owner != null)
					{
						// Anfrage im HauptProjekt, ob alle passiven Kombinationen die Resourcen zurück gegeben haben
						removeResourcesInMainProject(iIndex);
					}
				}
			}

			updateResourceUsageAfterRemove(resType);
		}

		#endregion
			
		#region private/protected member methods

		/// <summary>
		/// Benötigte Ressourcen im Hauptprojekt ermitteln oder zurückgeben.
		/// </summary>
		/// <param name="resType">Zu ermittelndem Typ der Ressource</param>
		/// <param name="indexOfOwnResource">Index der Ressource im Projekt.</param>
		private void getResourcesInMainProject(ResourceType resType, int indexofOwnResource)
		{
			// Called only from GetNew, after it has checked that Owner is set. The owner is
			// checked once for as many units as there are matching combinations, and owner
			// resources are created only if all of them fit. If the check fails, nothing is
			// created in the owner and no error is raised, while the local row created by
			// GetNewInternal remains.
			IMainProject main = (_Project as ICombinationProject).Owner;
			var combis = main.Get.PassiveCombination.ByName(_Project.Name);

			// No matching combination means no owner entry is needed for this resource, so nothing
			// is asked of the owner.
			if (combis.Count() > 0)
			{
				// Wenn die passiven Kombinationen noch nicht aufgerufen wurden
				// Anzahl Ressourcen im Hauptprojekt einfordern
				bool success = main.Resources.IsResourceAvailable(resType, combis.Count());
				// Each owner resource is requested through the owner's binding GetNew with Address
				// = local row index, AddressOut -1, and the first active port of the combination's
				// first port as binding. For example, local row 4 with active ports 5, 7 and 9
				// creates three owner rows found as (table, 5, 4), (table, 7, 4) and (table, 9,
				// 4). Each matching combination needs at least one port with at least one active
				// port, because index 0 is read.
				if (success)
				{
					// Die Ressourcen sind verfügbar -> Schnittstelle für Ressourcen pflegen
					foreach (var combi in combis)
					{
						// Anfordern im Hauptprojekt muss anhand der internen HauptProjektResourceItem-Id geschehen,
						// weil an die Datenbank angebunden wird
						main.Resources.GetNew(resType, indexofOwnResource, -1,
							combi.Ports[0].ActivePorts[0].Index, combi.Ports[0].ActivePorts[0].TableName);
					}
				}
			}
		}

		/// <summary>
		/// Im Hauptprojekt die Ressourcen zurückgeben, die die passiven Kombinationen zu diesem Projekt gehören
		/// belegt hat.
		/// </summary>
		/// <param name="resourceIndex">Index, welcher von GetNew oder GetNewInternal zurückgegeben wird</param>
		private void removeResourcesInMainProject(int resourceIndex)
		{
			// The counterpart of getResourcesInMainProject. It runs only from Return, after the
			// local row was found to be not internal and Owner was found to be set. The owner is
			// asked again for the combinations with this project's name, so each pair of local
			// index and first active port leads back to the owner row created for it.
			IMainProject main = (_Project as ICombinationProject).Owner;
			var combis = main.Get.PassiveCombination.ByName(_Project.Name);
			if (combis.Count() > 0)
			{
				int iIndex;
				string sIndexTable;
				foreach (var combi in combis)
				{
					// Uses the same first port and first active port as getResourcesInMainProject,
					// so the bind index and table match what was written when the resource was
					// taken.
					iIndex = combi.Ports[0].ActivePorts[0].Index;
					sIndexTable = combi.Ports[0].ActivePorts[0].TableName;
				
					// Calls the owner's Return overload that looks a row up by (address,
					// bindIndex, table), with the local index as address. For a ProjectResources
					// owner, a missing row throws error (1, 4), and the combinations after it in
					// the loop are then not processed. Each successful call lowers the owner's
					// usage and raises an event on the owner.
					main.Resources.Return(resourceIndex, iIndex, sIndexTable);
				}
			}
		}

		/// <summary>
		/// Ressourcenstatus aktualisieren
		/// </summary>
		/// <param name="resType">Typ der Ressource</param>
		private void updateResourceUsageAfterRemove(ResourceType resType)
		{
			// The inverse of the increment in GetNewInternal: usage drops by one, and before
			// SetResources quantity drops too, so free stays the same; afterwards free grows by
			// one. For example, quantity 100 with 11 used gives 89 free, and one return gives 90
			// free with usage 10. A type other than memory or timer changes nothing but still
			// raises the event with 0 and 0.
			int tempNewUsage = 0;
			int tempNewQuantity = 0;

			switch (resType)
			{
				case ResourceType.Memory:		// Speicher
					_ResourceStatus.MemoryUsage--;
					if (!_SetResourcesCalled)
					{
						// Before SetResources, quantity follows usage down by one, keeping the
						// free amount constant. The timer branch below does the same with the
						// timer counts.
						_ResourceStatus.MemoryQuantity--;
					}
					tempNewQuantity = _ResourceStatus.MemoryQuantity;
					tempNewUsage = _ResourceStatus.MemoryUsage;
					break;
				case ResourceType.Timer:	// Timer
					_ResourceStatus.TimerUsage--;
					if (!_SetResourcesCalled)
					{
						_ResourceStatus.TimerQuantity--;
					}
					tempNewQuantity = _ResourceStatus.TimerQuantity;
					tempNewUsage = _ResourceStatus.TimerUsage;
					break;
			}

			// Unlike in GetNewInternal, both values here are read after the change: (quantity,
			// usage). The tests compare them with GetResourceStatus after a Return.
			if (EventProjectResourceChanged != null)
			{
				// Events feuern (für Maske)
				EventProjectResourceChanged(this, resType, tempNewQuantity, tempNewUsage);
			}
		}

		#endregion

    #region Unit-Test

        /// <summary>
        /// Each test builds ResourcesDataTable-backed projects, usually a main project with a
        /// master of 20 memory and 10 timers plus a combination named TestCombination. The tests
        /// then count rows in both tables, check the statuses and check the events seen by
        /// cut_EventProjectResourceChanged. Fields for the event checks are shared across tests and
        /// are reset before each measured block.
        /// </summary>
        [TestFixture]
        private class ProjectResourcesTest
        {
            #region test classes, interfaces, delegates

            /// <summary>
            /// Answers resource queries by scanning the shared DataTable row by row and building a
            /// new ResourceItem for each matching row. Every call therefore sees rows written by
            /// Update, and changing a returned item has no effect until it is passed back to
            /// Update.
            /// </summary>
            private class testGetResources : IProjectGetResources
            {
                private ProjectDataSet.ResourcesDataTable _resources;

                public testGetResources(ProjectDataSet.ResourcesDataTable resources)
                {
                    _resources = resources;
                }

                public IResourceItem[] All
                {
                    get
                    {
                        // The array is sized by the row count but filled only for rows whose
                        // elements could be read. Skipped rows therefore leave null entries at the
                        // end rather than gaps, and the order follows the table's row order, which
                        // the tests rely on when they read the last element.
                        IResourceItem[] items = new IResourceItem[_resources.Rows.Count];
                        int j = 0;
                        foreach (ProjectDataSet.ResourcesRow entry in _resources)
                        {
                            DataItemElement[] diee = ProjectGet.GetDataItemElementsFromDataRow(entry);
                            if (diee != null)
                            {
                                items[j] = new ResourceItem(diee, new Projects.Data.Items.ProjectStub());
                                j++;
                            }
                        }
                        return items;
                    }
                }

                /// <summary>
                /// Returns the first row that matches all three values, or null. Return(address,
                /// bindIndex, table) turns null into error (1, 4).
                /// </summary>
                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    IResourceItem item = null;
                    foreach (ProjectDataSet.ResourcesRow entry in _resources)
                    {
                        if (entry.BIND_TABLE_NAME == BindTableName && entry.BIND_INDEX == BindIndex && entry.ADDRESS == Address)
                        {
                            DataItemElement[] diee = ProjectGet.GetDataItemElementsFromDataRow(entry);
                            if (diee != null)
                            {
                                item = new ResourceItem(diee, new Projects.Data.Items.ProjectStub());
                                break;
                            }
                        }
                    }
                    return item;
                }

                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    return null;
                }

                /// <summary>
                /// A linear search on INDEX. A null result leads to error (1, 3) in Return(int) and
                /// to doing nothing in SetResourceMapping and SetResourceInternalFlag.
                /// </summary>
                public IResourceItem ByIndex(int Index)
                {
                    IResourceItem item = null;
                    foreach (ProjectDataSet.ResourcesRow entry in _resources)
                    {
                        if (entry.INDEX == Index)
                        {
                            DataItemElement[] diee = ProjectGet.GetDataItemElementsFromDataRow(entry);
                            if (diee != null)
                            {
                                item = new ResourceItem(diee, new Projects.Data.Items.ProjectStub());
                                break;
                            }
                        }
                    }
                    return item;
                }

                public Cyvofen.Core.Interfaces.IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    return null;
                }

                /// <summary>
                /// ReAssignDataSet rebuilds usage from these counts. TYP is cast to ResourceType
                /// for the comparison.
                /// </summary>
                public int CountOfType(ResourceType resType)
                {
                    return _resources.Count(res => (ResourceType)res.TYP == resType);
                }
            }

            /// <summary>
            /// Bundles the resource queries with a passive combination list. Tests fill that list
            /// directly through the public _PassiveCombination field, and ProjectResources reads it
            /// through PassiveCombination.ByName.
            /// </summary>
            private class testGet : ProjectGetMainStubTemplateEmpty
            {
                private IProjectGetResources _resources;
                public iProjectGetPassiveCombinations _PassiveCombination = new ProjectGetPassiveCombinationStubTemplate();

                public testGet(ProjectDataSet.ResourcesDataTable resources)
                {
                    _resources = new testGetResources(resources);
                }

                public override IProjectGetResources Resources
                {
                    get
                    {
                        return _resources;
                    }
                }

                public override iProjectGetPassiveCombinations PassiveCombination
                {
                    get
                    {
                        return _PassiveCombination;
                    }
                }
            }

            /// <summary>
            /// Both verification projects record every item given to the one-argument Update and
            /// return null, without touching any table.
            /// </summary>
            private class verificationMainProject : Core.Interfaces.VerificationProjectInterfaces.VerificationMainStubTemplateEmpty
            {
                public List<iDataItem> VerificationUpdated = new List<iDataItem>();

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    this.VerificationUpdated.Add(itemToUpdate);
                    return null;
                }
            }

            private class verificationCombinationProject : Core.Interfaces.VerificationProjectInterfaces.VerificationCombinationStubTemplateEmpty
            {
                public List<iDataItem> VerificationUpdated = new List<iDataItem>();

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    this.VerificationUpdated.Add(itemToUpdate);
                    return null;
                }
            }

            /// <summary>
            /// Lets testNewInternalResource clear and read the Added and Updated lists of either
            /// test project type through a single cast.
            /// </summary>
            private interface testProject
            {
                List<iDataItem> Test_Updated { get; }
                List<iDataItem> Test_Added { get; }
            }

            /// <summary>
            /// Shares its DataTable with its testGet, so rows written by Update show up in the Get
            /// queries at once. _Resources is assigned by each test, so Resources returns null
            /// until a ProjectResources is attached.
            /// </summary>
            private class testMainProject : MainProjectStubTemplateEmpty, IMainProject, testProject
            {
                private ProjectDataSet.ResourcesDataTable _resources;
                private List<iDataItem> _Test_Updated = new List<iDataItem>();
                private List<iDataItem> _Test_Added = new List<iDataItem>();
                public List<iDataItem> Test_Updated { get { return _Test_Updated; } }
                public List<iDataItem> Test_Added { get { return _Test_Added; } }
                public Cyvofen.Fmsc.Projects.Get.IProjectGetMain _GetTestPrj;
                private System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore>
                    _CombinationProjects = new System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore>();
                public IProjectResources _Resources;

                public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

                public testMainProject(ProjectDataSet.ResourcesDataTable resources)
                {
                    this._resources = resources;
                    this._GetTestPrj = new testGet(resources);
                }

                /// <summary>
                /// Logs each resource item in Test_Added or Test_Updated and mirrors its fields
                /// into the table. processResults is ignored, and a non-resource item only returns
                /// an UpdateResult.
                /// </summary>
                public override IUpdateResult Update(iDataItem itemToUpdate, bool processResults)
                {
                    IResourceItem item = (itemToUpdate as IResourceItem);
                    if (item != null)
                    {
                        ProjectDataSet.ResourcesRow row;
                        // Index 0 counts as a new item. The row is created here, filled, added,
                        // and its INDEX is copied back into the item, which is where
                        // GetNewInternal gets its return value. Any other index updates the
                        // existing row found by FindByINDEX.
                        if (item.Index == 0)
                        {
                            Test_Added.Add(itemToUpdate);
                            row = _resources.NewResourcesRow();
                        }
                        else
                        {
                            Test_Updated.Add(itemToUpdate);
                            row = _resources.FindByINDEX(item.Index);
                        }

                        row.INTERNAL = item.Internal;
                        row.ADDRESS = item.Address;
                        row.ADDRESS_OUT = item.AddressOut;
                        row.BIND_INDEX = item.BindIndex;
                        row.BIND_TABLE_NAME = item.BindTableName;
                        row.MAPPING = item.Mapping;
                        row.TYP = item.Type;
                        if (item.Index == 0)
                        {
                            _resources.AddResourcesRow(row);
                            item.Index = row.INDEX;
                        }
                        // The row is removed after its fields were copied, so a Return with
                        // ToDelete set deletes the row from the test table, and All and the row
                        // counts drop by one.
                        if (itemToUpdate.ToDelete)
                        {
                            _resources.RemoveResourcesRow(row);
                        }
                    }
                    return new UpdateResult();
                }

                public override System.Collections.ObjectModel.ObservableCollection<ICombinationCore> CombinationProjects
                    { get { return _CombinationProjects; } }
                public override iProjectGet Get { get { return _GetTestPrj; } }
                public override IProjectGetMain GetMain { get { return _GetTestPrj; } }
                public override IProjectResources Resources { get { return _Resources; } }
            }

            /// <summary>
            /// Uses the same table-backed Update as testMainProject and adds a settable Owner and
            /// Name. Owner decides whether ProjectResources mirrors resources into the main
            /// project, and Name is what the main project's passive combinations are matched
            /// against.
            /// </summary>
            private class testCombinationProject : CombinationProjectStubTemplateEmpty, testProject
            {
                private ProjectDataSet.ResourcesDataTable _resources;
                private List<iDataItem> _Test_Updated = new List<iDataItem>();
                private List<iDataItem> _Test_Added = new List<iDataItem>();
                public List<iDataItem> Test_Updated { get { return _Test_Updated; } }
                public List<iDataItem> Test_Added { get { return _Test_Added; } }
                public Cyvofen.Fmsc.Projects.Get.iProjectGet _GetTestPrj;
                public IProjectResources _Resources;

                public testCombinationProject(ProjectDataSet.ResourcesDataTable resources)
                {
                    this._resources = resources;
                    this._GetTestPrj = new testGet(resources);
                }

                /// <summary>
                /// Null until a test assigns it. ProjectResources reads it at call time in GetNew,
                /// Return and IsResourceAvailable, so setting it part-way through a test switches
                /// the mirroring on from the next call.
                /// </summary>
                public override IMainProject Owner { get; set; }
                public override iProjectGet Get { get { return _GetTestPrj; } }

                public override IUpdateResult Update(iDataItem itemToUpdate, bool processResults)
                {
                    IResourceItem item = (itemToUpdate as IResourceItem);
                    if (item != null)
                    {
                        ProjectDataSet.ResourcesRow row;
                        if (item.Index == 0)
                        {
                            Test_Added.Add(itemToUpdate);
                            row = _resources.NewResourcesRow();
                        }
                        else
                        {
                            Test_Updated.Add(itemToUpdate);
                            row = _resources.FindByINDEX(item.Index);
                        }

                        row.INTERNAL = item.Internal;
                        row.ADDRESS = item.Address;
                        row.ADDRESS_OUT = item.AddressOut;
                        row.BIND_INDEX = item.BindIndex;
                        row.BIND_TABLE_NAME = item.BindTableName;
                        row.MAPPING = item.Mapping;
                        row.TYP = item.Type;
                        if (item.Index == 0)
                        {
                            _resources.AddResourcesRow(row);
                            item.Index = row.INDEX;
                        }
                        if (itemToUpdate.ToDelete)
                        {
                            _resources.RemoveResourcesRow(row);
                        }
                    }
                    return new UpdateResult();
                }

                public override IProjectResources Resources { get { return _Resources; } }
                public override string Name { get; set; }
            }

            /// <summary>
            /// Implementierung eines TestMasters, das nicht von der DLL abhängig ist.
            /// </summary>
            private class testBaseMaster : iBaseDeviceMaster
            {
                /// <summary>
                /// Resources returns a new array built from this list, so SetResources sees the
                /// entries in the order they were added.
                /// </summary>
                public List<iBaseResources> _Resources = new List<iBaseResources>();

                public iBaseResources[] Resources
                {
                    get { return _Resources.ToArray(); }
                }
            }

            /// <summary>
            /// Only Quantity and Type matter to SetResources; Id, Owner and Find all return null.
            /// </summary>
            private class testBaseResources : iBaseResources
            {
                public int _Quantity;
                public ResourceType _Type;

                public int Quantity
                {
                    get { return _Quantity; }
                }

                public ResourceType Type
                {
                    get { return _Type; }
                }

                public string Id
                {
                    get { return null; }
                }

                public IBaseIdObject Owner
                {
                    get { return null; }
                }

                public IBaseIdObject Find(string Id)
                {
                    return null;
                }
            }

            /// <summary>
            /// Lets testNewInternalResource run the same checks against GetNewInternal or the
            /// one-argument GetNew.
            /// </summary>
            private delegate int DelegateGetResourceTest(ResourceType resourceType);

            #endregion

            #region for event test

            /// <summary>
            /// Sender, der bei Event erwartet wird
            /// </summary>
            private IProjectResources _expectedSender;

            /// <summary>
            /// Anzahl von Events bezüglich Speicher
            /// </summary>
            private int _eventCounterMemoryChanged = 0;

            /// <summary>
            /// Anzahl von Events bezüglich Timer
            /// </summary>
            private int _eventCounterTimerChanged = 0;

            /// <summary>
            /// Vorhandene Timer des Masters
            /// </summary>
            private int _quantityTimer = 0;

            /// <summary>
            /// Angeforderten Timern des Projektes
            /// </summary>
            private int _usedTimer = 0;

            /// <summary>
            /// Vorhandener Speicher des Masters
            /// </summary>
            private int _quantityMemory = 0;

            /// <summary>
            /// Angeforderter Speicher des Projektes
            /// </summary>
            private int _usedMemory = 0;

            /// <summary>
            /// Adds an entry only for a positive quantity, memory before timer. Passing 0 leaves
            /// that type out, and SetResources then keeps its previous quantity for it.
            /// </summary>
            private iBaseDeviceMaster generateBaseDeviceMaster(int quantityMemory, int quantityTimer)
            {
                var masterDevice = new testBaseMaster();

                if (quantityMemory > 0)
                {
                    var res = new testBaseResources() { _Type = ResourceType.Memory, _Quantity = quantityMemory };
                    masterDevice._Resources.Add(res);
                }

                if (quantityTimer > 0)
                {
                    var resTimer = new testBaseResources() { _Type = ResourceType.Timer, _Quantity = quantityTimer };
                    masterDevice._Resources.Add(resTimer);
                }

                return masterDevice;
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Test der Methode ProjectResources()
            /// </summary>
            [Test]
            public void Test_Constructor()
            {
                // A null project must throw an exception that matches Error(1, 1, 149), and the
                // flag b proves that the catch block ran.
                ProjectResources _cut;
                bool b = false;
                try
                {
                    _cut = new ProjectResources(null, 0, 0);
                }
                catch (Exception ex)
                {
                    b = true;
                    FE_ErrorException fee = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(fee, new Error(1, 1, 149));
                }

                Assert.IsTrue(b, "Exception erwartet");

                ProjectDataSet.ResourcesDataTable resources = new ProjectDataSet.ResourcesDataTable();
                for (int j = 0; j < 10; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Memory;
                    resources.Rows.Add(row);
                }

                for (int j = 0; j < 4; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Timer;
                    resources.Rows.Add(row);
                }
                // The table holds 10 memory and 4 timer rows, but the usage checked below comes
                // from the 10 and 4 passed to the constructor, which is the only source the
                // constructor reads.
                testMainProject testProject = new testMainProject(resources);
                _cut = new ProjectResources(testProject, 10, 4);

                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(4, _cut.GetResourceStatus.TimerUsage, "Ressource wurde nicht erkannt");
            }
            #endregion

            #region ReAssignDataSet
            /// <summary>
            /// Test der Methode ReAssignDataSet
            /// </summary>
            [Test]
            public void Test_ReAssignDataSet()
            {
                // The instance is built with zero usage before any row exists. The 10 and 4
                // checked at the end can therefore only come from ReAssignDataSet counting the
                // table.
                ProjectDataSet.ResourcesDataTable resources = new ProjectDataSet.ResourcesDataTable();
                testMainProject testProject = new testMainProject(resources);
                ProjectResources _cut = new ProjectResources(testProject, 0, 0);

                for (int j = 0; j < 10; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Memory;
                    resources.Rows.Add(row);
                }

                for (int j = 0; j < 4; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Timer;
                    resources.Rows.Add(row);
                }

                // Counts the ten memory rows and four timer rows added above and replaces the zero
                // usage set by the constructor.
                _cut.ReAssignDataSet(testProject);

                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(4, _cut.GetResourceStatus.TimerUsage, "Ressource wurde nicht erkannt");
            }
            #endregion

            #region GetResourceStatus
            /// <summary>
            /// Test der Methode GetResourceStatus
            /// </summary>
            [Test]
            public void Test_GetResourceStatus()
            {
                // Walks the numbers through both modes. Before a master exists, free capacity is
                // 10000 and stays 10000 while one memory and one timer are taken, because quantity
                // rises with usage.
                ProjectDataSet.ResourcesDataTable resources = new ProjectDataSet.ResourcesDataTable();
                testMainProject testProject = new testMainProject(resources);
                ProjectResources _cut = new ProjectResources(testProject, 0, 0);

                Assert.AreEqual(10000, _cut.GetResourceStatus.MemoryQuantity, "Noch keine Ressourcen gesetzt, immer max (10000)");
                Assert.AreEqual(0, _cut.GetResourceStatus.MemoryUsage, "Noch keine Ressourcen angefordert, 0 erwartet");
                Assert.AreEqual(10000, _cut.GetResourceStatus.TimerQuantity, "Noch keine Ressourcen gesetzt, immer max (10000)");
                Assert.AreEqual(0, _cut.GetResourceStatus.TimerUsage, "Noch keine Ressourcen angefordert, 0 erwartet");

                // Goes through GetNew; for a main project, that is IsResourceAvailable on its own
                // counts followed by GetNewInternal.
                _cut.GetNew(ResourceType.Memory);
                Assert.AreEqual(10000, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Noch keine Ressourcen gesetzt, immer max (10000)");
                Assert.AreEqual(1, _cut.GetResourceStatus.MemoryUsage, "Eine Ressource angefordert, 1 erwartet");
                Assert.AreEqual(0, _cut.GetResourceStatus.TimerUsage, "Noch keine Ressourcen angefordert, 0 erwartet");
                _cut.GetNew(ResourceType.Timer);
                Assert.AreEqual(10000, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Noch keine Ressourcen gesetzt, immer max (10000)");
                Assert.AreEqual(1, _cut.GetResourceStatus.TimerUsage, "Eine Ressource angefordert, 1 erwartet");
                Assert.AreEqual(1, _cut.GetResourceStatus.MemoryUsage, "Eine Ressource angefordert, 1 erwartet");

                // From here the quantities are fixed at 100 and 90. The one unit of each already
                // in use leaves 99 and 89 free.
                _cut.SetResources(generateBaseDeviceMaster(100, 90));

                Assert.AreEqual(99, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(1, _cut.GetResourceStatus.MemoryUsage, "Im vorherigen Test bereits eine Ressource angefordert, 1 erwartet");
                Assert.AreEqual(89, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(1, _cut.GetResourceStatus.TimerUsage, "Im vorherigen Test bereits eine Ressource angefordert, 1 erwartet");

                List<int> ramIndex = new List<int>();
                List<int> timerIndex = new List<int>();
                // j starts at 1 because one unit of each type is already taken, so usage is j + 1
                // and free is 99 - j or 89 - j. After ten rounds, memory is 89 free with usage 11,
                // and timer is 79 free with usage 11.
                for (int j = 1; j < 11; j++)
                {
                    ramIndex.Add(_cut.GetNew(ResourceType.Memory));
                    Assert.AreEqual(99 - j, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                    Assert.AreEqual(j + 1, _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                    timerIndex.Add(_cut.GetNew(ResourceType.Timer));
                    Assert.AreEqual(89 - j, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                    Assert.AreEqual(j + 1, _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                }

                // Returning a memory index changes only the memory counts: free goes from 89 to 90
                // and usage from 11 to 10, while the timer stays at 79 free and 11 used until its
                // own Return.
                _cut.Return(ramIndex[0]);
                Assert.AreEqual(90, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(79, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(11, _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                _cut.Return(timerIndex[0]);
                Assert.AreEqual(80, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(10, _cut.GetResourceStatus.TimerUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(90, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Falsche Ressourcenanzahl");
            }
            #endregion

            #region SetResources

            /// <summary>
            /// Test der Methode SetResources
            /// </summary>
            [Test]
            public void Test_SetResources()
            {
                // Checks both preconditions with their error numbers, then the events of a
                // successful call, and finally that existing usage is kept against the master's
                // quantities.
                ProjectDataSet.ResourcesDataTable resources = new ProjectDataSet.ResourcesDataTable();
                testMainProject testProject = new testMainProject(resources);
                ProjectResources _cut = new ProjectResources(testProject, 0, 0);

                bool b = false;
                try
                {
                    _cut.SetResources(null);
                }
                catch (Exception ex)
                {
                    b = true;
                    FE_ErrorException fee = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(fee, new Error(1, 2, 149));
                }
                Assert.IsTrue(b, "Keine Exception ausgelöst");

                // A combination project fails the IMainCore check even though the master is valid,
                // which throws error (2, 2).
                testCombinationProject railProject = new testCombinationProject(resources);
                _cut = new ProjectResources(railProject, 0, 0);
                b = false;
                try
                {
                    // Aufruf, obwohl das Testmodul nur ein Subordinate-Projekt ist
                    _cut.SetResources(generateBaseDeviceMaster(10, 10));
                }
                catch (Exception ex)
                {
                    b = true;
                    FE_ErrorException fee = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(fee, new Error(2, 2, 149));
                }
                Assert.IsTrue(b, "Keine Exception ausgelöst");

                // A fresh main project with the handler attached. _expectedSender is set to it so
                // the handler accepts its events.
                _cut = new ProjectResources(new testMainProject(resources), 0, 0);
                _cut.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = _cut;
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // Exactly one event per master entry. The used value is the usage at that moment,
                // 0 here, and the quantity is the master's 10 and 90.
                _cut.SetResources(generateBaseDeviceMaster(10, 90));

                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl von Events");
                Assert.AreEqual(1, this._eventCounterTimerChanged, "Falsche Anzahl von Events");
                Assert.AreEqual(10, this._quantityMemory, "Falsche Anzahl");
                Assert.AreEqual(0, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(90, this._quantityTimer, "Falsche Anzahl");
                Assert.AreEqual(0, this._usedTimer, "Falsche Anzahl");
                _cut.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);

                resources = new ProjectDataSet.ResourcesDataTable();
                for (int j = 0; j < 10; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Memory;
                    resources.Rows.Add(row);
                }

                for (int j = 0; j < 4; j++)
                {
                    ProjectDataSet.ResourcesRow row = resources.NewResourcesRow();
                    row.TYP = ResourceType.Timer;
                    resources.Rows.Add(row);
                }
                // Usage of 10 and 4 from the constructor meets quantities of 10 and 90. Memory is
                // exactly full with 0 free, and the timer has 86 free.
                _cut = new ProjectResources(new testMainProject(new ProjectDataSet.ResourcesDataTable()), 10, 4);
                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(4, _cut.GetResourceStatus.TimerUsage, "Ressource wurde nicht erkannt");
                _cut.SetResources(generateBaseDeviceMaster(10, 90));

                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(4, _cut.GetResourceStatus.TimerUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(0, _cut.GetResourceStatus.MemoryQuantity - _cut.GetResourceStatus.MemoryUsage, "Ressource wurde nicht erkannt");
                Assert.AreEqual(86, _cut.GetResourceStatus.TimerQuantity - _cut.GetResourceStatus.TimerUsage, "Ressource wurde nicht erkannt");

                Assert.AreEqual(10, _cut.GetResourceStatus.MemoryQuantity, "Falsche Quantity erkannt");
                Assert.AreEqual(90, _cut.GetResourceStatus.TimerQuantity, "Falsche Quantity erkannt");
                Assert.AreEqual(14, resources.Rows.Count, "Anzahl der Tabelleneinträge hat sich geändert");
            }

            /// <summary>
            /// Shared by all tests. It fails on any sender other than _expectedSender, counts
            /// events per type and keeps the last quantity and used values, so tests reset these
            /// fields before each block they measure.
            /// </summary>
            private void cut_EventProjectResourceChanged(object sender, ResourceType resourceType, int quantity, int used)
            {
                IProjectResources s = sender as IProjectResources;
                if ((s == null) || (this._expectedSender != s))
                {
                    Assert.Fail("Falscher Sender");
                }
                // The handler returns after a memory event, so each call updates exactly one set
                // of counters.
                if (resourceType == ResourceType.Memory)
                {
                    this._eventCounterMemoryChanged++;
                    this._quantityMemory = quantity;
                    this._usedMemory = used;
                    return;
                }
                if (resourceType == ResourceType.Timer)
                {
                    this._eventCounterTimerChanged++;
                    this._quantityTimer = quantity;
                    this._usedTimer = used;
                }
            }
            #endregion

            #region IsResourceAvailable

            /// <summary>
            /// Test der Methode IsResourceAvailable
            /// </summary>
            [Test]
            public void Test_IsResourceAvailable()
            {
                // The main project, with 20 memory and 10 timers, answers from its own counts. The
                // combination first has no matching passive combination, and later one or two,
                // which changes what it may ask of the main project.
                testCombinationProject combi = new testCombinationProject(new ProjectDataSet.ResourcesDataTable());
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                testMainProject main = new testMainProject(new ProjectDataSet.ResourcesDataTable());
                main._Resources = new ProjectResources(main, 0, 0);
                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                combi.Owner = main;

                Assert.IsTrue(main.Resources.IsResourceAvailable(ResourceType.Memory, 2));
                Assert.IsTrue(main.Resources.IsResourceAvailable(ResourceType.Timer, 3));
                Assert.IsTrue(main.Resources.IsResourceAvailable(ResourceType.Memory, 20));
                Assert.IsTrue(main.Resources.IsResourceAvailable(ResourceType.Timer, 10));

                Assert.IsFalse(main.Resources.IsResourceAvailable(ResourceType.Memory, 21));
                Assert.IsFalse(main.Resources.IsResourceAvailable(ResourceType.Timer, 11));

                // Owner is set but no passive combination carries the name, so the combination
                // accepts 100 of each type.
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 100));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 100));

                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 100));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 100));

                // The four NotRelevant entries do not match the name and are not counted; only
                // newCombi raises the multiplier to 1.
                List<IPassiveCombination> combis = ((ProjectGetPassiveCombinationStubTemplate)((testGet)((testMainProject)main).Get)._PassiveCombination)._PassiveCombinations;
                for (int j = 1; j < 5; j++)
                {
                    Data.Passive.PassiveCombinationStubTemplate tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                    tempItem.Name = "NotRelevant " + j;
                    combis.Add(tempItem);
                }

                Data.Passive.PassiveCombinationStubTemplate newCombi = new Data.Passive.PassiveCombinationStubTemplate();
                newCombi.Name = combi.Name;
                combis.Add(newCombi);

                // With one match, the limits equal the main project's own: 20 memory and 10 timers
                // pass, 21 and 11 fail.
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 2));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 4));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 20));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 10));

                Assert.IsFalse(combi.Resources.IsResourceAvailable(ResourceType.Memory, 21));
                Assert.IsFalse(combi.Resources.IsResourceAvailable(ResourceType.Timer, 11));

                newCombi = new Data.Passive.PassiveCombinationStubTemplate();
                newCombi.Name = combi.Name;
                combis.Add(newCombi);

                // With two matches, each request is doubled: memory 10 needs 20 and passes, 11
                // needs 22 and fails; timer 5 needs 10 and passes, 6 needs 12 and fails.
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 2));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 3));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Memory, 10));
                Assert.IsTrue(combi.Resources.IsResourceAvailable(ResourceType.Timer, 5));

                Assert.IsFalse(combi.Resources.IsResourceAvailable(ResourceType.Memory, 11));
                Assert.IsFalse(combi.Resources.IsResourceAvailable(ResourceType.Timer, 6));
            }

            #endregion

            #region GetNewInternal

            /// <summary>
            /// Test der Methode GetNewInternal
            /// </summary>
            [Test]
            public void Test_GetNewInternal()
            {
                // The combination has no owner here, and the main project must stay unchanged
                // while the combination takes internal resources. After that, the main project,
                // capped by its master, is filled up.
                ProjectDataSet.ResourcesDataTable resCombi = new ProjectDataSet.ResourcesDataTable();
                testCombinationProject combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                ProjectDataSet.ResourcesDataTable resMain = new ProjectDataSet.ResourcesDataTable();
                testMainProject main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                DelegateGetResourceTest getNewMethod = new DelegateGetResourceTest(combi.Resources.GetNewInternal);
                testNewInternalResource(combi, getNewMethod, main);
                this._expectedSender = main.Resources;
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);

                // Because SetResources ran on the main project, each of the 20 calls raises usage
                // only, and each adds one row.
                for (int j = 0; j < 20; j++)
                {
                    Assert.AreNotEqual(-1, main.Resources.GetNewInternal(ResourceType.Memory), "Keine Resource erhalten");
                }
                Assert.AreEqual(20, resMain.Rows.Count, "Falsche Anzahl Tabelleneinträge");

                // The 21st memory request finds Usage equal to Quantity, returns -1 and adds no
                // row. The same happens after ten timer requests.
                Assert.AreEqual(-1, main.Resources.GetNewInternal(ResourceType.Memory), "Resource erhalten");
                Assert.AreEqual(20, resMain.Rows.Count, "Falsche Anzahl Tabelleneinträge");

                for (int j = 0; j < 10; j++)
                {
                    Assert.AreNotEqual(-1, main.Resources.GetNewInternal(ResourceType.Timer), "Keine Resource erhalten");
                }
                Assert.AreEqual(30, resMain.Rows.Count, "Falsche Anzahl Tabelleneinträge");

                Assert.AreEqual(-1, main.Resources.GetNewInternal(ResourceType.Timer), "Resource erhalten");
                Assert.AreEqual(30, resMain.Rows.Count, "Falsche Anzahl Tabelleneinträge");

                // The last events came from the main project and show quantity and used both at 20
                // for memory and 10 for timers, because the event reports usage after the
                // increment.
                Assert.AreEqual(20, this._quantityMemory, "Falsche Anzahl");
                Assert.AreEqual(20, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(10, this._quantityTimer, "Falsche Anzahl");
                Assert.AreEqual(10, this._usedTimer, "Falsche Anzahl");

                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
            }

            /// <summary>
            /// Checks one memory request and one timer request on testPrj. Each must produce
            /// exactly one added row with the values the assertions list, raise usage by one and
            /// return the index of the last row. mustNotChangePrj must stay completely unchanged. A
            /// third timer request then checks the event counts.
            /// </summary>
            private void testNewInternalResource(iProject testPrj, DelegateGetResourceTest testMethod, iProject mustNotChangePrj)
            {
                ResourceStatus testPrjStatusBefore = testPrj.Resources.GetResourceStatus;

                testPrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = testPrj.Resources;
                bool testPrjMustNotChange = false;

                ResourceStatus mustNotChangePrjStatusBefore = new ResourceStatus();
                if (mustNotChangePrj != null)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                    mustNotChangePrjStatusBefore = mustNotChangePrj.Resources.GetResourceStatus;
                    testPrjMustNotChange = true;
                }

                // The counters are zeroed after subscribing, so only events from the requests
                // below are counted.
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // ==================================================
                // RAM
                // ==================================================
                (testPrj as testProject).Test_Updated.Clear();
                (testPrj as testProject).Test_Added.Clear();
                if (mustNotChangePrj != null)
                {
                    (mustNotChangePrj as testProject).Test_Updated.Clear();
                    (mustNotChangePrj as testProject).Test_Added.Clear();
                }

                int iIndex = testMethod(ResourceType.Memory);

                // Rückgabe
                Assert.AreEqual(0, (testPrj as testProject).Test_Updated.Count, "Neue Resource nicht im Update gewesen");
                Assert.AreEqual(1, (testPrj as testProject).Test_Added.Count, "Neue Resource nicht im Update gewesen");
                if (mustNotChangePrj != null)
                {
                    Assert.AreEqual(0, (mustNotChangePrj as testProject).Test_Updated.Count, "Neue Resource nicht im Update gewesen");
                    Assert.AreEqual(0, (mustNotChangePrj as testProject).Test_Added.Count, "Neue Resource nicht im Update gewesen");
                }

                // Checks the values of the item that was passed to Update. The assert messages
                // name the field each position stands for.
                Assert.AreEqual(ResourceType.Memory, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[1]).VerificationValue, "Falscher Typ");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[2]).VerificationValue, "Falsches Mapping");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[3]).VerificationValue, "Falsche ADDRESS");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[4]).VerificationValue, "Falsche ADDRESS_OUT");
                Assert.AreEqual(0, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[5]).VerificationValue, "Falscher BIND_INDEX");
                Assert.AreEqual("", ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[6]).VerificationValue, "Falscher BIND_TABLE_NAME");

                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + 1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl falsch");
                Assert.AreEqual(testPrjStatusBefore.TimerUsage, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl hat sich geändert");

                // The table holds exactly one row per unit used before plus the new one, and the
                // last row carries the returned index.
                IResourceItem[] items = testPrj.Get.Resources.All;
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + testPrjStatusBefore.TimerUsage + 1, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[items.Count() - 1].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Memory, items[items.Count() - 1].Type, "Falscher Typ");
                Assert.AreEqual(-1, items[items.Count() - 1].Address, "Falsche ADDRESS");
                Assert.AreEqual(-1, items[items.Count() - 1].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(0, items[items.Count() - 1].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual("", items[items.Count() - 1].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                // ==================================================
                // TIMER
                // ==================================================
                (testPrj as testProject).Test_Updated.Clear();
                (testPrj as testProject).Test_Added.Clear();
                if (mustNotChangePrj != null)
                {
                    (mustNotChangePrj as testProject).Test_Updated.Clear();
                    (mustNotChangePrj as testProject).Test_Added.Clear();
                }
                iIndex = testMethod(ResourceType.Timer);

                // Rückgabe
                Assert.AreEqual(testPrjStatusBefore.TimerUsage + 1, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl falsch");
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + 1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl hat sich geändert");
                Assert.AreEqual(0, (testPrj as testProject).Test_Updated.Count, "Neue Resource nicht im Update gewesen");
                Assert.AreEqual(1, (testPrj as testProject).Test_Added.Count, "Neue Resource nicht im Update gewesen");
                if (mustNotChangePrj != null)
                {
                    Assert.AreEqual(0, (mustNotChangePrj as testProject).Test_Updated.Count, "Neue Resource nicht im Update gewesen");
                    Assert.AreEqual(0, (mustNotChangePrj as testProject).Test_Added.Count, "Neue Resource nicht im Update gewesen");
                }

                Assert.AreEqual(ResourceType.Timer, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[1]).VerificationValue, "Falscher Typ");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[2]).VerificationValue, "Falsches Mapping");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[3]).VerificationValue, "Falsche ADDRESS");
                Assert.AreEqual(-1, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[4]).VerificationValue, "Falsche ADDRESS_OUT");
                Assert.AreEqual(0, ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[5]).VerificationValue, "Falscher BIND_INDEX");
                Assert.AreEqual("", ((IVerificationValue)(testPrj as testProject).Test_Added[0].Items[6]).VerificationValue, "Falscher BIND_TABLE_NAME");

                items = testPrj.Get.Resources.All;
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + testPrjStatusBefore.TimerUsage + 2, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[items.Count() - 1].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Timer, items[items.Count() - 1].Type, "Falscher Typ");
                Assert.AreEqual(-1, items[items.Count() - 1].Address, "Falsche ADDRESS");
                Assert.AreEqual(-1, items[items.Count() - 1].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(0, items[items.Count() - 1].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual("", items[items.Count() - 1].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                // A third request, for a timer. The handler has now seen one memory event and two
                // timer events, and the used values equal the starting usage plus one and plus
                // two.
                testMethod(ResourceType.Timer);
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(2, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + 1, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.TimerUsage + 2, this._usedTimer, "Falsche Anzahl");

                testPrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                if (testPrjMustNotChange)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                }
            }

            #endregion

            #region GetNew with type

            [Test]
            public void Test_GetNew_WithType()
            {
                // Runs GetNew through four stages: combination without owner, main project alone,
                // combination with owner but no matching combination, then with one and with three
                // matching combinations. Each request adds one local row plus one owner row per
                // match.
                ProjectDataSet.ResourcesDataTable resCombi = new ProjectDataSet.ResourcesDataTable();
                testCombinationProject combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                ProjectDataSet.ResourcesDataTable resMain = new ProjectDataSet.ResourcesDataTable();
                testMainProject main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                DelegateGetResourceTest getNewMethod = new DelegateGetResourceTest(combi.Resources.GetNew);
                // Without an owner, GetNew behaves like GetNewInternal, so the same helper
                // applies.
                testNewInternalResource(combi, getNewMethod, main);

                combi.Owner = main;
                getNewMethod = new DelegateGetResourceTest(main.Resources.GetNew);
                testNewInternalResource(main, getNewMethod, null);

                int count = combi.Get.Resources.All.Count();
                int countMain = main.Get.Resources.All.Count();
                // Owner set but no match: one local row is added and the owner is unchanged.
                Assert.AreNotEqual(-1, combi.Resources.GetNew(ResourceType.Memory), "Keine Ressource erhalten");
                Assert.AreEqual(count + 1, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt");    // 1 Eintrag auf der unteren Ebene
                Assert.AreEqual(countMain, main.Get.Resources.All.Count(), "Es wurde ein Eintrag angelegt obwohl keine PassiveCombination <TestCombination> gefunden werden konnte");

                count = combi.Get.Resources.All.Count();

                // Reaches the list behind the main project's PassiveCombination so combinations
                // and their ports can be added directly.
                List<IPassiveCombination> combis = ((ProjectGetPassiveCombinationStubTemplate)((testGet)((testMainProject)main)._GetTestPrj)._PassiveCombination)._PassiveCombinations;
                Data.Passive.PassiveCombinationStubTemplate tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                tempItem.Name = "TestCombination";
                combis.Add(tempItem);
                PassivePortStubTemplate port = new PassivePortStubTemplate();
                tempItem._Ports.Add(port);
                ActivePortStubTemplate apDefault = new ActivePortStubTemplate();
                apDefault.Index = 5;
                port._ActivePorts.Add(apDefault);

                // One match with active port 5. The owner row gets Address = local index and
                // BindIndex 5, while the local row keeps its default address and binding values.
                int iIndex = combi.Resources.GetNew(ResourceType.Memory);

                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(count + 1, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt");   // 1 mehr (bei RAM wird nicht angefragt, daher + 1)
                Assert.AreEqual(countMain + 1, main.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 1 mehr (bei RAM wird angefragt)

                count++;
                countMain++;

                IResourceItem[] subItems = combi.Get.Resources.All;
                IResourceItem[] mainItems = main.Get.Resources.All;
                Assert.AreEqual(ResourceType.Memory, mainItems[mainItems.Count() - 1].Type, "Falscher Inhalt");
                Assert.AreEqual(iIndex, mainItems[mainItems.Count() - 1].Address, "Falscher Inhalt");
                Assert.AreEqual(apDefault.Index, mainItems[mainItems.Count() - 1].BindIndex, "Falscher Inhalt");
                Assert.AreEqual(apDefault.TableName, mainItems[mainItems.Count() - 1].BindTableName, "Falscher Inhalt");

                Assert.AreEqual(iIndex, subItems[subItems.Count() - 1].Index, "Falscher Inhalt");
                Assert.AreEqual(-1, subItems[subItems.Count() - 1].Address, "Falscher Inhalt");
                Assert.AreEqual(-1, subItems[subItems.Count() - 1].AddressOut, "Falscher Inhalt");
                Assert.AreEqual(0, subItems[subItems.Count() - 1].BindIndex, "Falscher Inhalt");
                Assert.AreEqual("", subItems[subItems.Count() - 1].BindTableName, "Falscher Inhalt");

                // Binden an mehr wie 1 Gerät mit angelegten passiven Kombination zu diesem Projekt
                for (int j = 0; j < 2; j++)
                {
                    tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                    tempItem.Name = "TestCombination";
                    combis.Add(tempItem);
                    port = new PassivePortStubTemplate();
                    tempItem._Ports.Add(port);
                    apDefault = new ActivePortStubTemplate();
                    // port sind Kombinationen/Geräte in der Schnittstelle -> active ports sind Komponenten davon
                    apDefault.Index = (j == 0) ? 7 : 9;
                    port._ActivePorts.Add(apDefault);
                }

                // Three matches now, with ports 5, 7 and 9. Two requests add 2 local rows and 6
                // owner rows, and each local index can be found under all three bindings.
                iIndex = combi.Resources.GetNew(ResourceType.Memory);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                int iIndex2 = combi.Resources.GetNew(ResourceType.Memory);
                Assert.AreNotEqual(-1, iIndex2, "Keine Ressource erhalten");

                Assert.AreEqual(count + 2, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 2 mehr (bei RAM wird nicht angefragt, daher + 2)
                Assert.AreEqual(countMain + 6, main.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 6 mehr (bei RAM wird angefragt (3 mal) )

                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 5, iIndex));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 7, iIndex));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 9, iIndex));

                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 5, iIndex2));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 7, iIndex2));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 9, iIndex2));

                // EventProjectResourceChanged
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = combi.Resources;

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // Combination events: each request raises one event on the combination itself,
                // whatever the number of matches.
                iIndex = combi.Resources.GetNew(ResourceType.Memory, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");

                iIndex = combi.Resources.GetNew(ResourceType.Timer, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(1, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);

                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = main.Resources;

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // Owner events: each request raises three memory events on the main project, one
                // per matching combination.
                iIndex = combi.Resources.GetNew(ResourceType.Memory, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");

                iIndex = combi.Resources.GetNew(ResourceType.Timer, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(3, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);

                // Keine freien Timer  / Mem mehr
                Assert.AreNotEqual(-1, combi.Resources.GetNew(ResourceType.Memory));
                Assert.AreNotEqual(-1, combi.Resources.GetNew(ResourceType.Memory));

                // Owner memory used so far: 1 from its own helper run, 1 with one match, then 6, 3
                // and 3 with three matches, and the two requests above add 6 more, which reaches
                // 20 of 20. The next memory request therefore fails in IsResourceAvailable before
                // any row is written.
                Assert.AreEqual(0, main.Resources.GetResourceStatus.MemoryQuantity - main.Resources.GetResourceStatus.MemoryUsage, "Es sollte kein Speicher mehr verfügbar sein");
                int cMain = resMain.Rows.Count;
                int cSub = resCombi.Rows.Count;
                Assert.AreEqual(-1, combi.Resources.GetNew(ResourceType.Memory));
                Assert.AreEqual(cMain, resMain.Rows.Count, "DataTable wurde verändert");
                Assert.AreEqual(cSub, resCombi.Rows.Count, "DataTable wurde verändert");

                // Owner timers used: 2 from its helper run plus 3 and 3, which makes 8 of 10. The
                // 2 free timers are fewer than the 3 the matches need, so GetNew returns -1 and
                // neither table changes.
                Assert.AreEqual(2, main.Resources.GetResourceStatus.TimerQuantity - main.Resources.GetResourceStatus.TimerUsage, "Es sollte kein Timer mehr verfügbar sein");
                cMain = resMain.Rows.Count;
                cSub = resCombi.Rows.Count;
                Assert.AreEqual(-1, combi.Resources.GetNew(ResourceType.Timer));
                Assert.AreEqual(cMain, resMain.Rows.Count, "DataTable wurde verändert");
                Assert.AreEqual(cSub, resCombi.Rows.Count, "DataTable wurde verändert");
            }

            #endregion

            #region GetNew with binding

            [Test]
            public void Test_GetNew_WithBinding()
            {
                // The same stages as Test_GetNew_WithType, but through the binding overload. The
                // local row keeps the address, address out, bind index and table passed in, while
                // owner rows are bound to the local row's index.
                ProjectDataSet.ResourcesDataTable resCombi = new ProjectDataSet.ResourcesDataTable();
                testCombinationProject combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                ProjectDataSet.ResourcesDataTable resMain = new ProjectDataSet.ResourcesDataTable();
                testMainProject main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                // The helper expects projects with no resources yet: it checks usage 1 and a
                // single row after the first request.
                testNewResourceWithBinding(combi, main);

                combi.Owner = main;
                testNewResourceWithBinding(main, null);

                int count = combi.Get.Resources.All.Count();
                int countMain = main.Get.Resources.All.Count();
                // With an owner but no match, the binding overload adds one local row and no owner
                // row.
                Assert.AreNotEqual(-1, combi.Resources.GetNew(ResourceType.Memory, 6, 7, 7, ActivePort.Table_Name), "Keine Ressource erhalten");
                Assert.AreEqual(count + 1, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt");    // 1 Eintrag auf der unteren Ebene
                Assert.AreEqual(countMain, main.Get.Resources.All.Count(), "Es wurde ein Eintrag angelegt obwohl keine PassiveCombination <TestCombination> gefunden werden konnte");

                count++;

                List<IPassiveCombination> combis = ((ProjectGetPassiveCombinationStubTemplate)((testGet)((testMainProject)main)._GetTestPrj)._PassiveCombination)._PassiveCombinations;
                Data.Passive.PassiveCombinationStubTemplate tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                tempItem.Name = "TestCombination";
                combis.Add(tempItem);
                PassivePortStubTemplate port = new PassivePortStubTemplate();
                tempItem._Ports.Add(port);
                ActivePortStubTemplate apDefault = new ActivePortStubTemplate();
                apDefault.Index = 5;
                port._ActivePorts.Add(apDefault);

                // The local row stores 7, 8, 9 and the table name, while the owner row's Address
                // is the local index and its BindIndex is 5.
                int iIndex = combi.Resources.GetNew(ResourceType.Memory, 7, 8, 9, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(count + 1, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt");   // 1 mehr (bei RAM wird nicht angefragt, daher + 1)
                Assert.AreEqual(countMain + 1, main.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 1 mehr (bei RAM wird angefragt)

                count++;
                countMain++;

                IResourceItem[] subItems = combi.Get.Resources.All;
                IResourceItem[] mainItems = main.Get.Resources.All;
                Assert.AreEqual(ResourceType.Memory, mainItems[mainItems.Count() - 1].Type, "Falscher Inhalt");
                Assert.AreEqual(subItems[subItems.Count() - 1].Index, mainItems[mainItems.Count() - 1].Address, "Falscher Inhalt");
                Assert.AreEqual(apDefault.Index, mainItems[mainItems.Count() - 1].BindIndex, "Falscher Inhalt");
                Assert.AreEqual(apDefault.TableName, mainItems[mainItems.Count() - 1].BindTableName, "Falscher Inhalt");

                Assert.AreEqual(iIndex, subItems[subItems.Count() - 1].Index, "Falscher Inhalt");
                // The binding overload writes the arguments onto the local row only; the owner row
                // stays bound through the port index.
                Assert.AreEqual(7, subItems[subItems.Count() - 1].Address, "Falscher Inhalt");
                Assert.AreEqual(8, subItems[subItems.Count() - 1].AddressOut, "Falscher Inhalt");
                Assert.AreEqual(9, subItems[subItems.Count() - 1].BindIndex, "Falscher Inhalt");
                Assert.AreEqual(ActivePort.Table_Name, subItems[subItems.Count() - 1].BindTableName, "Falscher Inhalt");

                // Binden an mehr wie 1 Gerät mit angelegten passiven Kombination zu diesem Projekt
                for (int j = 0; j < 2; j++)
                {
                    tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                    tempItem.Name = "TestCombination";
                    combis.Add(tempItem);
                    port = new PassivePortStubTemplate();
                    tempItem._Ports.Add(port);
                    apDefault = new ActivePortStubTemplate();
                    // port sind Kombinationen/Geräte in der Schnittstelle -> active ports sind Komponenten davon
                    apDefault.Index = (j == 0) ? 7 : 9;
                    port._ActivePorts.Add(apDefault);
                }

                iIndex = combi.Resources.GetNew(ResourceType.Memory, 10, 11, 12, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                int iIndex2 = combi.Resources.GetNew(ResourceType.Memory, 13, 14, 15, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex2, "Keine Ressource erhalten");

                Assert.AreEqual(count + 2, combi.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 2 mehr (bei RAM wird nicht angefragt, daher + 2)
                Assert.AreEqual(countMain + 6, main.Get.Resources.All.Count(), "Es wurde kein Eintrag angelegt"); // 6 mehr (bei RAM wird angefragt (3 mal) )

                // Local rows are found by their own binding, (12, 10) and (15, 13). Owner rows are
                // found by port index and local index.
                Assert.IsNotNull(combi.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 12, 10));
                Assert.IsNotNull(combi.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 15, 13));

                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 5, iIndex));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 7, iIndex));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 9, iIndex));

                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 5, iIndex2));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 7, iIndex2));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 9, iIndex2));

                // EventProjectResourceChanged
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = combi.Resources;

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                iIndex = combi.Resources.GetNew(ResourceType.Memory, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");

                iIndex = combi.Resources.GetNew(ResourceType.Timer, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(1, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);

                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = main.Resources;

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // The address and binding passed here affect only the local row. The owner still
                // gets one row, and one event, per matching combination.
                iIndex = combi.Resources.GetNew(ResourceType.Memory, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");

                iIndex = combi.Resources.GetNew(ResourceType.Timer, 11, 12, 13, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(3, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
            }

            /// <summary>
            /// Expects a project with no resources, because it checks usage 1 and a single row
            /// after the first request. Both requests must land in the rows unchanged, and a third
            /// request raises the timer event count to 2.
            /// </summary>
            private void testNewResourceWithBinding(testCombinationProject testPrj, testMainProject mustNotChangePrj)
            {
                ResourceStatus testPrjStatusBefore = testPrj.Resources.GetResourceStatus;

                testPrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = testPrj.Resources;
                bool testPrjMustNotChange = false;

                ResourceStatus mustNotChangePrjStatusBefore = new ResourceStatus();
                if (mustNotChangePrj != null)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                    mustNotChangePrjStatusBefore = mustNotChangePrj.Resources.GetResourceStatus;
                    testPrjMustNotChange = true;
                }

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // ==================================================
                // RAM
                // ==================================================
                int iIndex = testPrj.Resources.GetNew(ResourceType.Memory, 2, 3, 4, ActivePort.Table_Name);

                // Rückgabe
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl falsch");
                Assert.AreEqual(0, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl hat sich geändert");

                IResourceItem[] items = testPrj.Get.Resources.All;
                Assert.AreEqual(1, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[0].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Memory, items[0].Type, "Falscher Typ");
                Assert.AreEqual(2, items[0].Address, "Falsche ADDRESS");
                Assert.AreEqual(3, items[0].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(4, items[0].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual(ActivePort.Table_Name, items[0].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                // ==================================================
                // TIMER
                // ==================================================
                iIndex = testPrj.Resources.GetNew(ResourceType.Timer, 5, 6, 7, ActivePort.Table_Name);

                // Rückgabe
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl falsch");
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl hat sich geändert");

                items = testPrj.Get.Resources.All;
                Assert.AreEqual(2, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[1].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Timer, items[1].Type, "Falscher Typ");
                Assert.AreEqual(5, items[1].Address, "Falsche ADDRESS");
                Assert.AreEqual(6, items[1].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(7, items[1].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual(ActivePort.Table_Name, items[1].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                Assert.AreNotEqual(-1, testPrj.Resources.GetNew(ResourceType.Timer, 6, 7, 7, ActivePort.Table_Name), "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(2, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + 1, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.TimerUsage + 2, this._usedTimer, "Falsche Anzahl");

                testPrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                if (testPrjMustNotChange)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                }
            }

            /// <summary>
            /// The same checks for a main project. The test calls it with mustNotChangePrj null, so
            /// only testPrj is compared.
            /// </summary>
            private void testNewResourceWithBinding(testMainProject testPrj, testMainProject mustNotChangePrj)
            {
                ResourceStatus testPrjStatusBefore = testPrj.Resources.GetResourceStatus;

                testPrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                this._expectedSender = testPrj.Resources;
                bool testPrjMustNotChange = false;

                ResourceStatus mustNotChangePrjStatusBefore = new ResourceStatus();
                if (mustNotChangePrj != null)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                    mustNotChangePrjStatusBefore = mustNotChangePrj.Resources.GetResourceStatus;
                    testPrjMustNotChange = true;
                }

                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // ==================================================
                // RAM
                // ==================================================
                int iIndex = testPrj.Resources.GetNew(ResourceType.Memory, 2, 3, 4, ActivePort.Table_Name);

                // Rückgabe
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl falsch");
                Assert.AreEqual(0, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl hat sich geändert");

                IResourceItem[] items = testPrj.Get.Resources.All;
                Assert.AreEqual(1, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[0].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Memory, items[0].Type, "Falscher Typ");
                Assert.AreEqual(2, items[0].Address, "Falsche ADDRESS");
                Assert.AreEqual(3, items[0].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(4, items[0].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual(ActivePort.Table_Name, items[0].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im nicht zu ändernden Projekt hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                // ==================================================
                // TIMER
                // ==================================================
                iIndex = testPrj.Resources.GetNew(ResourceType.Timer, 5, 6, 7, ActivePort.Table_Name);

                // Rückgabe
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.TimerUsage, "Anzahl falsch");
                Assert.AreEqual(1, testPrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl hat sich geändert");

                items = testPrj.Get.Resources.All;
                Assert.AreEqual(2, items.Count(), "Falsche Anzahl Tabelleneinträge");
                Assert.AreEqual(iIndex, items[1].Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Timer, items[1].Type, "Falscher Typ");
                Assert.AreEqual(5, items[1].Address, "Falsche ADDRESS");
                Assert.AreEqual(6, items[1].AddressOut, "Falsche ADDRESS_OUT");
                Assert.AreEqual(7, items[1].BindIndex, "Falscher BIND_INDEX");
                Assert.AreEqual(ActivePort.Table_Name, items[1].BindTableName, "Falscher BIND_TABLE_NAME");

                if (testPrjMustNotChange)
                {
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage, mustNotChangePrj.Resources.GetResourceStatus.MemoryUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Resources.GetResourceStatus.TimerUsage, "Anzahl im Hauptproject hat sich geändert");
                    Assert.AreEqual(mustNotChangePrjStatusBefore.MemoryUsage + mustNotChangePrjStatusBefore.TimerUsage, mustNotChangePrj.Get.Resources.All.Count(), "Falsche Anzahl Tabelleneinträge");
                }

                Assert.AreNotEqual(-1, testPrj.Resources.GetNew(ResourceType.Timer, 6, 7, 7, ActivePort.Table_Name), "Keine Ressource erhalten");
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(2, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.MemoryUsage + 1, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(testPrjStatusBefore.TimerUsage + 2, this._usedTimer, "Falsche Anzahl");

                testPrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                if (testPrjMustNotChange)
                {
                    mustNotChangePrj.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                }
            }

            #endregion

            #region Return with Index

            /// <summary>
            /// Test der Methode Return mit <param name="resourceIndex"/>
            /// </summary>
            [Test]
            public void Test_Return_WithIndex()
            {
                // First without an owner. Returning one of five local timers writes one Update
                // with ToDelete and leaves the other four. On the main project, a second return of
                // an index already returned throws Error(1, 3, 149).
                ProjectDataSet.ResourcesDataTable resCombi = new ProjectDataSet.ResourcesDataTable();
                testCombinationProject combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                ProjectDataSet.ResourcesDataTable resMain = new ProjectDataSet.ResourcesDataTable();
                testMainProject main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);

                // Erst die lokalen Ressourcen
                List<int> id = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    int iIndex = combi.Resources.GetNew(ResourceType.Timer);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(5, combi.Get.Resources.All.Count());

                combi.Test_Updated.Clear();
                // The returned row must be the one with index id[2], and it must reach Update with
                // ToDelete set; the other four indices must remain in the table.
                combi.Resources.Return(id[2]);
                Assert.AreEqual(1, combi.Test_Updated.Count, "Resource nicht im Update gewesen");
                Assert.AreEqual(id[2], combi.Test_Updated[0].Index, "Falscher Index");
                Assert.IsTrue(combi.Test_Updated[0].ToDelete, "Nicht als zu löschen markiert");
                int temp = id[2];
                id.Remove(temp);

                IResourceItem[] items = combi.Get.Resources.All;
                Assert.AreEqual(4, items.Count());
                foreach (IResourceItem res in items)
                {
                    if (!id.Contains(res.Index))
                    {
                        Assert.Fail("Falsche Ressource entfernt");
                    }
                }

                // Dann die lokalen und die internen Ressourcen
                id.Clear();
                for (int j = 0; j < 3; j++)
                {
                    int iIndex = main.Resources.GetNew(ResourceType.Memory);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(3, main.Get.Resources.All.Count());

                // A main project has no owner, so Return only deletes the row and lowers usage.
                main.Resources.Return(id[1]);
                temp = id[1];
                id.Remove(temp);
                items = main.Get.Resources.All;
                Assert.AreEqual(2, items.Count());
                foreach (IResourceItem res in items)
                {
                    if (!id.Contains(res.Index))
                    {
                        Assert.Fail("Falsche Ressource entfernt");
                    }
                }

                // The index just returned no longer has a row, so ByIndex gives null and Return
                // throws before anything changes.
                bool b = false;
                try
                {
                    // liefert Exception, weil die Ressource bereits zurückgegeben wurde
                    main.Resources.Return(temp);
                }
                catch (Exception ex)
                {
                    b = true;
                    FE_ErrorException fee = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(fee, new Error(1, 3, 149));
                }
                Assert.IsTrue(b, "Keine Exception ausgelöst");

                #region main
                // A fresh pair in which the owner is set before any resource is taken, so each
                // GetNew marks its row not internal and Return releases the owner entries.
                resCombi = new ProjectDataSet.ResourcesDataTable();
                combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                resMain = new ProjectDataSet.ResourcesDataTable();
                main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                combi.Owner = main;

                // passive Kombinationen hinzufügen
                ProjectGetPassiveCombinationStubTemplate passComb = ((testGet)((testMainProject)main)._GetTestPrj)._PassiveCombination as ProjectGetPassiveCombinationStubTemplate;
                List<IPassiveCombination> combis = passComb._PassiveCombinations;
                // Two matching combinations, with active port indices 1 and 2.
                for (int j = 1; j < 3; j++)
                {
                    Data.Passive.PassiveCombinationStubTemplate tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                    tempItem.Name = combi.Name;
                    combis.Add(tempItem);
                    PassivePortStubTemplate port = new PassivePortStubTemplate();
                    tempItem._Ports.Add(port);
                    ActivePortStubTemplate apDefault = new ActivePortStubTemplate();
                    apDefault.Index = j;
                    port._ActivePorts.Add(apDefault);
                }

                // Erst die lokalen Ressourcen
                id = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    int iIndex = combi.Resources.GetNew(ResourceType.Memory);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(5, combi.Get.Resources.All.Count());
                // Each of the five local requests creates one owner row per match: 5 × 2 = 10.
                // Returning four local rows removes eight owner rows, which leaves two, both bound
                // to the last index.
                Assert.AreEqual(10, main.Get.Resources.All.Count());
                for (int j = 0; j < 4; j++)
                {
                    combi.Resources.Return(id[j]);
                }
                Assert.AreEqual(1, combi.Get.Resources.All.Count());
                Assert.AreEqual(2, main.Get.Resources.All.Count());
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 1, id[id.Count - 1]));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 2, id[id.Count - 1]));

                this._expectedSender = combi.Resources;
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // EventProjectResourceChanged
                int iIndexUi = combi.Resources.GetNew(ResourceType.Memory);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                // One Return on the combination raises one event on the combination itself.
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(iIndexUi);
                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");
                iIndexUi = combi.Resources.GetNew(ResourceType.Timer);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(iIndexUi);
                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(1, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                this._expectedSender = main.Resources;
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // EventProjectResourceChanged
                iIndexUi = combi.Resources.GetNew(ResourceType.Memory);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                // The same Return seen from the owner raises two memory events, one for each
                // matching combination released there.
                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(iIndexUi);
                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(2, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");
                iIndexUi = combi.Resources.GetNew(ResourceType.Timer);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(iIndexUi);
                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(2, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(2, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");
                #endregion
            }

            #endregion

            #region Return with binding

            /// <summary>
            /// Test der Methode Return mit Binding
            /// </summary>
            [Test]
            public void Test_Return_WithBinding()
            {
                // The same sequence as Test_Return_WithIndex, but through Return(address,
                // bindIndex, table). Local rows are built with address j+1 and bind index j+2 and
                // are found again through those values, and a binding that is gone throws Error(1,
                // 4, 149).
                ProjectDataSet.ResourcesDataTable resCombi = new ProjectDataSet.ResourcesDataTable();
                testCombinationProject combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                ProjectDataSet.ResourcesDataTable resMain = new ProjectDataSet.ResourcesDataTable();
                testMainProject main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);

                // Erst die lokalen Ressourcen
                List<int> id = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    int iIndex = combi.Resources.GetNew(ResourceType.Timer, j+1, -1, j+2, ActivePort.Table_Name);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(5, combi.Get.Resources.All.Count());

                IResourceItem[] itemsComb = combi.Get.Resources.All;
                combi.Test_Updated.Clear();
                // Return uses the row's own address and binding, and the row that gets ToDelete
                // must be the one with index itemsComb[2].Index.
                combi.Resources.Return(itemsComb[2].Address, itemsComb[2].BindIndex, itemsComb[2].BindTableName);
                Assert.AreEqual(1, combi.Test_Updated.Count, "Resource nicht im Update gewesen");
                Assert.AreEqual(itemsComb[2].Index, combi.Test_Updated[0].Index, "Falscher Index");
                Assert.IsTrue(combi.Test_Updated[0].ToDelete, "Nicht als zu löschen markiert");
                int temp = id[2];
                id.Remove(temp);

                IResourceItem[] items = combi.Get.Resources.All;
                Assert.AreEqual(4, items.Count());
                foreach (IResourceItem res in items)
                {
                    if (!id.Contains(res.Index))
                    {
                        Assert.Fail("Falsche Ressource entfernt");
                    }
                }

                // Dann die lokalen und die internen Ressourcen
                id.Clear();
                for (int j = 0; j < 3; j++)
                {
                    // The main project's rows carry the binding too, so they can be returned by
                    // binding as well.
                    int iIndex = main.Resources.GetNew(ResourceType.Memory, j + 1, -1, j + 2, ActivePort.Table_Name);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(3, main.Get.Resources.All.Count());


                IResourceItem[] itemsMain = main.Get.Resources.All;
                main.Resources.Return(itemsMain[1].Address, itemsMain[1].BindIndex, itemsMain[1].BindTableName);
                temp = id[1];
                id.Remove(temp);
                items = main.Get.Resources.All;
                Assert.AreEqual(2, items.Count());
                foreach (IResourceItem res in items)
                {
                    if (!id.Contains(res.Index))
                    {
                        Assert.Fail("Falsche Ressource entfernt");
                    }
                }

                // The same binding a second time finds no row and throws before anything changes.
                bool b = false;
                try
                {
                    // liefert Exception, weil die Ressource bereits zurückgegeben wurde
                    main.Resources.Return(itemsMain[1].Address, itemsMain[1].BindIndex, itemsMain[1].BindTableName);
                }
                catch (Exception ex)
                {
                    b = true;
                    FE_ErrorException fee = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(fee, new Error(1, 4, 149));
                }
                Assert.IsTrue(b, "Keine Exception ausgelöst");

                #region main
                resCombi = new ProjectDataSet.ResourcesDataTable();
                combi = new testCombinationProject(resCombi);
                combi.Name = "TestCombination";
                combi._Resources = new ProjectResources(combi, 0, 0);
                resMain = new ProjectDataSet.ResourcesDataTable();
                main = new testMainProject(resMain);
                main._Resources = new ProjectResources(main, 0, 0);

                main.Resources.SetResources(generateBaseDeviceMaster(20, 10));
                main.CombinationProjects.Add(combi);
                combi.Owner = main;

                // passive Kombinationen hinzufügen
                ProjectGetPassiveCombinationStubTemplate passComb = ((testGet)((testMainProject)main)._GetTestPrj)._PassiveCombination as ProjectGetPassiveCombinationStubTemplate;
                List<IPassiveCombination> combis = passComb._PassiveCombinations;
                // Three matching combinations, with active port indices 1, 2 and 3.
                for (int j = 1; j < 4; j++)
                {
                    Data.Passive.PassiveCombinationStubTemplate tempItem = new Data.Passive.PassiveCombinationStubTemplate();
                    tempItem.Name = combi.Name;
                    combis.Add(tempItem);
                    PassivePortStubTemplate port = new PassivePortStubTemplate();
                    tempItem._Ports.Add(port);
                    ActivePortStubTemplate apDefault = new ActivePortStubTemplate();
                    apDefault.Index = j;
                    port._ActivePorts.Add(apDefault);
                }

                // Erst die lokalen Ressourcen
                id = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    int iIndex = combi.Resources.GetNew(ResourceType.Memory, j+1, -1, j+2, ActivePort.Table_Name);
                    Assert.AreNotEqual(-1, iIndex, "Keine Ressource erhalten");
                    if (id.Contains(iIndex))
                    {
                        Assert.Fail("Doppelter Ressourcen Index");
                    }
                    id.Add(iIndex);
                }
                Assert.AreEqual(5, combi.Get.Resources.All.Count());
                // Five local resources times three matches give fifteen owner rows. Returning four
                // local rows leaves three owner rows, one per port, all bound to the last index.
                Assert.AreEqual(15, main.Get.Resources.All.Count());

                IResourceItem[] itemsSub = combi.Get.Resources.All;
                for (int j = 0; j < 4; j++)
                {
                    // Each Return by binding finds the local row, then releases its owner rows
                    // through the local index.
                    combi.Resources.Return(itemsSub[j].Address, itemsSub[j].BindIndex, itemsSub[j].BindTableName);
                }
                Assert.AreEqual(1, combi.Get.Resources.All.Count());
                Assert.AreEqual(3, main.Get.Resources.All.Count());
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 1, id[id.Count - 1]));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 2, id[id.Count - 1]));
                Assert.IsNotNull(main.Get.Resources.ByBindingAndAddress(ActivePort.Table_Name, 3, id[id.Count - 1]));

                this._expectedSender = combi.Resources;
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // EventProjectResourceChanged
                int iIndexUi = combi.Resources.GetNew(ResourceType.Memory, 3, -1, 4, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                // Address 3 with bind index 4 was freed by the loop above at j = 2, so the new row
                // is the only one with that binding, and Return finds it.
                combi.Resources.Return(3, 4, ActivePort.Table_Name);
                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");
                iIndexUi = combi.Resources.GetNew(ResourceType.Timer, 3, -1, 4, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                combi.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(3, 4, ActivePort.Table_Name);
                combi.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(1, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(1, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(combi.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");

                this._expectedSender = main.Resources;
                this._eventCounterMemoryChanged = 0;
                this._eventCounterTimerChanged = 0;
                this._quantityMemory = 0;
                this._usedMemory = 0;
                this._quantityTimer = 0;
                this._usedTimer = 0;

                // EventProjectResourceChanged
                iIndexUi = combi.Resources.GetNew(ResourceType.Memory, 3, -1, 4, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                // Three owner events per Return, one per matching combination, for memory and then
                // for the timer.
                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(3, 4, ActivePort.Table_Name);
                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(0, this._eventCounterTimerChanged, "Falsche Anzahl");
                iIndexUi = combi.Resources.GetNew(ResourceType.Timer, 3, -1, 4, ActivePort.Table_Name);
                Assert.AreNotEqual(-1, iIndexUi, "Keine Ressource erhalten");
                main.Resources.EventProjectResourceChanged += new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                combi.Resources.Return(3, 4, ActivePort.Table_Name);
                main.Resources.EventProjectResourceChanged -= new EventHandlerProjectResourceChangedDelegate(this.cut_EventProjectResourceChanged);
                Assert.AreEqual(3, this._eventCounterMemoryChanged, "Falsche Anzahl");
                Assert.AreEqual(3, this._eventCounterTimerChanged, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.MemoryUsage, this._usedMemory, "Falsche Anzahl");
                Assert.AreEqual(main.Resources.GetResourceStatus.TimerUsage, this._usedTimer, "Falsche Anzahl");
                #endregion
            }

            #endregion
        }

    #endregion
	}
}
