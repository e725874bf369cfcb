/*
 * Base user control that sets font auto-scaling and owns a component container, which it disposes
 * with itself. Its ControlBindings are fetched from ControlBindingManager.Default, keyed by this
 * control, on first access.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Base user control.
    /// </summary>
    public class GarvanexUserControl : UserControl
    {
        private readonly Lazy<ControlBindings> _bindingManager;
        private IContainer components;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public GarvanexUserControl()
        {
            InitializeComponent();
            // The lookup waits until a subclass first reads ControlBindings, not at construction,
            // and its result is reused after that.
            _bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);
        }

        protected ControlBindings ControlBindings
        {
            get { return _bindingManager.Value; }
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
