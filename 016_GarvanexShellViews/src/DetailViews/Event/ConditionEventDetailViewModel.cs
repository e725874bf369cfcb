/*
 * Edits the condition of a condition-type event: a variable name, a comparison operator, a value
 * type and the comparison value, which is held as text. Load decodes the event's ConditionData
 * into these properties, and Save builds a new ConditionData from them and encodes it back onto
 * the event. The ValueType setter is the hub: each change rebuilds the Operators list from
 * GetOperators and replaces an operator that no longer fits. The validation rules check the value
 * text against the selected type and the operator against the current Operators list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using CentralServer;
using static CentralServer.ConditionData;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public class ConditionEventDetailViewModel : EventDetailViewModel
    {
        #region Fields

        private readonly BindingList<ConditionOperators> _operators;
        private readonly BindingList<ConditionValueTypes> _valueTypes;
        private ConditionData _data;
        [TrackChanges] private ConditionOperators _operator;
        [TrackChanges] private string _value;
        [TrackChanges] private ConditionValueTypes _valueType;
        [TrackChanges] private string _variable;

        #endregion

        #region Constructor

        public ConditionEventDetailViewModel()
            : base(EventTypes.Condition, UseOption.None)
        {
            _operators = new BindingList<ConditionOperators>();
            // None is left out of the choices, so users cannot pick it. _operators starts empty
            // and is filled only when ValueType is first set.
            _valueTypes = new BindingList<ConditionValueTypes>(
                Enum.GetValues(typeof(ConditionValueTypes))
                    .Cast<ConditionValueTypes>()
                    .Where(x => x != ConditionValueTypes.None)
                    .ToList());

            AddValidationRule(() => Variable,
                () => this,
                x => !string.IsNullOrWhiteSpace(Variable),
                x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));


            // format is captured by both lambdas. ValidateValue writes it through its out
            // parameter, and the message lambda reads whatever the latest check stored, so the
            // message is meaningful only after the predicate has run.
            string format = null;
            AddValidationRule(() => Value,
                () => this,
                x => ValidateValue(out format),
                x => string.Format(format));


            // The allowed set follows ValueType. With Boolean only Equal and NotEqual are listed,
            // so a GreaterThan operator fails this rule.
            AddValidationRule(() => Operator,
                () => this,
                x => Operators.Contains(Operator),
                x => string.Format(Resources.GenericValidation_FieldValueNotInList_ErrorFormat));
        }

        #endregion

        #region Properties

        [NotifyPropertyChanged(false)]
        public ConditionValueTypes ValueType
        {
            get { return _valueType; }
            set
            {
                // Returns early when SetField reports the value unchanged, so the operator list is
                // not rebuilt and Operator is not reset.
                if (!PropertyChangedNotifier.SetField(ref _valueType, value))
                {
                    return;
                }

                List<ConditionOperators> possibleOperators = GetOperators(value).ToList();
                // The list is cleared and refilled inside the SuspendListChangedEvents scope
                // rather than item by item.
                using (Garvanex.Infrastructure.Bindings.Helpers.SuspendListChangedEvents(Operators, true))
                {
                    Operators.Clear();
                    foreach (ConditionOperators  possibleOperator in possibleOperators)
                    {
                        Operators.Add(possibleOperator);
                    }
                }
                // Only an operator that the new type does not allow is replaced. Switching
                // Double/GreaterThan to Boolean gives Equal. For None the list is empty and
                // FirstOrDefault yields the enum's default value.
                if (!possibleOperators.Contains(Operator))
                {
                    Operator = possibleOperators.FirstOrDefault();
                }
                
                UpdateState();
            }

        }

        [NotifyPropertyChanged(false)]
        public ConditionOperators Operator
        {
            get { return _operator; }
            set { SetField2(ref _operator, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Variable
        {
            get { return _variable; }
            set { SetField2(ref _variable, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Value
        {
            get { return _value; }
            set { SetField2(ref _value, value); }
        }

        public BindingList<ConditionValueTypes> ValueTypes
        {
            get { return _valueTypes; }
        }

        public BindingList<ConditionOperators> Operators
        {
            get { return _operators; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true when _value fits ValueType; otherwise it sets format to the error message.
        /// For Double and Integer, Convert throws on text it cannot parse (with the current
        /// culture), and the bare catch turns that into the parse error. A null string converts to
        /// 0 and passes, while "" throws. Boolean only checks that the text is non-empty. None, and
        /// the exception thrown for unknown types, also end in the parse error.
        /// </summary>
        private bool ValidateValue(out string format)
        {
            try
            {
                switch (ValueType)
                {
                    case ConditionValueTypes.Double:
                        Convert.ToDouble(_value);
                        format = null;
                        return true;
                    case ConditionValueTypes.Boolean:
                        if (string.IsNullOrEmpty(_value))
                        {
                            format = Resources.GenericValidation_FieldMustContainValue_ErrorFormat;
                            return false;
                        }
                        format = null;
                        return true;
                    case ConditionValueTypes.Integer:
                        Convert.ToInt32(_value);
                        format = null;
                        return true;
                    case ConditionValueTypes.None:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch {}
            format = Resources.ConditionEventDetailViewModel_Value_cannot_be_parsed_to_selected_type_Format;
            return false;
        }
        
        #endregion

        #region Base overrides

        /// <summary>
        /// The casts require resource to be a CentralServer.Event. The method does nothing unless
        /// the event is new or already a condition event. A new event of another type starts from
        /// an empty ConditionData.
        /// </summary>
        public override void Load(ICSObject resource, ObjectResult response)
        {
            CentralServer.Event source = (CentralServer.Event)resource;
            if (resource.IsNew() || source.EventType == _eventType)
            {
                base.Load(resource, response);
                _data = source.EventType == _eventType ? source.DecodeAsConditionData() : new ConditionData();
                // ValueType is assigned first, so Operators is filled before Operator. The setter
                // may reset Operator, and the next line then restores the stored one.
                ValueType = _data.ValueType;
                Operator = _data.Operator;
                Variable = _data.VariableName;
                switch (_valueType)
                {
                    case ConditionValueTypes.None :
                        Value = null;
                        break;
                    case ConditionValueTypes.Double:
                        Value = Convert.ToString(_data.DoubleValue, CultureInfo.CurrentCulture);
                        break;
                    case ConditionValueTypes.Boolean:
                        Value = _data.StringValue;
                        break;
                    case ConditionValueTypes.Integer:
                        Value = Convert.ToString(_data.IntValue);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Clears change tracking after the loaded values are assigned, so they do not
                // count as user edits.
                ResetChanges();
                UpdateState();
            }
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);
            CentralServer.Event target = (CentralServer.Event) resource;
            ConditionData data = new ConditionData {VariableName = Variable, Operator = Operator, ValueType = ValueType};

            switch (ValueType)
            {
                case ConditionValueTypes.None:
                    break;
                case ConditionValueTypes.Double:
                    data.DoubleValue = Convert.ToDouble(Value);
                    break;
                case ConditionValueTypes.Boolean:
                    data.StringValue = Value;
                    break;
                case ConditionValueTypes.Integer:
                    data.IntValue = Convert.ToInt32(Value);
                    break;
            }
            // Writes the assembled data onto the target event after base.Save has run.
            ParameterHelper.Encode(data, target);
        }

        protected override string GenerateTitle()
        {
            // The source title is used only for a non-null Source with a non-zero Id; otherwise an
            // empty string goes into the format.
            var source = Source != null && Source.Id != 0 ? Source.Title : string.Empty;
            var eventType = _eventType.GetDisplayName();
            return string.Format(Resources.ConditionEventDetailViewModel_GenerateTitle_Format, source, eventType);
        }

        #endregion
        /// <summary>
        /// Double and Integer allow all six comparisons, and Boolean allows only Equal and
        /// NotEqual. None and any other value give an empty list.
        /// </summary>
        private IEnumerable<ConditionOperators> GetOperators(ConditionValueTypes valueType)
        {

            switch (valueType)
            {
                case ConditionValueTypes.None:
                    return new ConditionOperators[] {};
                case ConditionValueTypes.Double:
                case ConditionValueTypes.Integer:
                    return new[]
                           {
                               ConditionOperators.Equal, ConditionOperators.NotEqual, ConditionOperators.GreaterThan,
                               ConditionOperators.LessThan, ConditionOperators.GreaterThanOrEqual,
                               ConditionOperators.LessThanOrEqual
                           };
                case ConditionValueTypes.Boolean:
                    return new[] {ConditionOperators.Equal, ConditionOperators.NotEqual};
                default:
                    return new ConditionOperators[] {};
            }
        }
    }
}
