/*
 * Edits an action that writes one value to a variable on an OPC client channel. Load decodes the
 * stored action parameters into a variable name, a value type and one typed value shown in
 * Parameter1, and Save encodes those fields back into the action. Picking a variable goes through
 * a dialog. The channel configuration is refreshed, the server connection is tested, and a
 * selector offers only writable items of a known type. The chosen item's id and mapped type are
 * then copied into VariableId and ValueType. Changing the target clears the variable and opens the
 * selector again.
 */
namespace Garvanex.Shell.Views.DetailViews.Action
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Threading;
	using CentralServer;
	using Garvanex.Controls.UserControls;
	using Garvanex.Data;
	using Garvanex.Infrastructure.Annotations;
	using Garvanex.Infrastructure.Bindings;
	using Garvanex.Infrastructure.Bindings.Commands;
	using Garvanex.Infrastructure.Utililities;
	using Garvanex.Infrastructure.Validation;
	using Garvanex.Shell.Properties;
	using Garvanex.Shell.Views.Common;
	using Garvanex.Shell.Views.DetailViews.Shared.Opc;

	public class OpcClientActionDetailViewModel : ActionDetailViewModel
	{
		private readonly BindingList<OpcClientActionData.ActionOperators> _operators = new BindingList<OpcClientActionData.ActionOperators>();
		/// <summary>
		/// None is left out so the user can only pick a concrete type.
		/// </summary>
		private readonly BindingList<ConditionData.ConditionValueTypes> _valueTypes = new BindingList<ConditionData.ConditionValueTypes>((from ConditionData.ConditionValueTypes x in Enum.GetValues(typeof(ConditionData.ConditionValueTypes)) where x != ConditionData.ConditionValueTypes.None select x).ToList());

		/// <summary>
		/// Set for the whole run of ExecuteSelectVariableIdCommand, including its awaited
		/// connection test. While it is set, CanExecuteSelectVariableIdCommand returns false, so
		/// the async command cannot be started a second time.
		/// </summary>
		private bool _busy;

		/// <summary>
		/// Holds the parameters decoded by the last Load. For a new action of another type it is an
		/// empty instance, which Save does not read back.
		/// </summary>
		private OpcClientActionData _data;

		/// <summary>
		/// Change tracking covers the type as well as the value, so switching the type alone counts
		/// as an edit.
		/// </summary>
		[TrackChanges]
		private ConditionData.ConditionValueTypes _valueType;

		public OpcClientActionDetailViewModel()
			: base(ActionTypes.OpcClient, UseOption.Optional)
		{
			Validation = ValidationType.ValidateOnUpdate;

			AssignSubmodel(this, x => x.VariableId, new ObjectImageTextProperty(null) { Validation = ValidationType.ValidateOnUpdate });

			AssignSubmodel(this, x => x.Parameter1, new UiProperty(null) {Validation = ValidationType.ValidateOnUpdate});

			SetCommand(this, x => x.SelectVariableIdCommand, new HardCommand(ExecuteSelectVariableIdCommand, CanExecuteSelectVariableIdCommand));

			// The rule passes only when VariableId has a value and its text holds more than
			// whitespace; a text of "  " fails.
			VariableId.AddValidationRule(() => VariableId.Text, () => this, x => VariableId.HasValue && !string.IsNullOrWhiteSpace(VariableId.Text), x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

			// Both locals are captured by the two lambdas below. The check writes them through
			// ValidateParameter, and the message lambda formats whatever format the most recent
			// check left, so the check has to run before the message is built.
			string format = null;
			IComparable value = null;
			Parameter1.AddValidationRule(() => Parameter1.Value, () => this, x => ValidateParameter(Parameter1, out format, out value), x => string.Format(format));
		}

		public BindingList<OpcClientActionData.ActionOperators> Operators
		{
			get { return _operators; }
		}

		public UiProperty Parameter1 { get; private set; }

		[NotifyPropertyChanged(false)]
		public ICommand SelectVariableIdCommand { get; private set; }

		/// <summary>
		/// Value type for parameter1
		/// </summary>
		[NotifyPropertyChanged(false)]
		public ConditionData.ConditionValueTypes ValueType
		{
			get { return _valueType; }
			set
			{
				// SetField returns false for an unchanged value, so UpdateState runs only on a
				// real change.
				if (!SetField(ref _valueType, value))
				{
					return;
				}

				UpdateState();
			}
		}

		public BindingList<ConditionData.ConditionValueTypes> ValueTypes
		{
			get { return _valueTypes; }
		}

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public ImageTextProperty VariableId { get; private set; }

		/// <summary>
		/// Checks if we can execute the select variable id command.
		/// </summary>
		/// <returns></returns>
		public bool CanExecuteSelectVariableIdCommand()
		{
			if (_busy)
			{
				return false;
			}

			if (Target == null)
			{
				return false;
			}

			// The cached configuration is read here without a refresh, so a channel disabled since
			// the last refresh still enables the command; Execute refreshes and checks again.
			OpcClientConfig channel = Globals.CurrentSession.DataReader.GetCachedItem<OpcClientConfig>(Target.Id);
			if (channel.Enabled == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Executes the select variable id command.
		/// </summary>
		public async void ExecuteSelectVariableIdCommand()
		{
			try
			{
				_busy = true;

				// refresh the configuration
				Globals.CurrentSession.DataReader.Refresh<OpcClientConfig>();
				OpcClientConfig config = Globals.CurrentSession.DataReader.GetCachedItem<OpcClientConfig>(Target.Id);
				if (config.Enabled == false)
				{
					DialogUtils.ShowError(Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_DisabledText,
						Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_DisabledCaption,
						Resources.ErrorCaption);
					return;
				}

				// The connection test, the selector and the dialog all run inside the UseRef scope
				// on this connection.
				GarvanexConnection connection = Globals.OpenConnection(config.ServerId);
				using (connection.UseRef())
				{
					// wait until opc server connected
					int connectionResponse = await connection.DataManager.DoAsync(x => x.TestOpcClient(Target.Id), CancellationToken.None);
					// Only a negative result from TestOpcClient counts as a failed connection;
					// zero or more goes on to the selector.
					if (connectionResponse < 0)
					{
						DialogUtils.ShowError(Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_ConnectionFailedText,
							Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_ConnectionFailedCaption,
							Resources.ErrorCaption);
						return;
					}

					// GetIsValidFunc is passed as the item filter, and GetChildNodes(null) is
					// called before the dialog is shown.
					OpcClientVariableSelectorViewModel viewModel = new OpcClientVariableSelectorViewModel(connection, Target.Id, GetIsValidFunc);
					viewModel.GetChildNodes(null);

					var view = new Garvanex.Views.ViewWrapper();
					view.View = new Garvanex.Shell.Views.DetailViews.Shared.Opc.OpcClientEventVariableSelectorView() { ViewModel = viewModel };
					view.ViewHeaderControlMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.OkCancelHelp;

					// ShowDialogView returns a nullable bool, and only true copies the selection;
					// false or null leaves VariableId and ValueType as they were.
					if (DialogUtils.ShowDialogView(view) == true)
					{
						VariableId.Value = viewModel.OpcItemTable.Current.OpcItemNode.ItemId;

						// set value type accordingly
						ValueType = OpcItemProperties.OpcTypeToVmsType(viewModel.OpcItemTable.Current.OpcItemProperties.DataType);
					}
				}
			}
			finally
			{
				// Runs on every exit, including the early returns for a disabled channel or a
				// failed connection and any exception, so the command is enabled again.
				_busy = false;
				UpdateState();
			}
		}

		/// <summary>
		/// Updates the detail view model using the resource
		/// </summary>
		/// <param name="resource">Action</param>
		/// <param name="response">Response</param>
		public override void Load(ICSObject resource, ObjectResult response)
		{
			// An existing action of another type is left unloaded, but a new action of any type is
			// loaded with empty data.
			var action = ((CentralServer.Action)resource);
			if (!resource.IsNew())
			{
				if (action.ActionType != _actionType)
				{
					return;
				}
			}

			base.Load(resource, response);

			// A new resource of another type starts with empty data, and None is then shown as
			// an empty string.
			_data = action.ActionType == _actionType
				? ParameterHelper.DecodeAsOpcClientActionData(action)
				: new OpcClientActionData();

			// Set through the property so that UpdateState runs when the type differs from the
			// previous one.
			ValueType = _data.ValueType;

			Parameter1.IsVisible = true;
			Parameter1.Caption = Resources.OpcClientActionDetailViewModel_Operator_Value;
			Parameter1.Description = Resources.OpcClientActionDetailViewModel_Operator_ValueDescription;
			VariableId.Value = _data.VariableName;

			// Integer and Boolean share IntValue. A stored type outside the five listed throws.
			switch (_valueType)
			{
				case ConditionData.ConditionValueTypes.None:
					{
						Parameter1.Value = string.Empty;
						break;
					}
				case ConditionData.ConditionValueTypes.Double:
					{
						Parameter1.Value = _data.DoubleValue;
						break;
					}
				case ConditionData.ConditionValueTypes.Enumeration:
					{
						Parameter1.Value = _data.StringValue;
						break;
					}
				case ConditionData.ConditionValueTypes.Integer:
				case ConditionData.ConditionValueTypes.Boolean:
					{
						Parameter1.Value = _data.IntValue;
						break;
					}
				default:
					throw new ArgumentOutOfRangeException();
			}

			// Runs after every field is filled, so the loaded values do not count as user edits.
			ResetChanges();
			UpdateState();
		}

		public override void Save(ICSObject resource, UpdateRequest request)
		{
			base.Save(resource, request);

			var action = (CentralServer.Action)resource;
			var data = new OpcClientActionData
			           {
				           VariableName = (string)VariableId.Value,
				           ValueType = ValueType
			           };
			// None writes no value field, so only the name and the type are encoded.
			switch (ValueType)
			{
				case ConditionData.ConditionValueTypes.Double:
					{
						data.DoubleValue = Convert.ToDouble(Parameter1.Value);
						break;
					}
				case ConditionData.ConditionValueTypes.Enumeration:
					{
						data.StringValue = Convert.ToString(Parameter1.Value);
						break;
					}
				case ConditionData.ConditionValueTypes.Integer:
				case ConditionData.ConditionValueTypes.Boolean:
					{
						// A Boolean is saved as its integer, which validation limits to 0, 1 or
						// -1.
						data.IntValue = Convert.ToInt32(Parameter1.Value);
						break;
					}
			}

			ParameterHelper.Encode(data, action);
		}

		protected override string GenerateTitle()
		{
			// The name is empty when there is no target or the target id is 0, which leaves only
			// the type in the title.
			string name = (Target != null && Target.Id != 0) ? Target.Title : string.Empty;

			string type = Garvanex.Data.Localization.Utils.GetDisplayName(_actionType);

			return string.Format(Resources.OpcClientEventDetailViewModel_GenerateTitle_Format, name, type);
		}

		/// <summary>
		/// Clears the variable, refreshes the channel configuration and then runs the select
		/// command. Choosing a new target therefore goes straight into the selector dialog for that
		/// target.
		/// </summary>
		protected override void OnTargetChanged()
		{
			// reset variable id and get opc server channel config
			VariableId.Value = null;
			Globals.CurrentSession.DataReader.Refresh<OpcClientConfig>();

			// execute select variable id command
			SelectVariableIdCommand.Execute(null);
		}

		/// <summary>
		/// Gets if item is valid
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private bool GetIsValidFunc(OpcTableItem item)
		{
			// Filters the selector so that only items of a known, non-None type that carry the
			// Write access flag are offered. For example, a read-only item or one without access
			// rights is rejected.
			if (item.DataType.HasValue == false)
			{
				return false;
			}

			// The HasValue test is redundant after the check above; None types are rejected.
			if (item.DataType == ConditionData.ConditionValueTypes.None && item.DataType.HasValue)
			{
				return false;
			}

			if (item.AccessRights.HasValue == false || item.AccessRights.Value.HasFlag(OpcItemAccessRightsFlags.Write) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// None gives no operators, and every other type, including unknown ones through default,
		/// gives only Set.
		/// </summary>
		private IEnumerable<OpcClientActionData.ActionOperators> GetOperators(ConditionData.ConditionValueTypes valueType)
		{
			switch (valueType)
			{
				case ConditionData.ConditionValueTypes.None:
					return new OpcClientActionData.ActionOperators[0];

				case ConditionData.ConditionValueTypes.Double:
				case ConditionData.ConditionValueTypes.Integer:
				case ConditionData.ConditionValueTypes.Boolean:
				case ConditionData.ConditionValueTypes.Enumeration:
				default:
					return new[]
					       {
						       OpcClientActionData.ActionOperators.Set
					       };
			}
		}

		/// <summary>
		/// Validates the parameter based on valueType.
		/// </summary>
		/// <param name="parameter">Parameter</param>
		/// <param name="format">Format String for error message</param>
		/// <param name="value">Value Object</param>
		/// <returns></returns>
		private bool ValidateParameter(UiProperty parameter, out string format, out IComparable value)
		{
			// A hidden parameter is always valid and leaves no message.
			if (!parameter.IsVisible)
			{
				format = null;
				value = null;
				return true;
			}

			// Any conversion exception inside this block is swallowed, and the method falls
			// through to the parse-failure message at its end. The default case's throw ends the
			// same way.
			try
			{
				if (parameter.Value == null)
				{
					format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
					value = null;
					return false;
				}

				// Double, Integer and Boolean reject an empty text with the must-contain-value
				// message, while Enumeration accepts any text, empty included.
				switch (ValueType)
				{
					case ConditionData.ConditionValueTypes.Double:
						{
							if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
							{
								format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
								value = null;
								return false;
							}

							value = Convert.ToDouble(parameter.Value);

							format = null;
							return true;
						}

					case ConditionData.ConditionValueTypes.Enumeration:
						{
							value = Convert.ToString(parameter.Value);

							format = null;
							return true;
						}

					case ConditionData.ConditionValueTypes.Integer:
						{
							if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
							{
								format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
								value = null;
								return false;
							}

							value = Convert.ToInt32(parameter.Value);

							format = null;
							return true;
						}

					case ConditionData.ConditionValueTypes.Boolean:
						{
							if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
							{
								format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
								value = null;
								return false;
							}

							value = Convert.ToInt32(parameter.Value);
							// A Boolean is accepted only as 0, 1 or -1. For example, "2" converts
							// to 2 and fails as out of range, while "true" makes Convert.ToInt32
							// throw and ends in the parse message.
							if (value.CompareTo(0) != 0 && value.CompareTo(1) != 0 && value.CompareTo(-1) != 0)
							{
								format = Resources.GenericValidation_FieldOutOfRange_ErrorFormat;
								return false;
							}

							format = null;
							return true;
						}

					case ConditionData.ConditionValueTypes.None:
						{
							format = null;
							value = null;
							return true;
						}

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
			}

			// Reached only when a conversion threw inside the try block.
			format = Resources.OpcClientEventDetailViewModel_Value_cannot_be_parsed_to_selected_type_Format;
			value = null;
			return false;
		}
	}
}
