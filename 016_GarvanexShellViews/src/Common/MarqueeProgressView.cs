/*
 * Shows a wait dialog: a marquee bar whose title follows the view model's MarqueeText through a
 * property binding, and a Cancel button bound to the view model's CancelCommand. The Cancel button
 * is also the dialog's cancel button.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views
{
    /// <summary>
    /// Shows a MarqueeProgressViewModel: its text on a running bar and a Cancel button.
    /// </summary>
    public class MarqueeProgressView : GarvanexXtraView, IDialogView
    {
        private GarvanexMarqueeProgressbar _marquee;
        private GarvanexSimpleButton _cancel;
        private Panel _footer;

        public MarqueeProgressView()
        {
            InitializeComponent();
            _cancel.Text = "Cancel";
            ViewModelType = typeof(MarqueeProgressViewModel);
        }

        private MarqueeProgressViewModel MarqueeProgressViewModel
        {
            get { return (MarqueeProgressViewModel)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return MarqueeProgressViewModel; }
        }

        public IButtonControl AcceptButton
        {
            // There is no accept button; the wait ends through Cancel or when the code that shows
            // the dialog closes it.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancel; }
        }

        protected override void BindViewModel()
        {
            // Both bindings are made on every bind and all are removed by ControlBindings.Clear on
            // unbind.
            ControlBindings.AddBinding(_marquee, x => x.Text, MarqueeProgressViewModel, x => x.MarqueeText);
            ControlBindings.AddCommandBinding(_cancel, MarqueeProgressViewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// ShowTitle makes the bar draw its Text, which is the bound MarqueeText; the 12-pixel
        /// padding keeps the bar and the footer off the edges.
        /// </summary>
        private void InitializeComponent()
        {
            _marquee = new GarvanexMarqueeProgressbar();
            _cancel = new GarvanexSimpleButton();
            _footer = new Panel();
            ((System.ComponentModel.ISupportInitialize)_marquee.Properties).BeginInit();
            _footer.SuspendLayout();
            SuspendLayout();

            _marquee.Dock = DockStyle.Top;
            _marquee.Name = "_marquee";
            _marquee.Properties.ShowTitle = true;
            _marquee.Height = 24;

            _cancel.Dock = DockStyle.Right;
            _cancel.Name = "_cancel";
            _cancel.Width = 90;

            _footer.Controls.Add(_cancel);
            _footer.Dock = DockStyle.Bottom;
            _footer.Height = 30;
            _footer.Name = "_footer";

            Controls.Add(_marquee);
            Controls.Add(_footer);
            Name = "MarqueeProgressView";
            Padding = new Padding(12);
            Size = new System.Drawing.Size(400, 100);

            ((System.ComponentModel.ISupportInitialize)_marquee.Properties).EndInit();
            _footer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
