/*
 * Edits the matching condition of an OPC client event, which is made of a variable, a value type,
 * an operator and up to two parameter values. Load decodes the event's ConditionData and fills the
 * value type, the operator, the variable and then the parameters, in that order. Save builds a new
 * ConditionData from those fields and encodes it back into the event. Setting the value type
 * chooses which operators are offered, and setting the operator chooses which parameter fields are
 * shown and how they are captioned. The variable-selection command browses the OPC server over a
 * live connection, and a picked item sets both the variable and the value type.
 */
namespace Garvanex.Shell.Views.DetailViews.Event
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using CentralServer;
    using Garvanex.Data;
    using Garvanex.Data.Localization;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Infrastructure.Validation;
    using Garvanex.Shell.Properties;
    using Garvanex.Shell.Views.Common;
    using Garvanex.Shell.Views.DetailViews.Shared.Opc;
    using Garvanex.Views;

    /// <summary>
    /// Represents the detail view-model for an OPC client event.
    /// </summary>
    public class OpcClientEventDetailViewModel : EventDetailViewModel
    {
        /// <summary>
        /// Starts empty and is refilled by the ValueType setter, so it always holds the operators
        /// of the current value type only.
        /// </summary>
        private readonly BindingList<ConditionData.ConditionOperators> _operators =
            new BindingList<ConditionData.ConditionOperators>();

        /// <summary>
        /// Every value type except None is offered, and the list is built once per instance from
        /// the enum's values.
        /// </summary>
        private readonly BindingList<ConditionData.ConditionValueTypes> _valueTypes = new BindingList<ConditionData.ConditionValueTypes>(
            Enum.GetValues(typeof(ConditionData.ConditionValueTypes)).Cast<ConditionData.ConditionValueTypes>()
                .Where(x => x != ConditionData.ConditionValueTypes.None).ToList());

        /// <summary>
        /// Set for the whole run of ExecuteSelectVariableIdCommand, including its awaits, so
        /// CanExecuteSelectVariableIdCommand reports false and the command cannot start twice.
        /// </summary>
        private bool _busy;

        /// <summary>
        /// Holds the condition decoded by the last Load; Save builds a fresh ConditionData and does
        /// not read this field.
        /// </summary>
        private ConditionData _data;

        [TrackChanges]
        private ConditionData.ConditionOperators _operator;

        [TrackChanges]
        private ConditionData.ConditionValueTypes _valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcClientEventDetailViewModel"/> class.
        /// </summary>
        public OpcClientEventDetailViewModel()
            : base(EventTypes.OpcClientEvent, UseOption.Optional)
        {
            // Rules on this model and on its three sub-properties run on update rather than on
            // demand.
            this.Validation = ValidationType.ValidateOnUpdate;
            AssignSubmodel(this, x => x.VariableId, new ObjectImageTextProperty { Validation = ValidationType.ValidateOnUpdate });
            AssignSubmodel(this, x => x.Parameter1, new UiProperty(null) { Validation = ValidationType.ValidateOnUpdate });
            AssignSubmodel(this, x => x.Parameter2, new UiProperty(null) { Validation = ValidationType.ValidateOnUpdate });

            SetCommand(this, x => x.SelectVariableIdCommand, new HardCommand(this.ExecuteSelectVariableIdCommand, this.CanExecuteSelectVariableIdCommand));
            // A variable counts as chosen only if VariableId has a value and its displayed text is
            // not blank, so an id whose text is only spaces fails.
            this.VariableId.AddValidationRule(() => this.VariableId.Text, () => this, x => this.VariableId.HasValue && !string.IsNullOrWhiteSpace(this.VariableId.Text), x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

            // format1/value1 and format2/value2 are captured by the lambdas below, so each parse
            // rule stores its error text and parsed value for the message lambda and for the range
            // rule to read later.
            string format1 = null;
            IComparable value1 = null;
            // string.Format with only a format returns that text, so the message is whatever
            // ValidateParameter last stored in format1.
            this.Parameter1.AddValidationRule(() => this.Parameter1.Value, () => this, x => this.ValidateParameter(this.Parameter1, out format1, out value1), x => string.Format(format1));

            string format2 = null;
            IComparable value2 = null;
            this.Parameter2.AddValidationRule(() => this.Parameter2.Value, () => this, x => this.ValidateParameter(this.Parameter2, out format2, out value2), x => string.Format(format2));

            // This compares the values stored by the most recent runs of the two parse rules, and
            // the rule passes if either value is null. With range start 10 and end 5,
            // 5.CompareTo(10) is negative and the rule fails. Equal values fail too, because the
            // comparison is strict.
            this.Parameter2.AddValidationRule(
                () => this.Parameter2.Value,
                () => this,
                x => value1 == null || value2 == null || value2.CompareTo(value1) > 0,
                x => string.Format(Resources.OpcClientEventDetailViewModel_Value_MustBeGreaterThanOther_Format, this.Parameter1.FieldNames[Resources.OpcClientEventDetailViewModel_Operator_Value]));

            // The operator must be one of those offered for the current value type; when that list
            // is empty, as for a value type with no operators, this rule can never pass.
            this.AddValidationRule(
                () => this.Operator,
                () => this,
                x => this.Operators.Contains(this.Operator),
                x => string.Format(Resources.GenericValidation_FieldValueNotInList_ErrorFormat));
        }

        /// <summary>
        /// Gets or sets the operator selected to compare the matching condition.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public ConditionData.ConditionOperators Operator
        {
            get
            {
                return this._operator;
            }

            set
            {
                // A false result ends the setter here, so the field visibility and captions below
                // are recomputed only when the operator actually changes.
                if (!this.SetProperty2(ref this._operator, value))
                {
                    return;
                }

                // Each operator decides how many parameters apply: None shows neither field,
                // comparisons, regex and bit masks show only Parameter1, and the two range
                // operators show both fields as start and end.
                switch (this._operator)
                {
                    case ConditionData.ConditionOperators.None:
                        this.Parameter1.IsVisible = false;
                        this.Parameter2.IsVisible = false;
                        break;

                    case ConditionData.ConditionOperators.LessThan:
                    case ConditionData.ConditionOperators.GreaterThan:
                    case ConditionData.ConditionOperators.LessThanOrEqual:
                    case ConditionData.ConditionOperators.GreaterThanOrEqual:
                    case ConditionData.ConditionOperators.Equal:
                    case ConditionData.ConditionOperators.NotEqual:
                        this.Parameter1.IsVisible = true;
                        this.Parameter1.Caption = Resources.OpcClientEventDetailViewModel_Operator_Value;
                        this.Parameter1.Description = Resources.OpcClientEventDetailViewModel_Operator_Value;
                        this.Parameter2.IsVisible = false;
                        break;

                    case ConditionData.ConditionOperators.RegularExpression:
                        this.Parameter1.IsVisible = true;
                        this.Parameter1.Caption = Resources.OpcClientEventDetailViewModel_Operator_Regular_expression;
                        this.Parameter1.Description = Resources.OpcClientEventDetailViewModel_Operator_Regular_expression;
                        this.Parameter2.IsVisible = false;
                        break;

                    case ConditionData.ConditionOperators.InclusiveRange:
                    case ConditionData.ConditionOperators.ExclusiveRange:
                        this.Parameter1.IsVisible = true;
                        this.Parameter1.Caption = Resources.OpcClientEventDetailViewModel_Operator_Range_start;
                        this.Parameter1.Description = Resources.OpcClientEventDetailViewModel_Operator_Range_start_value;
                        this.Parameter2.IsVisible = true;
                        this.Parameter2.Caption = Resources.OpcClientEventDetailViewModel_Operator_Range_end;
                        this.Parameter2.Description = Resources.OpcClientEventDetailViewModel_Operator_Range_end_value;
                        break;

                    case ConditionData.ConditionOperators.BitwiseAnd:
                    case ConditionData.ConditionOperators.BitwiseOr:
                        this.Parameter1.IsVisible = true;
                        this.Parameter1.Caption = Resources.OpcClientEventDetailViewModel_Operator_Bit_mask;
                        this.Parameter1.Description = Resources.OpcClientEventDetailViewModel_Operator_Bit_mask;
                        this.Parameter2.IsVisible = false;
                        break;

                    default:
                        // Any operator value not handled above throws instead of leaving the
                        // fields in their previous state.
                        throw new ArgumentOutOfRangeException();
                }

                this.UpdateState();
            }
        }

        /// <summary>
        /// Gets the available operators for comparing the matching condition.
        /// </summary>
        public BindingList<ConditionData.ConditionOperators> Operators
        {
            get
            {
                return this._operators;
            }
        }
        
        /// <summary>
        /// Gets the UI property for the first matching condition parameter.
        /// </summary>
        public UiProperty Parameter1 { get; private set; }

        /// <summary>
        /// Gets the UI property for the second matching condition parameter.
        /// </summary>
        public UiProperty Parameter2 { get; private set; }

        /// <summary>
        /// Gets the command to select the OPC variable ID.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public ICommand SelectVariableIdCommand { get; private set; }

        /// <summary>
        /// Gets or sets the type of data the matching condition works with.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public ConditionData.ConditionValueTypes ValueType
        {
            get
            {
                return this._valueType;
            }

            set
            {
                // Nothing below runs when the value type is unchanged, so the operator list is not
                // rebuilt.
                if (!this.SetProperty2(ref this._valueType, value))
                {
                    return;
                }

                // The operators are turned into a list first because they are used twice: to
                // refill the bound list and to check whether the current operator is still
                // allowed.
                var operators = this.GetOperators(value).ToList();
                // The bound list is cleared and refilled inside the scope that
                // SuspendListChangedEvents returns.
                using (this.Operators.SuspendListChangedEvents(true))
                {
                    this.Operators.Clear();
                    foreach (var item in operators)
                        this.Operators.Add(item);
                }

                // An operator the new type does not offer is replaced with the first one in the
                // new list. For example, moving from Double to String with GreaterThan selected
                // gives Equal. When the list is empty, FirstOrDefault yields the enum's default
                // value.
                if (!operators.Contains(this.Operator))
                {
                    this.Operator = operators.FirstOrDefault();
                }
                
                this.UpdateState();
            }
        }

        /// <summary>
        /// Gets the available data value types for a matching condition.
        /// </summary>
        public BindingList<ConditionData.ConditionValueTypes> ValueTypes
        {
            get
            {
                return this._valueTypes;
            }
        }

        /// <summary>
        /// Gets the UI property for the OPC variable ID.
        /// </summary>
        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty VariableId { get; private set; }
        
        /// <summary>
        /// Gets a value indicating if <see cref="SelectVariableIdCommand"/> can currently be executed.
        /// </summary>
        /// <returns>true if <see cref="SelectVariableIdCommand"/> can currently be executed; otherwise, false.</returns>
        public bool CanExecuteSelectVariableIdCommand()
        {
            // Uses the cached OPC client config without refreshing it, so the check is cheap; the
            // execute path refreshes the config and checks it again.
            if (this._busy || this.Source == null)
            {
                return false;
            }

            var opcClientConfig = Globals.CurrentSession.DataReader.GetCachedItem<OpcClientConfig>(this.Source.Id);
            if (!opcClientConfig.Enabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Executes the logic for when <see cref="SelectVariableIdCommand"/> is invoked.
        /// </summary>
        public async void ExecuteSelectVariableIdCommand()
        {
            // The flag is set before any await, and the finally block clears it and calls
            // UpdateState, so the command can be enabled again even after an early return or an
            // exception.
            this._busy = true;
            try
            {
                // The config is refreshed first, so a client disabled since the last cache fill is
                // caught here and reported in a dialog.
                Globals.CurrentSession.DataReader.Refresh<OpcClientConfig>();
                var opcClientConfig = Globals.CurrentSession.DataReader.GetCachedItem<OpcClientConfig>(this.Source.Id);
                if (!opcClientConfig.Enabled)
                {
                    DialogUtils.ShowError(
                        Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_DisabledText,
                        Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_DisabledCaption,
                        Resources.ErrorCaption);
                    return;
                }

                // The connection is opened to the server the OPC client config names and is held
                // by the UseRef scope until the selector dialog has closed and its result has been
                // read.
                var connection = Globals.OpenConnection(opcClientConfig.ServerId);
                using (connection.UseRef())
                {
                    // The connection to the OPC client is tested on the server, and a negative
                    // result is reported as a failed connection before any browsing is tried.
                    var result = await connection.DataManager.DoAsync(x => x.TestOpcClient(this.Source.Id), CancellationToken.None);
                    if (result < 0)
                    {
                        DialogUtils.ShowError(
                            Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_ConnectionFailedText,
                            Resources.OpcClientEventDetailViewModel_ExecuteSelectVariableIdCommand_ConnectionFailedCaption,
                            Resources.ErrorCaption);
                        return;
                    }

                    // GetIsValidFunc is passed to the selector as its item test, and the selector
                    // is filled with GetChildNodes(null) before the dialog opens.
                    var viewModel = new OpcClientVariableSelectorViewModel(connection, this.Source.Id, this.GetIsValidFunc);
                    viewModel.GetChildNodes(null);

                    var wrapper = new ViewWrapper
                    {
                        View = new OpcClientEventVariableSelectorView { ViewModel = viewModel },
                        ViewHeaderControlMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Close
                    };

                    // The fields change only when the dialog returns true. The item id becomes the
                    // variable, and the item's OPC data type is mapped to a value type through the
                    // ValueType setter, which also rebuilds the operator list.
                    if (DialogUtils.ShowDialogView(wrapper))
                    {
                        this.VariableId.Value = viewModel.OpcItemTable.Current.OpcItemNode.ItemId;
                        this.ValueType = OpcItemProperties.OpcTypeToVmsType(viewModel.OpcItemTable.Current.OpcItemProperties.DataType);
                    }
                }
            }
            finally
            {
                this._busy = false;
                this.UpdateState();
            }
        }

        /// <inheritdoc/>
        public override void Load(ICSObject resource, ObjectResult response)
        {
            // The resource is cast to Event without a check. Events that are neither new nor of
            // this event type are left untouched, and even base.Load is skipped for them.
            var typedResource = (Event)resource;
            if (typedResource.IsNew() || typedResource.EventType == this._eventType)
            {
                base.Load(resource, response);

                // A new event of another type gets an empty ConditionData, so the editor starts
                // from that object's defaults.
                this._data = typedResource.EventType == this._eventType
                    ? typedResource.DecodeAsConditionData()
                    : new ConditionData();

                // ValueType is set before Operator so that the operator list already matches the
                // type, and Operator is set before the values so that parameter visibility is
                // already decided.
                this.ValueType = this._data.ValueType;
                this.Operator = this._data.Operator;
                this.VariableId.Value = this._data.VariableName;

                // The parameters are filled from the stored fields that match the value type:
                // DoubleValue/DoubleValue2 or IntValue/IntValue2 for numeric types, and
                // StringValue alone for strings.
                switch (this._valueType)
                {
                    case ConditionData.ConditionValueTypes.None:
                        this.Parameter1.Value = string.Empty;
                        this.Parameter2.Value = null;
                        break;
                    case ConditionData.ConditionValueTypes.Double:
                        this.Parameter1.Value = this._data.DoubleValue;
                        this.Parameter2.Value = this._data.DoubleValue2;
                        break;
                    case ConditionData.ConditionValueTypes.String:
                        this.Parameter1.Value = this._data.StringValue;
                        this.Parameter2.Value = null;
                        break;
                    case ConditionData.ConditionValueTypes.Integer:
                    case ConditionData.ConditionValueTypes.ZeroNegativePositive:
                        this.Parameter1.Value = this._data.IntValue;
                        this.Parameter2.Value = this._data.IntValue2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Called only after every field has been filled from the decoded data, then
                // followed by UpdateState.
                this.ResetChanges();
                this.UpdateState();
            }
        }

        /// <inheritdoc/>
        public override void Save(ICSObject resource, UpdateRequest request)
        {
            // The base class saves the shared event fields before the condition is encoded into
            // the same resource.
            base.Save(resource, request);

            var typedResource = (Event)resource;

            var data = new ConditionData
            {
                VariableName = (string)this.VariableId.Value,
                Operator = this.Operator,
                ValueType = this.ValueType
            };

            // None writes no threshold here, so such a condition is saved without parameter values.
            switch (this.ValueType)
            {
                case ConditionData.ConditionValueTypes.Double:
                    data.DoubleValue = Convert.ToDouble(this.Parameter1.Value);
                    // The second value is written only while Parameter2 is shown, which is the
                    // case only for the two range operators; otherwise that field keeps its
                    // ConditionData default.
                    if (this.Parameter2.IsVisible)
                    {
                        data.DoubleValue2 = Convert.ToDouble(this.Parameter2.Value);
                    }

                    break;
                case ConditionData.ConditionValueTypes.String:
                    data.StringValue = Convert.ToString(this.Parameter1.Value);
                    break;
                case ConditionData.ConditionValueTypes.Integer:
                case ConditionData.ConditionValueTypes.ZeroNegativePositive:
                    data.IntValue = Convert.ToInt32(this.Parameter1.Value);
                    if (this.Parameter2.IsVisible)
                    {
                        data.IntValue2 = Convert.ToInt32(this.Parameter2.Value);
                    }

                    break;
            }

            // The condition is stored through ParameterHelper.Encode, and Load reads it back
            // through DecodeAsConditionData.
            ParameterHelper.Encode(data, typedResource);
        }

        /// <inheritdoc/>
        protected override string GenerateTitle()
        {
            // The source title is used only for a saved source (non-null with a non-zero Id).
            // Otherwise the title is built with an empty source part and the event type's display
            // name.
            var sourceTitle = this.Source != null && this.Source.Id != 0 ? this.Source.Title : string.Empty;
            var eventType = this._eventType.GetDisplayName();
            return string.Format(Resources.OpcClientEventDetailViewModel_GenerateTitle_Format, sourceTitle, eventType);
        }

        /// <inheritdoc/>
        protected override void OnSourceChanged()
        {
            // The variable is cleared because it belongs to the old source.
            this.VariableId.Value = null;

            Globals.CurrentSession.DataReader.Refresh<OpcClientConfig>();
            // The selection command is run straight away without a CanExecute check, so each
            // change of source opens the variable selector for the new one.
            this.SelectVariableIdCommand.Execute(null);
        }

        /// <summary>
        /// Accepts an OPC item only if it has a data type other than None and access rights that
        /// include the Read flag.
        /// </summary>
        private bool GetIsValidFunc(OpcTableItem item)
        {
            if (!item.DataType.HasValue)
            {
                return false;
            }
            else if (item.DataType == ConditionData.ConditionValueTypes.None && item.DataType.HasValue)
            {
                return false;
            }
            else if (!item.AccessRights.HasValue || !item.AccessRights.Value.HasFlag(OpcItemAccessRightsFlags.Read))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Double and Integer share ten operators, including the ranges and bitwise ones, String
        /// gets Equal, NotEqual and RegularExpression, ZeroNegativePositive gets only Equal, and
        /// any other type gets none.
        /// </summary>
        private IEnumerable<ConditionData.ConditionOperators> GetOperators(ConditionData.ConditionValueTypes valueType)
        {
            switch (valueType)
            {
                case ConditionData.ConditionValueTypes.Double:
                case ConditionData.ConditionValueTypes.Integer:
                    return new[]
                    {
                        ConditionData.ConditionOperators.Equal,
                        ConditionData.ConditionOperators.NotEqual,
                        ConditionData.ConditionOperators.GreaterThan,
                        ConditionData.ConditionOperators.LessThan,
                        ConditionData.ConditionOperators.GreaterThanOrEqual,
                        ConditionData.ConditionOperators.LessThanOrEqual,
                        ConditionData.ConditionOperators.InclusiveRange,
                        ConditionData.ConditionOperators.ExclusiveRange,
                        ConditionData.ConditionOperators.BitwiseOr,
                        ConditionData.ConditionOperators.BitwiseAnd
                    };
                case ConditionData.ConditionValueTypes.String:
                    return new[]
                    {
                        ConditionData.ConditionOperators.Equal,
                        ConditionData.ConditionOperators.NotEqual,
                        ConditionData.ConditionOperators.RegularExpression
                    };
                case ConditionData.ConditionValueTypes.ZeroNegativePositive:
                    return new[] { ConditionData.ConditionOperators.Equal };
                default:
                    return new ConditionData.ConditionOperators[0];
            }
        }

        private bool ValidateParameter(UiProperty parameter, out string format, out IComparable value)
        {
            // A hidden parameter always passes with a null value, which is why the range rule
            // skips Parameter2 whenever no range operator is chosen.
            if (!parameter.IsVisible)
            {
                format = null;
                value = null;
                return true;
            }

            try
            {
                if (parameter.Value == null)
                {
                    format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
                    value = null;
                    return false;
                }

                // The parse follows the current value type. Text that Convert cannot parse, or an
                // Int32 overflow such as 3000000000, throws; the empty catch below turns that into
                // the cannot-be-parsed message.
                switch (this.ValueType)
                {
                    case ConditionData.ConditionValueTypes.Double:
                        if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
                        {
                            format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
                            value = null;
                            return false;
                        }

                        value = Convert.ToDouble(parameter.Value);
                        format = null;
                        return true;
                    case ConditionData.ConditionValueTypes.String:
                        value = Convert.ToString(parameter.Value);
                        format = null;
                        return true;
                    case ConditionData.ConditionValueTypes.Integer:
                        if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
                        {
                            format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
                            value = null;
                            return false;
                        }

                        value = Convert.ToInt32(parameter.Value);
                        format = null;
                        return true;
                    case ConditionData.ConditionValueTypes.ZeroNegativePositive:
                        if (string.IsNullOrEmpty(Convert.ToString(parameter.Value)))
                        {
                            format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
                            value = null;
                            return false;
                        }

                        value = Convert.ToInt32(parameter.Value);
                        // Only -1, 0 and 1 are accepted. For example, 2 fails with the
                        // out-of-range message, while value still holds the parsed 2.
                        if (value.CompareTo(0) != 0 && value.CompareTo(1) != 0 && value.CompareTo(-1) != 0)
                        {
                            format = Resources.GenericValidation_FieldOutOfRange_ErrorFormat;
                            return false;
                        }

                        format = null;
                        return true;
                    // None has no parse rule, so it falls through to the cannot-be-parsed result
                    // below.
                    case ConditionData.ConditionValueTypes.None:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch
            {
            }

            // This is reached after any exception during parsing, or for value type None.
            format = Resources.OpcClientEventDetailViewModel_Value_cannot_be_parsed_to_selected_type_Format;
            value = null;
            return false;
        }
    }
}
