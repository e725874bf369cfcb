/*
 * Edits one condition event. The constructor builds the designer controls and sets up the two
 * lookup editors, then subscribes a pair of handlers. On ViewModelBinding, the view fills the
 * event-type list, binds every editor to the ConditionEventDetailViewModel, hands it the caption
 * for each field and registers an error manager. On ViewModelUnbinding it clears those bindings.
 * Both handlers assume ViewModel is that type and that its ParentViewModel is an EventViewModel.
 */
namespace Garvanex.Shell.Views.DetailViews.Event
{
	#region

	using System.Windows.Forms;

	using CentralServer;


	using Garvanex.Controls.Controls;
	using Garvanex.Controls.Helpers;
	using Garvanex.Data.Localization;
	using Utils = Garvanex.Data.Localization.Utils;
	using Garvanex.Infrastructure.Extensions;
	using Garvanex.Infrastructure.Utililities;
	using Garvanex.Shell.Properties;

	#endregion

	public partial class ConditionEventDetailView : GarvanexXtraView
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionEventDetailView" /> class.
		/// </summary>
		/// <seealso cref="GarvanexXtraView" />
		public ConditionEventDetailView()
		{
			// This must run first: the lines below dereference controls that the designer code
			// creates, and those fields are null until it runs.
			this.InitializeComponent();

			this._eventType.ImageComboBoxEdit.Properties.DefaultUi();

			// The operator and value-type lookups are set up the same way. Their display format
			// uses EnumDisplayNameFormatter, the same formatter that builds their data sources in
			// the binding handler.
			this._operator.Properties.DefaultUi();
			this._operator.Properties.FormatForLookupEntry();
			this._operator.HandleEmptyText = true;
			this._operator.HandleNotInList = true;
			this._operator.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this._operator.Properties.DisplayFormat.Format = Globals.Formatters.EnumDisplayNameFormatter;

			this._valueType.Properties.DefaultUi();
			this._valueType.Properties.FormatForLookupEntry();
			this._valueType.HandleEmptyText = true;
			this._valueType.HandleNotInList = true;
			this._valueType.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this._valueType.Properties.DisplayFormat.Format = Globals.Formatters.EnumDisplayNameFormatter;

			// Bindings are built per view model, not here. Each binding pass is undone by the
			// matching unbinding handler.
			this.ViewModelBinding += this.ConditionEventDetailView_ViewModelBinding;
			this.ViewModelUnbinding += this.ConditionEventDetailView_ViewModelUnbinding;
		}

		/// <summary>
		/// Handles the ViewModelUnbinding event of the ConditionEventDetailView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		// ReSharper disable once InconsistentNaming - naming pattern must be EventView_Action no matter what.
		private void ConditionEventDetailView_ViewModelUnbinding(object sender, System.EventArgs e)
		{
			// Emptying ControlBindings lets a later binding pass start from nothing, so binding to
			// another view model does not stack onto old bindings.
			this.ControlBindings.Clear();
		}

		/// <summary>
		/// Handles the ViewModelBinding event of the ConditionEventDetailView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		// ReSharper disable once InconsistentNaming - naming pattern must be EventView_Action no matter what.
		private void ConditionEventDetailView_ViewModelBinding(object sender, System.EventArgs e)
		{
			// These are hard casts, so a view model or parent of another type throws
			// InvalidCastException.
			var vm = (ConditionEventDetailViewModel)this.ViewModel;

			var eventTypes = vm.IsNew
				? ((EventViewModel)vm.ParentViewModel).KnownNewEventTypes
				: ((EventViewModel)vm.ParentViewModel).KnownEventTypes;

			// The list is cleared before it is refilled, so rebinding does not duplicate items.
			// Each item shows the localized name but stores the type value itself, which the
			// EditValue binding passes to EventType.
			this._eventType.ImageComboBoxEdit.Properties.Items.Clear();
			foreach (var knownType in eventTypes)
			{
				this._eventType.ImageComboBoxEdit.Properties.Items.Add(
					new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Utils.GetDisplayName(knownType), knownType));
			}

			this.ControlBindings.AddBinding(
				this._eventType.ImageComboBoxEdit,
				x => x.EditValue,
				vm,
				x => x.EventType);
			// The event type can be changed only while IsNew is true.
			this.ControlBindings.AddBinding(
				this._eventType.ImageComboBoxEdit,
				x => x.Enabled,
				vm,
				x => x.IsNew);

			this._eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

			this.ControlBindings.AddBinding(
				this._title.TextEdit,
				x => x.Text,
				vm,
				x => x.Title);

			// Source text and image flow only from the view model. The edit is read-only, so the
			// source changes only through ChangeTargetCommand on the button.
			this.ControlBindings.AddOneWayBinding(
				this._source.GarvanexIconTextEditButton.IconTextEdit,
				x => x.Text,
				vm,
				x => x.SourceTitle);

			this.ControlBindings.AddOneWayBinding(
				this._source.GarvanexIconTextEditButton.IconTextEdit,
				x => x.Image,
				vm,
				x => x.SourceImage);

			this.ControlBindings.AddCommandBinding(
				this._source.GarvanexIconTextEditButton.SimpleButton,
				vm.ChangeTargetCommand);

			// The data sources are assigned before the EditValue bindings of the same editors, so
			// the entries exist when the bound values are first shown.
			this._operator.Properties.DataSource = vm.Operators.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
			this._valueType.Properties.DataSource = vm.ValueTypes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);

			this.ControlBindings.AddBinding(
				this._variable,
				x => x.EditValue,
				vm,
				x => x.Variable);

			this.ControlBindings.AddBinding(
				this._operator,
				x => x.EditValue,
				vm,
				x => x.Operator);

			this.ControlBindings.AddBinding(
				this._valueType,
				x => x.EditValue,
				vm,
				x => x.ValueType);

			this.ControlBindings.AddBinding(
				this._value,
				x => x.EditValue,
				vm,
				x => x.Value);

			// Each key is a property name, such as "Variable", mapped to the current caption of
			// its label. ValueType has no entry.
			vm.FieldNames = new System.Collections.Generic.Dictionary<string, string>
								{
									{ ReflectionHelpers.GetPropertyName<ConditionEventDetailViewModel, string>(x => x.Variable), this._variableLabel.Text },
									{ ReflectionHelpers.GetPropertyName<ConditionEventDetailViewModel, CentralServer.ConditionData.ConditionOperators>(x => x.Operator), this._operatorLabel.Text },
									{ ReflectionHelpers.GetPropertyName<ConditionEventDetailViewModel, string>(x => x.Value), this._valueLabel.Text }
								};

			// This is registered after all field bindings, with the view model as its data source.
			this.ControlBindings.Register(new Garvanex.Controls.Helpers.DxPropertyErrorManager(this)
											  {
												  DataSource = this.ViewModel
											  });
		}
		#endregion
	}
}
