/*
 * Edits one mapping rule row from the parent MappingsViewModel's table. Setting TableItem copies
 * the row's RuleEditor into the bound properties through Read. Apply validates them, writes them
 * back through Save and raises Saved; Cancel only raises Cancelled. The validation rules read
 * _tableItem and the parent's table items when they run, so a row must be loaded before they are
 * checked. The constructor loads a fresh placeholder row by setting TableItem to null.
 */
namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    using System;
    using System.Linq;

    using CentralServer;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Properties;

    public class MappingEditorViewModel : ChangeableViewModel
    {
        #region Fields

        /// <summary>
        /// Row being edited; the TableItem setter replaces null with a new placeholder, so after
        /// construction this is not null.
        /// </summary>
        private MappingsTableItem _tableItem;

        #endregion

        #region Constructors and Destructors

        public MappingEditorViewModel(MappingsViewModel parent)
        {
            this.Parent = parent;
            // The submodels must exist before TableItem is assigned below, because Read resets
            // every one of them.
            this.AssignSubmodel(x => x.TypeProperty, new BaseProperty<PosConfigRuleFlags>());
            this.AssignSubmodel(x => x.NameProperty, new BaseProperty<string> { Validation = ValidationType.ValidateOnUpdate });
            this.AssignSubmodel(
                x => x.ExpressionProperty, 
                new BaseProperty<string> { Validation = ValidationType.ValidateOnUpdate });
            this.AssignSubmodel(x => x.IsCaseSensitiveProperty, new BaseProperty<bool>());
            this.AssignSubmodel(x => x.IsRegExpProperty, new BaseProperty<bool>());

            var applyCommand = new HardCommand(this.ExecuteApplyCommand, this.CanExecuteApplyCommand);
            this.ApplyCommand = applyCommand;
            this.RegisterCommand(applyCommand);

            var cancelCommand = new HardCommand(this.ExecuteCancelCommmand);
            this.CanceCommand = cancelCommand;
            this.RegisterCommand(cancelCommand);

            this.ValidateOnStateChange = true;
            this.Validation = ValidationType.ValidateOnUpdate;

            // Loads a new IsMapping rule marked IsNew, so the editor starts on a blank entry.
            this.TableItem = null;

            // Passes when the expression is non-empty, when IsRequired is false (IsRedacted and
            // IsCardTypeFilter rows), or when the field is not editable. It uses IsNullOrEmpty, so
            // an all-space expression passes, unlike the trimmed name check below.
            this.ExpressionProperty
                .AddValidationRule(() => this.ExpressionProperty.Value, () => this, x => !string.IsNullOrEmpty(x.ExpressionProperty.GetValue(string.Empty)) || !IsRequired() || !x.ExpressionProperty.IsEditable, x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            this.NameProperty
                .AddValidationRule(() => this.NameProperty.Value, () => this, x => !string.IsNullOrWhiteSpace(x.NameProperty.GetValue(string.Empty).Trim()) || !IsRequired() || !x.NameProperty.IsEditable, x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // Fails when another row, excluded from the search by reference, has the same rule
            // Type and the same trimmed name. The == comparison is case-sensitive, so with "Visa"
            // already present, " Visa " fails and "visa" passes. Blank names pass here and are
            // left to the rule above.
            this.NameProperty.AddValidationRule(() => this.NameProperty.Value, () => this, x => string.IsNullOrWhiteSpace(x.NameProperty.GetValue(string.Empty).Trim()) || !this.Parent.TableViewModel.Items.Where(i => !ReferenceEquals(i, this._tableItem)).Any(i => i.RuleEditor.Type == this._tableItem.RuleEditor.Type && i.RuleEditor.Name == x.NameProperty.GetValue(string.Empty).Trim()), x => string.Format("'{{FieldName}}' field cannot contain duplicate values"));

            // Shared by the validator and message lambdas below: ValidateRegexp writes it and the
            // message lambda formats whatever the last call wrote.
            var regExpMessage = default(string);

            // Checked only while IsRegExp is ticked; the case-sensitivity flag is passed along
            // because it changes the parser flags.
            this
                .ExpressionProperty
                .AddValidationRule(
                    () => this.ExpressionProperty.Value,
                    () => this,
                    y => !this.IsRegExpProperty.GetValue(false) 
                        || this.ValidateRegexp(y.ExpressionProperty.GetValue(string.Empty), this.IsCaseSensitiveProperty.GetValue(false), out regExpMessage),
                    y => string.Format(regExpMessage));
        }

        #endregion

        #region Commands

        public ICommand ApplyCommand { get; private set; }

        public ICommand CanceCommand { get; private set; }

        #endregion

        #region Public Properties

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable), UsedImplicitly]
        public BaseProperty<string> ExpressionProperty { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public BaseProperty<bool> IsCaseSensitiveProperty { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool IsNew { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public BaseProperty<bool> IsRegExpProperty { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public BaseProperty<string> NameProperty { get; private set; }

        public MappingsViewModel Parent { get; private set; }

        [UsedImplicitly]
        public MappingsTableItem TableItem
        {
            get
            {
                return this._tableItem;
            }

            set
            {
                // A null value becomes a new MappingsTableItem with IsNew set; Read then reloads
                // every field and resets change tracking.
                this._tableItem = value ?? new MappingsTableItem(new RuleEditor(PosConfigRuleFlags.IsMapping, true, false)) { IsNew = true };
                this.Read();
            }
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public BaseProperty TypeProperty { get; private set; }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised by the cancel command with the current row; nothing is written back.
        /// </summary>
        public event EventHandler<EditItemEventArgs> Cancelled;

        /// <summary>
        /// Raised after the edited values are copied into the row's RuleEditor.
        /// </summary>
        public event EventHandler<EditItemEventArgs> Saved;

        #endregion

        #region Methods

        protected virtual void OnCancelled(EditItemEventArgs e)
        {
            var handler = this.Cancelled;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSaved(EditItemEventArgs e)
        {
            var handler = this.Saved;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Always true, so Apply stays enabled and validation runs only when it executes.
        /// </summary>
        private bool CanExecuteApplyCommand()
        {
            return true;
        }

        private void ExecuteApplyCommand()
        {
            // On failure the row is left untouched and only the validation error is raised.
            if (this.Validate())
            {
                this.Save();
            }
            else
            {
                this.RaiseValidationError();
            }
        }

        private void ExecuteCancelCommmand()
        {
            this.OnCancelled(new EditItemEventArgs(this._tableItem));
        }

        /// <summary>
        /// Drives the empty-value rules: only rows whose Type is IsRedacted or IsCardTypeFilter may
        /// leave values empty.
        /// </summary>
        private bool IsRequired()
        {
            return this._tableItem.RuleEditor.Type != PosConfigRuleFlags.IsRedacted &&
                   this._tableItem.RuleEditor.Type != PosConfigRuleFlags.IsCardTypeFilter;
        }

        /// <summary>
        /// Copies the row into the properties. Type is always read-only, Name is read-only unless
        /// IsNameVisible, and IsRegExp is read-only unless IsRegExpFlagChangeAllowed.
        /// </summary>
        private void Read()
        {
            this.TypeProperty.Reset(this._tableItem.RuleEditor.Type);
            this.TypeProperty.SetReadOnly(true);
            this.NameProperty.Reset(this._tableItem.RuleEditor.Name ?? string.Empty);
            this.NameProperty.SetReadOnly(!this._tableItem.RuleEditor.IsNameVisible);
            this.ExpressionProperty.Reset(this._tableItem.RuleEditor.Text ?? string.Empty);
            this.IsCaseSensitiveProperty.Reset(this._tableItem.RuleEditor.IsCaseSensitive);
            this.IsRegExpProperty.Reset(this._tableItem.RuleEditor.IsRegExp);
            this.IsRegExpProperty.SetReadOnly(!this._tableItem.RuleEditor.IsRegExpFlagChangeAllowed);
            this.IsNew = this._tableItem.IsNew;

            // Run after the resets, so the loaded values become the unchanged baseline.
            this.ResetChanges();
            this.UpdateState();
        }

        /// <summary>
        /// Copies the name (trimmed), expression and the two flags back; Type is not written.
        /// </summary>
        private void Save()
        {
            this._tableItem.RuleEditor.Name = ((string)this.NameProperty.Value).Trim();
            this._tableItem.RuleEditor.Text = (string)this.ExpressionProperty.Value;
            this._tableItem.RuleEditor.IsCaseSensitive = (bool)this.IsCaseSensitiveProperty.Value;
            this._tableItem.RuleEditor.IsRegExp = (bool)this.IsRegExpProperty.Value;

            // Saved is raised before Read, so handlers already see the updated RuleEditor; Read
            // then clears the change state.
            this.OnSaved(new EditItemEventArgs(this._tableItem));
            this.Read();
        }

        /// <summary>
        /// Builds a parser Rule with IsRegExp, adding IgnoreCase when caseSensitive is false. It
        /// returns true only when PosDataParser.ValidateRule succeeds. A false result or any
        /// exception gives the same generic resource message, and the parser's own error text is
        /// dropped.
        /// </summary>
        private bool ValidateRegexp(string regExp, bool caseSensitive, out string errorMessage)
        {
            System.Diagnostics.Stopwatch.StartNew();

            var flags = PosConfigRuleFlags.IsRegExp;
            if (!caseSensitive)
            {
                flags |= PosConfigRuleFlags.IgnoreCase;
            }

            var rule = new DataSourceProfilePosConfig.Rule
                           {
                               Flags = flags, 
                               Text = regExp
                           };

            string error;

            try
            {
                if (PosDataParser.ValidateRule(rule, out error))
                {
                    errorMessage = null;
                    return true;
                }
            }
            catch
            {
            }

            errorMessage = Resources.DataSourceProfileConfigurationViewModel_ValidateRegexp_ErrorInRegexp;

            return false;
        }

        #endregion

        /// <summary>
        /// Carries the row that was saved or whose edit was cancelled.
        /// </summary>
        public class EditItemEventArgs : EventArgs
        {
            #region Constructors and Destructors

            public EditItemEventArgs(MappingsTableItem item)
            {
                this.Item = item;
            }

            #endregion

            #region Public Properties

            public MappingsTableItem Item { get; private set; }

            #endregion
        }
    }
}
