/*
 * Shows an error dialog whenever the assigned data source, if it is an IErrorSource, raises
 * ValidationError. Assigning DataSource moves the handler from the old source to the new one.
 * Disposing, which the container's Disposed event also triggers, clears the source. Messages are
 * ordered by the tab order of their bound controls when the container has a parent form, reduced
 * to one per source and property, and joined with blank lines.
 */
namespace Garvanex.Controls.Helpers {
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Infrastructure.Bindings;
    using Infrastructure.Utililities.Controls;
    using Properties;

    /// <summary>
    ///     Informs of validation results of given datasource in UI.
    /// </summary>
    public class ValidationErrorUiInformer : IDisposable {
        private readonly ContainerControl _containerControl;
        private object _dataSource;


        public ValidationErrorUiInformer(ContainerControl containerControl) {
            _containerControl = containerControl;
            _containerControl.Disposed += _containerControl_Disposed;
        }


        public object DataSource {
            get { return _dataSource; }
            set {
                // Reassigning the same source returns early, so the handler is never attached
                // twice.
                if (Equals(_dataSource, value))
                    return;

                // Unsubscribe from error source
                var source = _dataSource as IErrorSource;
                if (source != null)
                    source.ValidationError -= ErrorSourceValidationError;

                _dataSource = value;

                // Subscribe to error source
                source = _dataSource as IErrorSource;
                if (source != null)
                    source.ValidationError += ErrorSourceValidationError;
            }
        }

        public void Dispose() {
            // Unsubscribe from error source
            DataSource = null;
        }

        /// <summary>
        /// Disposing the container detaches the handler from the source.
        /// </summary>
        private void _containerControl_Disposed(object sender, EventArgs e) {
            Dispose();
        }

        private void ErrorSourceValidationError(object sender, EventArgs e) {
            var source = (IErrorSource)sender;
            // No validation result means no dialog.
            if (source.LastValidationResult == null)
                return;
            Form form = _containerControl.ParentForm;
            // With a parent form, errors follow the order of the controls bound to their
            // properties. Without one, they sort by source, then by property name.
            var orderedErrors = (form != null
                    ? source.LastValidationResult.ValidationErrors.OrderBy(x => form.Controls.FindControlBoundToProperty(x.Source, x.PropertyName), UiGlobals.Comparers.DefaultControlTabOrderComparer)
                    : source.LastValidationResult.ValidationErrors.OrderBy(x => x.Source).ThenBy(x => x.PropertyName));

            // GroupBy keeps the order in which each group first appears, so the first message for
            // each source and property pair survives in sorted order.
            string message = string.Join(
                Environment.NewLine + Environment.NewLine,
                orderedErrors
                    // Remove duplicites.
                    .GroupBy(x => new { x.Source, x.PropertyName })
                    .Select(x => x.First())
                    .Select(x => x.Message));

            // A list with no errors gives an empty message, and no dialog is shown.
            if (string.IsNullOrEmpty(message))
                return;

            // Show message
            _containerControl.SafeInvoke(
                () => DialogUtils.ShowError(
                    message,
                    Resources.ValidationErrorUiInformer_ErrorSourceValidationError_Header,
                    Resources.ValidationErrorUiInformer_ErrorSourceValidationError_Caption));
        }
    }
}
