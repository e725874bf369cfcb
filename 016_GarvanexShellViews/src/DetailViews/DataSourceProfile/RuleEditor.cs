/*
 * Holds the editable state of one configuration rule and converts it to and from
 * DataSourceProfilePosConfig.Rule. The rule type is fixed at construction. SetRule unpacks a
 * rule's flag bits into IsRegExp and IsCaseSensitive, along with Text and Name. GetRule packs
 * those values back on top of the fixed type.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class RuleEditor : ChangeableViewModel
    {
        public RuleEditor(PosConfigRuleFlags type, bool isRegExp, bool allowRegExpFlagChange)
        {
            _type = type;
            _isRegExpDefault = isRegExp;
            _isRegExpFlagChangeAllowed = allowRegExpFlagChange;
            // The regex flag starts at the caller's default, and case sensitivity starts false, so
            // a new rule is case-insensitive unless changed.
            _isRegExp = _isRegExpDefault;
            Validation = ValidationType.ValidateOnUpdate;
        }

        readonly bool _isRegExpDefault;

        [TrackChanges]
        bool _isCaseSensitive;

        readonly PosConfigRuleFlags _type;

        [TrackChanges]
        bool _isRegExp;
        
        /// <summary>
        /// Unlike the rule data fields, this field has no TrackChanges attribute.
        /// </summary>
        bool _isRegExpFlagChangeAllowed;

        [TrackChanges]
        string _name;

        [TrackChanges]
        string _text;

        public bool IsCaseSensitive
        {
            get
            {
                return _isCaseSensitive;
            }
            set
            {
                SetProperty2(ref _isCaseSensitive, value, "IsCaseSensitive");
            }
        }

        /// <summary>
        /// Both this and Type derive only from the readonly _type, so they never change and need no
        /// notifications.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsNameVisible
        {
            // Only field mappings carry a variable name.
            get { return _type == PosConfigRuleFlags.FieldMapping; }
        }

        public bool IsRegExp
        {
            get
            {
                return _isRegExp;
            }
            set
            {
                SetProperty2(ref _isRegExp, value, "IsRegExp");
            }
        }

        public bool IsRegExpFlagChangeAllowed
        {
            get
            {
                return _isRegExpFlagChangeAllowed;
            }
            set
            {
                SetProperty2(ref _isRegExpFlagChangeAllowed, value, "IsRegExpFlagChangeAllowed");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty2(ref _name, value, "Name");
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty2(ref _text, value, "Text");
            }
        }

        [NotifyPropertyChanged(false)]
        public PosConfigRuleFlags Type
        {
            get { return _type; }
        }

        public DataSourceProfilePosConfig.Rule GetRule()
        {
            // Null or empty Text means there is no rule, so callers get null rather than a rule
            // without text.
            if (string.IsNullOrEmpty(Text))
            {
                return null;
            }

            // Starts from the fixed type and adds modifier bits. For example, a FieldMapping
            // editor with IsCaseSensitive false and IsRegExp true yields FieldMapping |
            // CaseInsensitive | Pattern.
            PosConfigRuleFlags flags = _type;

            // The bit is the inverse of the property: it is set when case sensitivity is off.
            if (!IsCaseSensitive)
            {
                flags |= PosConfigRuleFlags.CaseInsensitive;
            }

            if (IsRegExp)
            {
                flags |= PosConfigRuleFlags.Pattern;
            }

            return new DataSourceProfilePosConfig.Rule()
            {
                Flags = flags,
                Text = Text,
                VariableName = Name,
            };
        }

        public void SetRule(DataSourceProfilePosConfig.Rule rule)
        {
	         // The incoming rule must carry this editor's type bit. Flags other than the type,
	         // Pattern and CaseInsensitive are not kept, because GetRule rebuilds the flags from
	         // _type.
	         if (!rule.Flags.HasFlag(_type))
             {
                 throw new InvalidOperationException(string.Format("Rule does not contain {0}", _type));
             }

            // Values go through the properties so each change passes through SetProperty2.
            // IsRegExp is applied even when IsRegExpFlagChangeAllowed is false.
            IsRegExp = rule.Flags.HasFlag(PosConfigRuleFlags.Pattern);
            IsCaseSensitive = !rule.Flags.HasFlag(PosConfigRuleFlags.CaseInsensitive);
            Text = rule.Text;
            Name = rule.VariableName;
        }
    }
}
