/*
 * Holds the view model for one fast switch-off element, built from a flat array of named data
 * items that the constructor sorts into typed fields and binding wrappers. Construction runs in a
 * fixed order: the eleven single-value items first, then the twelve inputs whose identifiers
 * depend on the Id item, then change subscriptions, then the database mirror values. A change to
 * any collected item raises Event_HasChanges, writes the element back to the bound project and
 * refreshes the mirror values from the project's stored copy. Deleting first checks the muting
 * port through a callback and only then raises Event_DeleteElement. UpdateReactionTime derives a
 * reaction time from the input filters.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Enums = Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
	public partial class FastSwitchOffElement_VM : iFastSwitchOffElement
	{
		#region Events
		/// <summary>
		/// Raised with this element when the delete command runs, unless the muting-port callback
		/// answers DeleteForbidden while the port still has active ports.
		/// </summary>
		public event EventHandler_iFastSwitchOffElement_DeleteButtonClicked Event_DeleteElement;
		/// <summary>
		/// Raised with this element after any collected item changes, and when UpdateReactionTime
		/// computes a value different from the current reaction time.
		/// </summary>
		public event EventHandler_iFastSwitchOffElement_HasChanges Event_HasChanges;
		#endregion Events

		#region Functions
		/// <summary>
		/// Throws FE_NullPointerException when either argument is null, or when initElements lacks
		/// any required column or any of the twelve inputs. The order of items in the array does
		/// not matter because each item is matched by its Name.
		/// </summary>
		public FastSwitchOffElement_VM(IDataItemElement[] initElements, iProject correspondingProject)
		{
			#region Ctor Konkreter Teile

			if (initElements == null)
			{
				throw new FE_NullPointerException
					(
						new Error(_EC, 1, 2)
					);
			}

			// The project is stored in the same expression as the null check, so every later
			// method can use _GebundenesProject without checking it.
			if ((_GebundenesProject = correspondingProject) == null)
			{
				throw new FE_NullPointerException
					(
						new Error(_EC, 2, 2)
					);
			}

			//##### Tablename #####
			_pTableName = Table_Name;
			#endregion

			#region Ctor Abstrakter Teil (items mit werten des initixx erstellen
			//############ holen der initwerte #############
			_pItemsList = new ObservableCollection<IDataItemElement>();
			// Reused for each element. It holds a fresh copy of name and value, and only the
			// columns that need a wrapper store it. The others keep the original item.
			IVerificationValue tmpTmpItem;
			// Names that match no column are skipped. If a name repeats before all required items
			// are found, the later item replaces the field, while both stay in _pItemsList and
			// both keep their subscriptions.
			foreach (IDataItemElement answerItem_BindItems in initElements)
			{
				tmpTmpItem = new DataItemElementVerificationValue(answerItem_BindItems.Name, answerItem_BindItems.Value);

				if (answerItem_BindItems.Name == BindItem.ColumnName_BindIndex)
				{
					_pItemsList.Add(tmpTmpItem);
					_Item_BindIndex = tmpTmpItem;
					_Item_BindIndex.Event_ValueChanged += handler_BindItem_BindIndexChanged;
				}
				else if (answerItem_BindItems.Name == BindItem.ColumnName_BindTableName)
				{
					_pItemsList.Add(tmpTmpItem);
					_Item_BindTableName = tmpTmpItem;
					_Item_BindTableName.Event_ValueChanged += handler_BindItem_BindTableNameChanged;
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_Deactivation)
				{
					_pItemsList.Add(tmpTmpItem);
					_DeactivationItem = tmpTmpItem; 
					// The enum binding is seeded from the stored value by a direct cast, and its
					// PropertyChanged is subscribed after the initial value is set.
					_SelectedDeactivation = new TwoWayBindingValue<Enums.eFS_Deactivation>()
						{
							Value = (eFS_Deactivation)tmpTmpItem.Value
						};
					_SelectedDeactivation.PropertyChanged += handler_Deactivation_PropertyChanged;
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_Id)
				{
					// Id, Index, TextName and ViewPosition keep the passed-in element itself in
					// the list rather than a new copy.
					_pItemsList.Add(answerItem_BindItems);
					_Item_Id = answerItem_BindItems;
				}
				else if (answerItem_BindItems.Name == iDataItem_statics.ColumnName_Index)
				{
					_pItemsList.Add(answerItem_BindItems);
					_Item_Index = answerItem_BindItems;
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_SafetyOuput1)
				{
					_pItemsList.Add(tmpTmpItem);
					_SafetyOutput1 = new TwoWayBindingItem<bool>(tmpTmpItem);
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_SafetyOuput2)
				{
					_pItemsList.Add(tmpTmpItem);
					_SafetyOutput2 = new TwoWayBindingItem<bool>(tmpTmpItem);
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_SafetyOuput3)
				{
					_pItemsList.Add(tmpTmpItem);
					_SafetyOutput3 = new TwoWayBindingItem<bool>(tmpTmpItem);
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_SafetyOuput4)
				{
					_pItemsList.Add(tmpTmpItem);
					_SafetyOutput4 = new TwoWayBindingItem<bool>(tmpTmpItem);
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_TextName)
				{
					_pItemsList.Add(answerItem_BindItems);
					_TextName = new TwoWayBindingItem<string>(answerItem_BindItems);
				}
				else if (answerItem_BindItems.Name == iFastSwitchOffElement_statics.ColumnName_ViewPosition)
				{
					_pItemsList.Add(answerItem_BindItems);
					_Item_ViewPosition = answerItem_BindItems;
				}

				// Stops scanning once all eleven required items are set, so elements after that
				// point are not examined in this pass.
				if (_Item_BindIndex != null
					&& _Item_BindTableName != null
					&& _DeactivationItem != null
					&& _Item_Id != null
					&& _Item_Index != null
					&& _SafetyOutput1 != null
					&& _SafetyOutput2 != null
					&& _SafetyOutput3 != null
					&& _SafetyOutput4 != null

					&& _TextName != null
					&& _Item_ViewPosition != null)
				{
					break;
				}
			}

			// Reached whether the loop ended by break or by running out of elements. Any field
			// still null means initElements had no item with that column name.
			if (_Item_BindIndex == null
				|| _Item_BindTableName == null
				|| _DeactivationItem == null
				|| _Item_Id == null
				|| _Item_Index == null
				|| _SafetyOutput1 == null
				|| _SafetyOutput2 == null
				|| _SafetyOutput3 == null
				|| _SafetyOutput4 == null

				|| _TextName == null
				|| _Item_ViewPosition == null)
			{
				throw new FE_NullPointerException
					(
						new Error(_EC, 3, 2)
					);
			}
			#endregion

			#region Ctor Konkreter Teil (items mit werten des initixx erstellen
			// Second full pass over the array. It must run after the first pass has validated the
			// Id item, because each input's identifier is built from the Id value plus its own
			// suffix.
			foreach (IDataItemElement answerItem_InitItems in initElements)
			{
				tmpTmpItem = new DataItemElementVerificationValue(
					answerItem_InitItems.Name,
					answerItem_InitItems.Value);

				if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input1a)
				{
					_pItemsList.Add(tmpTmpItem);
					// For example, the first input's identifier is the Id value followed by
					// Id_Extensions.I1a. All twelve inputs report mode changes to the same
					// handler.
					_Input1A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I1a, tmpTmpItem);
					_Input1A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input1b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input1B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I1b, tmpTmpItem);
					_Input1B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input2a)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input2A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I2a, tmpTmpItem);
					_Input2A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input2b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input2B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I2b, tmpTmpItem);
					_Input2B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input3a)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input3A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I3a, tmpTmpItem);
					_Input3A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input3b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input3B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I3b, tmpTmpItem);
					_Input3B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input4a)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input4A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I4a, tmpTmpItem);
					_Input4A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input4b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input4B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I4b, tmpTmpItem);
					_Input4B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input5a)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input5A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I5a, tmpTmpItem);
					_Input5A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input5b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input5B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I5b, tmpTmpItem);
					_Input5B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input6a)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input6A = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I6a, tmpTmpItem);
					_Input6A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}
				else if (answerItem_InitItems.Name == iFastSwitchOffElement_statics.ColumnName_Input6b)
				{
					_pItemsList.Add(tmpTmpItem);
					_Input6B = new FastSwitchOffInput_VM(_Item_Id.Value + Id_Extensions.I6b, tmpTmpItem);
					_Input6B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
				}

				// Breaks once all twelve inputs exist. Required items from the first pass are not
				// matched here, so they are not added again.
				if (_Input1A != null
					&& _Input1B != null
					&& _Input2A != null
					&& _Input2B != null
					&& _Input3A != null
					&& _Input3B != null
					&& _Input4A != null
					&& _Input4B != null
					&& _Input5A != null
					&& _Input5B != null
					&& _Input6A != null
					&& _Input6B != null)
				{
					break;
				}
			}

			// Any null input means its column was absent from initElements.
			if (_Input1A == null
				|| _Input1B == null
				|| _Input2A == null
				|| _Input2B == null
				|| _Input3A == null
				|| _Input3B == null
				|| _Input4A == null
				|| _Input4B == null
				|| _Input5A == null
				|| _Input5B == null
				|| _Input6A == null
				|| _Input6B == null)
			{
				throw new FE_NullPointerException
					(
						new Error(_EC, 4, 2)
					);
			}

			#endregion

			#region Ctor Konkret abnschliessend

			// Starts at 0. UpdateReactionTime always yields at least 0.5, so its first call always
			// counts as a change.
			_ReactionTime = new TwoWayBindingValue<float>();
			_ReactionTime.Value = 0;

			#region Handler registrieren für Validierungen absetzen

			//von einzelkomponenten.
			foreach (IDataItemElement answearItem in _pItemsList)
			{
				// Subscribed only after both passes, so every item in _pItemsList, including the
				// twelve input items, leads to handler_iFastSwitchOffElement_HasChanges.
				answearItem.Event_ValueChanged +=
					handler_iFastSwitchOffElement_HasChanges;
			}
			#endregion

			// Reads the safety outputs and the deactivation value, so it must run after both
			// passes have set them.
			createBindItems();
			#endregion
		}

		/// <summary>
		/// Creates the delete command and seeds the FromDataBase mirrors with the current values.
		/// updateDisplayData later overwrites these mirrors with the project's stored element.
		/// </summary>
		private void createBindItems()
		{
			#region BindCommand
			// The command ignores its parameter and always goes through OnEvent_DeleteElement, so
			// the muting-port checks apply to every delete.
			_DeleteCommand = new RelayCommand(p => OnEvent_DeleteElement());
			#endregion
			#region Datenbankvorgaben (fuer binderoo)
			_SafetyOutput1FromDataBase = new TwoWayBindingValue<bool>()
			{
				Value = _SafetyOutput1.Value
			};
			_SafetyOutput2FromDataBase = new TwoWayBindingValue<bool>()
			{
				Value = _SafetyOutput2.Value
			};
			_SafetyOutput3FromDataBase = new TwoWayBindingValue<bool>()
			{
				Value = _SafetyOutput3.Value
			};
			_SafetyOutput4FromDataBase = new TwoWayBindingValue<bool>()
			{
				Value = _SafetyOutput4.Value
			};

			_DeactivationFromDataBase = new TwoWayBindingValue<eFS_Deactivation>()
			{
				Value = Deactivation
			};
			#endregion
		}

		#region Event Handling Methods
		/// <summary>
		/// Chooses one of three paths. With no muting port, it only raises the delete event. With a
		/// muting port that has active ports, the callback can veto the delete. With a muting port
		/// that has no active ports, the delete always happens and the callback only decides
		/// whether the port is disabled.
		/// </summary>
		private void OnEvent_DeleteElement()
		{
			iPassivePort mutingPort = getMutingPort();

			if (mutingPort != null)
			{
				if (_IsDeactivationPortDeleteAllowed == null)
				{
					throw new NotImplementedException();
				}

				// Active ports case: the callback is asked first, with true. Only an explicit
				// DeleteAllowed answer disables the port. Any other non-forbidden answer deletes
				// the element but leaves the port enabled.
				if (mutingPort.ActivePorts.Count != 0)
				{
					eDeactivationPort deactiovationAnswear =
						_IsDeactivationPortDeleteAllowed(this, true);

					if (deactiovationAnswear != eDeactivationPort.DeleteForbidden)
					{
						if (Event_DeleteElement != null)
						{
							Event_DeleteElement(this);
						}

						if (deactiovationAnswear == eDeactivationPort.DeleteAllowed)
						{
							// The port is changed on the shared object and then written back
							// through the project. Without the Update call the change would stay
							// only in memory.
							mutingPort.Enable = false;
							_GebundenesProject.Update(mutingPort);
						}
					}
				}
				else 
				{
					// No active ports case: the delete event is raised before the callback is
					// asked, with false, so the callback sees the state after the delete handlers
					// have run. Every answer except StillUsed disables the port.
					if (Event_DeleteElement != null)
					{
						Event_DeleteElement(this);
					}

					eDeactivationPort deactiovationAnswear = _IsDeactivationPortDeleteAllowed(this, false);

					if (deactiovationAnswear != eDeactivationPort.StillUsed)
					{
						mutingPort.Enable = false;
						_GebundenesProject.Update(mutingPort);
					}
				}
			}
			else if (Event_DeleteElement != null)
			{
				// No muting port exists, so no callback is consulted.
				Event_DeleteElement(this);
			}
		}

		#endregion Event Handling Methods

		#region Misc Methods
		/// <summary>
		/// Writes this element to the project first, then reads the stored copy back by Index and
		/// copies its safety outputs, deactivation and input flags into the FromDataBase mirrors,
		/// so the mirrors show what the project actually holds.
		/// </summary>
		private void updateDisplayData()
		{
			_GebundenesProject.Update(this);
			iFastSwitchOffElement tmpInitFastSwitchOffDB = _GebundenesProject.Get.DeviceInitDataFastSwitchOffElement.ByIndex(Index);

			// If the project has no element at this Index, the mirrors keep their previous values.
			if (tmpInitFastSwitchOffDB != null)
			{
				_SafetyOutput1FromDataBase.Value = tmpInitFastSwitchOffDB.SafetyOutput1.Value;
				_SafetyOutput2FromDataBase.Value = tmpInitFastSwitchOffDB.SafetyOutput2.Value;
				_SafetyOutput3FromDataBase.Value = tmpInitFastSwitchOffDB.SafetyOutput3.Value;
				_SafetyOutput4FromDataBase.Value = tmpInitFastSwitchOffDB.SafetyOutput4.Value;

				_DeactivationFromDataBase.Value = tmpInitFastSwitchOffDB.Deactivation;

				updateInputData(_Input1A, tmpInitFastSwitchOffDB.Input1A);
				updateInputData(_Input2A, tmpInitFastSwitchOffDB.Input2A);
				updateInputData(_Input3A, tmpInitFastSwitchOffDB.Input3A);
				updateInputData(_Input4A, tmpInitFastSwitchOffDB.Input4A);
				updateInputData(_Input5A, tmpInitFastSwitchOffDB.Input5A);
				updateInputData(_Input6A, tmpInitFastSwitchOffDB.Input6A);

				updateInputData(_Input1B, tmpInitFastSwitchOffDB.Input1B);
				updateInputData(_Input2B, tmpInitFastSwitchOffDB.Input2B);
				updateInputData(_Input3B, tmpInitFastSwitchOffDB.Input3B);
				updateInputData(_Input4B, tmpInitFastSwitchOffDB.Input4B);
				updateInputData(_Input5B, tmpInitFastSwitchOffDB.Input5B);
				updateInputData(_Input6B, tmpInitFastSwitchOffDB.Input6B);
			}
		}

		/// <summary>
		/// Copies only the three FromDataBase flags from source to target, pairing inputs by the
		/// same number and letter.
		/// </summary>
		private void updateInputData(iFastSwitchOffInputElement target, iFastSwitchOffInputElement source)
		{
			target.InputHighFromDataBase.Value = source.InputHighFromDataBase.Value;
			target.InputNotUsedFromDataBase.Value = source.InputNotUsedFromDataBase.Value;
			target.InputLowFromDataBase.Value = source.InputLowFromDataBase.Value;
		}

		/// <summary>
		/// Takes the largest filter value over all inputs in use and adds 0.5. For example, if
		/// Input1A is NormalCondition_Low with OnFilter 3 and Input2B is NormalCondition_High with
		/// OffFilter 7, calc becomes 7 and the result is 7.5. If no input is in either mode, calc
		/// stays 0 and the result is 0.5.
		/// </summary>
		public float UpdateReactionTime(IInputs inputs)
		{
			// Returned unchanged when the computed value equals the current reaction time, so -1
			// means "no change" and not a time.
			float results = -1;
			// Starting at 0 means negative filter values never lower the result below 0.
			int calc = 0;

			#region calculate filter
			// Low-normal inputs contribute their OnFilter. Each check replaces calc only when the
			// filter is strictly larger, so the order of checks does not change the maximum.
			if (Input1A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I1.OnFilter.Value)
			{
				calc = inputs.A.I1.OnFilter.Value;
			}
			if (Input2A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I2.OnFilter.Value)
			{
				calc = inputs.A.I2.OnFilter.Value;
			}
			if (Input3A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I3.OnFilter.Value)
			{
				calc = inputs.A.I3.OnFilter.Value;
			}
			if (Input4A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I4.OnFilter.Value)
			{
				calc = inputs.A.I4.OnFilter.Value;
			}
			if (Input5A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I5.OnFilter.Value)
			{
				calc = inputs.A.I5.OnFilter.Value;
			}
			if (Input6A.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.A.I6.OnFilter.Value)
			{
				calc = inputs.A.I6.OnFilter.Value;
			}

			if (Input1B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I1.OnFilter.Value)
			{
				calc = inputs.B.I1.OnFilter.Value;
			}
			if (Input2B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I2.OnFilter.Value)
			{
				calc = inputs.B.I2.OnFilter.Value;
			}
			if (Input3B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I3.OnFilter.Value)
			{
				calc = inputs.B.I3.OnFilter.Value;
			}
			if (Input4B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I4.OnFilter.Value)
			{
				calc = inputs.B.I4.OnFilter.Value;
			}
			if (Input5B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I5.OnFilter.Value)
			{
				calc = inputs.B.I5.OnFilter.Value;
			}
			if (Input6B.Mode == eFS_InputUsage.NormalCondition_Low && calc < inputs.B.I6.OnFilter.Value)
			{
				calc = inputs.B.I6.OnFilter.Value;
			}

			// High-normal inputs contribute their OffFilter instead. Inputs in any other mode add
			// nothing.
			if (Input1A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I1.OffFilter.Value)
			{
				calc = inputs.A.I1.OffFilter.Value;
			}
			if (Input2A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I2.OffFilter.Value)
			{
				calc = inputs.A.I2.OffFilter.Value;
			}
			if (Input3A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I3.OffFilter.Value)
			{
				calc = inputs.A.I3.OffFilter.Value;
			}
			if (Input4A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I4.OffFilter.Value)
			{
				calc = inputs.A.I4.OffFilter.Value;
			}
			if (Input5A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I5.OffFilter.Value)
			{
				calc = inputs.A.I5.OffFilter.Value;
			}
			if (Input6A.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.A.I6.OffFilter.Value)
			{
				calc = inputs.A.I6.OffFilter.Value;
			}

			if (Input1B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I1.OffFilter.Value)
			{
				calc = inputs.B.I1.OffFilter.Value;
			}
			if (Input2B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I2.OffFilter.Value)
			{
				calc = inputs.B.I2.OffFilter.Value;
			}
			if (Input3B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I3.OffFilter.Value)
			{
				calc = inputs.B.I3.OffFilter.Value;
			}
			if (Input4B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I4.OffFilter.Value)
			{
				calc = inputs.B.I4.OffFilter.Value;
			}
			if (Input5B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I5.OffFilter.Value)
			{
				calc = inputs.B.I5.OffFilter.Value;
			}
			if (Input6B.Mode == eFS_InputUsage.NormalCondition_High && calc < inputs.B.I6.OffFilter.Value)
			{
				calc = inputs.B.I6.OffFilter.Value;
			}
			#endregion

			// Example: calc 7 gives 7.5. If ReactionTime already holds 7.5, nothing is set, no
			// event fires and the method returns -1.
			float tmp = Convert.ToSingle(calc) + 0.5f;
			if (!tmp.Equals(ReactionTime.Value))
			{
				ReactionTime.Value = tmp;
				results = tmp;

				// Event_HasChanges fires only when the value actually changed, so repeated calls
				// with the same inputs stay silent.
				if (Event_HasChanges != null)
				{
					Event_HasChanges(this);
				}
			}
			return results;
		}

		#endregion Misc Methods
		#endregion Functions

		#region Properties
		#region Id

		#region Item

		

		/// <summary>
		/// Casts the stored object, so a non-string value throws InvalidCastException.
		/// </summary>
		public string Id { get { return (string)_Item_Id.Value; } }
		#endregion Item
		#endregion Id
		#region Einfache ItemWeiterleitungen
		//TextName
		public ITwoWayBindingItem<string> TextName
		{
			get { return _TextName; }
		}

		//ViewPositon
		public int ViewPosition
		{
			// The stored value must unbox to int, or the getter throws InvalidCastException. The
			// setter stores the int boxed, which satisfies that.
			get { return (int)_Item_ViewPosition.Value; }
			set { _Item_ViewPosition.Value = value; }
		}

		//SafetyOutPut1
		public ITwoWayBindingItem<bool> SafetyOutput1
		{
			get { return _SafetyOutput1; }
		}

		//SafetyOutPut2
		public ITwoWayBindingItem<bool> SafetyOutput2
		{
			get { return _SafetyOutput2; }
		}

		//SafetyOutPut3
		public ITwoWayBindingItem<bool> SafetyOutput3
		{
			get { return _SafetyOutput3; }
		}

		//SafetyOutPut4
		public ITwoWayBindingItem<bool> SafetyOutput4
		{
			get { return _SafetyOutput4; }
		}
		#endregion Einfache ItemWeiterleitungen

		#region Konkrete Teile
		#region Inputs
		//Input1A
		public iFastSwitchOffInputElement Input1A
		{
			get { return _Input1A; }
		}
		//Input1B
		public iFastSwitchOffInputElement Input1B
		{
			get { return _Input1B; }
		}

		//Input2A
		public iFastSwitchOffInputElement Input2A
		{
			get { return _Input2A; }
		}
		//Input2B
		public iFastSwitchOffInputElement Input2B
		{
			get { return _Input2B; }
		}

		//Input3A
		public iFastSwitchOffInputElement Input3A
		{
			get { return _Input3A; }
		}
		//Input3B
		public iFastSwitchOffInputElement Input3B
		{
			get { return _Input3B; }
		}

		//Input4A
		public iFastSwitchOffInputElement Input4A
		{
			get { return _Input4A; }
		}
		//Input4B
		public iFastSwitchOffInputElement Input4B
		{
			get { return _Input4B; }
		}

		//Input5A
		public iFastSwitchOffInputElement Input5A
		{
			get { return _Input5A; }
		}
		//Input5B
		public iFastSwitchOffInputElement Input5B
		{
			get { return _Input5B; }
		}

		//Input6A
		public iFastSwitchOffInputElement Input6A
		{
			get { return _Input6A; }
		}
		//Input6B
		public iFastSwitchOffInputElement Input6B
		{
			get { return _Input6B; }
		}
		#endregion Inputs

		#endregion Konkrete Teile

		#region Events
		#region Event_HasChanges
		/// <summary>
		/// Muss am Element kommen, da dieses eine andere Anbindung ist, als die anderen individuellen Elemente-Handler (Tabellenausgang der Elemente)
		/// </summary>
		private void handler_iFastSwitchOffElement_HasChanges(object sender)
		{
			// Raises the event first, then persists through updateDisplayData. As a result, every
			// single item edit writes the whole element to the project and reloads the mirrors.
			if (Event_HasChanges != null)
			{
				Event_HasChanges(this);
			}

			updateDisplayData();
		}

		/// <summary>
		/// Compares handlers by Method only, not by target instance. A handler for the same method
		/// on a different object therefore counts as registered. It returns false when there are no
		/// subscribers or when the argument is null.
		/// </summary>
		public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
		{
			return Event_HasChanges != null &&
				prospectiveHandler != null &&
				(from existingHandler in Event_HasChanges.GetInvocationList().AsParallel()
				 where (existingHandler.Method.Equals(prospectiveHandler.Method))
				 select existingHandler).Any();
		}
		#endregion Event_HasChanges
		#endregion Events
		#endregion Properties
	}
}
