/*
 * Holds one view model object and ties binding to it to the control's handle lifetime. Setting
 * ViewModel unbinds the old model, stores the new one, raises ViewModelChanged and binds the new
 * model, all with redraw and layout suspended. Binding runs only when a handle exists and a model
 * is set. A model assigned before the handle exists is therefore bound in OnLoad, and destroying
 * the handle unbinds it. Subclasses put their work in BindViewModel and UnbindViewModel, which sit
 * between the Binding/Bound and Unbinding/Unbound events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Controls.Controls
{
    public class GarvanexView : GarvanexUserControl
    {
        private IContainer components;

        public GarvanexView()
        {
            InitializeComponent();
        }

        public Type ViewModelType { get; protected set; }

        object _viewModel;
        public bool IsBound { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ViewModel
        {
            get { return _viewModel; }
            set
            {
                // An equal or identical value is a no-op, so no events fire.
                if (Equals(value, _viewModel))
                    return;

                // Null is always accepted, and a null ViewModelType turns the check off. For
                // example, if ViewModelType is Foo and a Bar is assigned, this throws before
                // anything is unbound, so the old model stays bound.
                if (ViewModelType != null && value != null && !ViewModelType.IsInstanceOfType(value))
                    throw new Exception(string.Format("Unsupported type {0}. Expected type {1}", value.GetType(), ViewModelType));

                using (this.NoRedraw())
                using (this.NoLayout(true))
                {
                    // Unbinding reads _viewModel, so it has to run before the field is
                    // overwritten.
                    UnbindViewModelInternal();
                    _viewModel = value;
                    OnViewModelChanged();
                    BindViewModelInternal();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binds a model that was assigned while no handle existed.
            BindViewModelInternal();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unbinding runs after the base handler, while _viewModel is still set.
            UnbindViewModelInternal();
        }

        void BindViewModelInternal()
        {
            // Without a handle or a model this returns at once, and IsBound keeps its old value.
            if (!IsHandleCreated || _viewModel == null)
                return;

            using (this.NoRedraw())
            using (this.NoLayout(true))
            {
                OnViewModelBinding();
                BindViewModel();
                // IsBound turns true only after the subclass's BindViewModel returns, before
                // ViewModelBound fires.
                IsBound = true;
                OnViewModelBound();
            }
        }

        void UnbindViewModelInternal()
        {
            if (!IsHandleCreated || _viewModel == null)
                return;

            using (this.NoRedraw())
            using (this.NoLayout(true))
            {
                OnViewModelUnbinding();
                UnbindViewModel();
                // IsBound is cleared before ViewModelUnbound fires, so handlers already see the
                // view as unbound.
                IsBound = false;
                OnViewModelUnbound();
            }
        }

        /// <summary>
        /// Both hooks do nothing by default; subclasses override them to attach and detach their
        /// bindings.
        /// </summary>
        protected virtual void BindViewModel() { }
        protected virtual void UnbindViewModel() { }

        public event EventHandler ViewModelUnbound;
        protected virtual void OnViewModelUnbound()
        {
            // Copying to a local keeps an unsubscribe between the null check and the call from
            // making the handler null.
            var handler = ViewModelUnbound;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ViewModelBound;
        protected virtual void OnViewModelBound()
        {
            var handler = ViewModelBound;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ViewModelBinding;
        protected virtual void OnViewModelBinding()
        {
            var handler = ViewModelBinding;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ViewModelUnbinding;
        protected virtual void OnViewModelUnbinding()
        {
            var handler = ViewModelUnbinding;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler ViewModelChanged;
        protected virtual void OnViewModelChanged()
        {
            var handler = ViewModelChanged;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
