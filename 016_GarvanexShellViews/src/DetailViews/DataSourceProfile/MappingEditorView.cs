/*
 * Binds a view model's five editable fields (type, name, expression, regex flag, case-sensitivity
 * flag) and its apply and cancel commands to the editors built in the designer part. BindViewModel
 * first registers an error manager, then adds the bindings, then a validation informer, and
 * finally copies on-screen captions into the expression and name field-name tables.
 * UnbindViewModel clears ControlBindings, the collection all of these were added to. While bound,
 * the Validating handler refuses to let focus leave the view if the view model reports unsaved
 * changes.
 */
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	public partial class MappingEditorView : GarvanexXtraView
	{
		public MappingEditorView()
		{
			InitializeComponent();
			// The handler runs on every Validating event, so it checks IsBound itself and does
			// nothing before binding or after unbinding.
			Validating += DirectoryEditorView_Validating;
		}

		public MappingEditorViewModel EditorViewModel
		{
			// A direct cast: a ViewModel of another type throws InvalidCastException, while null
			// passes through as null.
			get { return (MappingEditorViewModel)ViewModel; }
		}

		protected override void BindViewModel()
		{
			ControlBindings.Register(new DxPropertyErrorManager(this)
			{
				DataSource = EditorViewModel
			});

			// Each editor gets one two-way value binding plus one-way Enabled, ReadOnly and
			// IsChanged bindings from its matching property object; the other four editors follow
			// the same pattern.
			ControlBindings.AddBinding(_type.TextEdit, x => x.EditValue, EditorViewModel, x => x.TypeProperty.Value);
			ControlBindings.AddOneWayBinding(_type.TextEdit, x => x.Enabled, EditorViewModel, x => x.TypeProperty.IsEditable);
			ControlBindings.AddOneWayBinding(_type.TextEdit, x => x.ReadOnly, EditorViewModel, x => x.TypeProperty.IsReadnly);
			ControlBindings.AddOneWayBinding(_type.TextEdit, x => x.IsChanged, EditorViewModel, x => x.TypeProperty.IsChanged);
				
			ControlBindings.AddBinding(_name.TextEdit, x => x.EditValue, EditorViewModel, x => x.NameProperty.Value);
			ControlBindings.AddOneWayBinding(_name.TextEdit, x => x.Enabled, EditorViewModel, x => x.NameProperty.IsEditable);
			ControlBindings.AddOneWayBinding(_name.TextEdit, x => x.ReadOnly, EditorViewModel, x => x.NameProperty.IsReadnly);
			ControlBindings.AddOneWayBinding(_name.TextEdit, x => x.IsChanged, EditorViewModel, x => x.NameProperty.IsChanged);
			// The whole name box, caption included, is hidden when NameProperty is not editable,
			// not just disabled.
			ControlBindings.AddOneWayBinding(_name, x => x.Visible, EditorViewModel, x => x.NameProperty.IsEditable);
			
			ControlBindings.AddBinding(_expression, x => x.EditValue, EditorViewModel, x => x.ExpressionProperty.Value);
			ControlBindings.AddOneWayBinding(_expression, x => x.Enabled, EditorViewModel, x => x.ExpressionProperty.IsEditable);
			ControlBindings.AddOneWayBinding(_expression, x => x.ReadOnly, EditorViewModel, x => x.ExpressionProperty.IsReadnly);
			ControlBindings.AddOneWayBinding(_expression, x => x.IsChanged, EditorViewModel, x => x.ExpressionProperty.IsChanged);

			ControlBindings.AddBinding(_isRegExp.CheckEdit, x => x.EditValue, EditorViewModel, x => x.IsRegExpProperty.Value);
			ControlBindings.AddOneWayBinding(_isRegExp.CheckEdit, x => x.Enabled, EditorViewModel, x => x.IsRegExpProperty.IsEditable);
			ControlBindings.AddOneWayBinding(_isRegExp.CheckEdit, x => x.ReadOnly, EditorViewModel, x => x.IsRegExpProperty.IsReadnly);
			ControlBindings.AddOneWayBinding(_isRegExp.CheckEdit, x => x.IsChanged, EditorViewModel, x => x.IsRegExpProperty.IsChanged);
			
			ControlBindings.AddBinding(_isCaseSensitive.CheckEdit, x => x.EditValue, EditorViewModel, x => x.IsCaseSensitiveProperty.Value);
			ControlBindings.AddOneWayBinding(_isCaseSensitive.CheckEdit, x => x.Enabled, EditorViewModel, x => x.IsCaseSensitiveProperty.IsEditable);
			ControlBindings.AddOneWayBinding(_isCaseSensitive.CheckEdit, x => x.ReadOnly, EditorViewModel, x => x.IsCaseSensitiveProperty.IsReadnly);
			ControlBindings.AddOneWayBinding(_isCaseSensitive.CheckEdit, x => x.IsChanged, EditorViewModel, x => x.IsCaseSensitiveProperty.IsChanged);

			// The apply button's text is picked from two resource strings by IsNew, so it reads
			// differently for a new entry and for an existing one.
			ControlBindings.AddActionBinding(_apply, EditorViewModel, x => x.IsNew,
				(c, vm) => c.Text = vm.IsNew ? Resources.DirectoryEditorView_AddButtonText_IsNew : Resources.DirectoryEditorView_AddButtonText_IsNotNew);
			ControlBindings.AddCommandBinding(_apply, EditorViewModel.ApplyCommand);
			ControlBindings.AddCommandBinding(_cancel, EditorViewModel.CanceCommand);

			ControlBindings.Register(new ValidationErrorUiInformer(this)
			{
				DataSource = ViewModel
			});

			// FieldNames is keyed by the name of BaseProperty.Value and given the caption shown on
			// screen for that field.
			EditorViewModel.ExpressionProperty.FieldNames[ReflectionHelpers.GetPropertyName<BaseProperty, object>(x => x.Value)] = _expressionWrapper.Caption;
			EditorViewModel.NameProperty.FieldNames[ReflectionHelpers.GetPropertyName<BaseProperty, object>(x => x.Value)] = _name.Caption;
		}
		private void DirectoryEditorView_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsBound)
			{
				return;
			}

			// IsChanged is read only after DetectChanges has been called on the view model.
			EditorViewModel.DetectChanges();
			if (!EditorViewModel.IsChanged)
			{
				return;
			}

			DialogUtils.ShowWarning("Mapping is not saved.", "You need to complete the editing of the selected mapping to proceed. ", "Warning");
			// Cancelling Validating keeps focus in this view after the warning, so the user must
			// apply or cancel first.
			e.Cancel = true;
		}

		protected override void UnbindViewModel()
		{
			// Clears ControlBindings, the collection BindViewModel filled, so a later bind starts
			// from an empty set.
			ControlBindings.Clear();
		}
	}
}
