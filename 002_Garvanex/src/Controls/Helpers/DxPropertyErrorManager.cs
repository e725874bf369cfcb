/*
 * Shows validation errors from a data source on the controls of a container through DevExpress
 * error providers. Setting DataSource unhooks the old source and disposes every provider. It then
 * registers the new object and, when auto-population is on and the object is an IErrorSource, the
 * data object sources it reports, creating one DXErrorProvider per distinct accepted source.
 * Validated events refresh every provider, and ValidationError events also move focus to the first
 * control in error by tab order. Disposing the container, or calling Dispose, clears DataSource,
 * which releases the event handlers and providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Garvanex.Controls.Helpers
{
    public class DxPropertyErrorManager : IDisposable
    {
        private readonly ContainerControl _containerControl;
        /// <summary>
        /// Registered sources; a source the set already holds does not get a second provider.
        /// </summary>
        private readonly ISet<DataObjectSource> _dataObjectSources;
        /// <summary>
        /// Holds one provider per entry of _dataObjectSources, created in AddDataObjectSource and
        /// disposed in AssignDataSource.
        /// </summary>
        private readonly List<DXErrorProvider> _errorProviders;
        private object _dataSource;
        /// <summary>
        /// When set, only sources it accepts get a provider, the root data source included.
        /// </summary>
        private Func<DataObjectSource, bool> _dataObjectSourceSelector;
        private bool _autoPopulateDataObjectSources = true;

        public DxPropertyErrorManager(ContainerControl containerControl)
        {
            _containerControl = containerControl;
            _errorProviders = new List<DXErrorProvider>();
            _dataObjectSources = new HashSet<DataObjectSource>();
            containerControl.Disposed += containerControl_Disposed;
        }

        /// <param name="autoPopulateDataObjectSources">Automatically populates the data object sources from the IErrorSource. Default: true</param>
        public DxPropertyErrorManager(ContainerControl containerControl, bool autoPopulateDataObjectSources)
            : this(containerControl)
        {
            _autoPopulateDataObjectSources = autoPopulateDataObjectSources;
        }

        public DxPropertyErrorManager(ContainerControl containerControl, Func<DataObjectSource, bool> dataObjectSourceSelector)
            : this(containerControl)
        {
            _dataObjectSourceSelector = dataObjectSourceSelector;
        }

        public bool AutoPopulateDataObjectSources
        {
            get { return _autoPopulateDataObjectSources; }
            set
            {
                // Turning the flag on rebuilds the providers from the current data source through
                // AssignDataSource, which re-adds only the root source; turning it off leaves
                // existing providers in place.
                if (_autoPopulateDataObjectSources == value) return;
                _autoPopulateDataObjectSources = value;
                if (value) AssignDataSource(_dataSource);
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // The reset comes first, so no source from a previous data source survives.
                AssignDataSource(value);

                if (_autoPopulateDataObjectSources)
                {
                    var errorSource = value as IErrorSource;
                    if (errorSource != null)
                    {
                        foreach (var dataObjectSource in errorSource.GetDataObjectSources())
                        {
                            AddDataObjectSource(dataObjectSource);
                        }
                    }
                }

                // Refresh runs last so the new providers show current errors.
                Refresh();
            }
        }

        public void Dispose()
        {
            // Assigning null unhooks the events and disposes every provider without adding a new
            // one.
            DataSource = null;
        }

        private void containerControl_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void AssignDataSource(object dataSource)
        {
            // Handlers are detached from the outgoing source before the field is overwritten;
            // afterwards no reference to it would remain to detach them.
            if (_dataSource is IErrorSource)
            {
                ((IErrorSource)_dataSource).ValidationError -= ErrorSourceValidationError;
                ((IErrorSource)_dataSource).Validated -= ErrorSourceValidated;
            }

            _dataSource = dataSource;
            _dataObjectSources.Clear();
            foreach (var errorProvider in _errorProviders)
            {
                errorProvider.Dispose();
            }
            _errorProviders.Clear();

            var errorSource = _dataSource as IErrorSource;
            if (errorSource != null)
            {
                errorSource.ValidationError += ErrorSourceValidationError;
                errorSource.Validated += ErrorSourceValidated;
            }

            // The data source itself is registered first even when it is not an IErrorSource; a
            // null source adds nothing.
            if (dataSource != null)
            {
                AddDataObjectSource(new DataObjectSource(dataSource));
            }
        }

        public void AddDataObjectSource(DataObjectSource dataObjectSource)
        {
            // A source the selector rejects is dropped without a provider.
            if (_dataObjectSourceSelector != null && !_dataObjectSourceSelector(dataObjectSource)) return;
            var isAdded = _dataObjectSources.Add(dataObjectSource);
            if (isAdded)
            {
                _errorProviders.Add(new DXErrorProvider(_containerControl)
                {
                    DataSource = dataObjectSource.DataSource,
                    DataMember = dataObjectSource.DataMember,
                });
            }
        }

        private void ErrorSourceValidated(object sender, EventArgs e)
        {
            Refresh();
        }

        public void Refresh()
        {
            foreach (var errorProvider in _errorProviders)
            {
                errorProvider.RefreshControls();
            }
        }

        private void ErrorSourceValidationError(object sender, EventArgs e)
        {
            var controlsWithError = new List<Control>();
            foreach (var errorProvider in _errorProviders)
            {
                errorProvider.RefreshControls();
                var controls = errorProvider.GetControlsWithError().ToList();
                controlsWithError.AddRange(controls);
            }

            // With no control in error, focus stays where it is.
            if (!controlsWithError.Any()) return;

            // After sorting by tab order, index 0 is the first control in error that the user
            // would reach.
            controlsWithError.Sort(UiGlobals.Comparers.DefaultControlTabOrderComparer);
            controlsWithError[0].Focus();
        }
    }
}
