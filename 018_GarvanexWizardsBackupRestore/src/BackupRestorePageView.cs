/*
 * Serves as the base for every page of the backup and restore wizard. It builds a bottom footer
 * with four buttons laid out right to left. At bind time it shows Previous, Next and Cancel
 * according to three flags and binds them to the wizard view model. Derived pages clear the flags
 * in their constructors, add their own controls to the inherited panel and bind the Exit button
 * themselves. Unbinding clears all control bindings at once.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// A page of the backup and restore wizard: the page's own controls in the panel, and a footer
    /// with Previous, Next and Cancel bound to the wizard's commands, and an Exit button that each
    /// page binds. A page hides the
    /// buttons it has no use for.
    /// </summary>
    public class BackupRestorePageView : PageView
    {
        protected GarvanexViewFooterControl _footer;
        protected FlowLayoutPanel _buttons;
        protected GarvanexSimpleButton _previous;
        protected GarvanexSimpleButton _next;
        protected GarvanexSimpleButton _cancel;
        protected GarvanexSimpleButton _exit;

        public BackupRestorePageView()
        {
            // The flags default to true here. Derived constructors run afterwards and turn off the
            // buttons their page lacks, and BindViewModel reads the flags later.
            IsCancelVisible = true;
            IsNextVisible = true;
            IsPreviousVisible = true;

            _footer = new GarvanexViewFooterControl();
            _buttons = new FlowLayoutPanel();
            _previous = new GarvanexSimpleButton();
            _next = new GarvanexSimpleButton();
            _cancel = new GarvanexSimpleButton();
            _exit = new GarvanexSimpleButton();

            _footer.SuspendLayout();
            SuspendLayout();

            _footer.Dock = DockStyle.Bottom;
            _footer.Height = 44;
            _footer.Name = "_footer";
            _footer.Panel.Controls.Add(_buttons);

            _buttons.Dock = DockStyle.Fill;
            // With right-to-left flow the first control added sits at the right edge: Close is
            // rightmost, then Cancel, Next and Back.
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Padding = new Padding(6);
            _buttons.Name = "_buttons";
            _buttons.Controls.Add(_exit);
            _buttons.Controls.Add(_cancel);
            _buttons.Controls.Add(_next);
            _buttons.Controls.Add(_previous);

            InitButton(_previous, "_previous", "< Back");
            InitButton(_next, "_next", "Next >");
            InitButton(_cancel, "_cancel", "Cancel");
            InitButton(_exit, "_exit", "Close");

            Controls.Add(_footer);
            // WinForms docks controls starting from the last index, so the footer at the end of
            // the collection is docked first and claims the bottom before the filled panel takes
            // the rest.
            Controls.SetChildIndex(_footer, Controls.Count - 1);

            _footer.ResumeLayout(false);
            ResumeLayout(false);
        }

        [DefaultValue(true)]
        public bool IsCancelVisible { get; set; }

        [DefaultValue(true)]
        public bool IsNextVisible { get; set; }

        [DefaultValue(true)]
        public bool IsPreviousVisible { get; set; }

        protected BackupRestoreViewModel BackupRestoreViewModel
        {
            get { return (BackupRestoreViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            _previous.Visible = IsPreviousVisible;
            _next.Visible = IsNextVisible;
            _cancel.Visible = IsCancelVisible;

            // A hidden button gets no command binding at all.
            if (IsPreviousVisible)
                ControlBindings.AddCommandBinding(_previous, BackupRestoreViewModel, x => x.PreviousCommand);
            if (IsNextVisible)
                ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel, x => x.NextCommand);
            if (IsCancelVisible)
                ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel, x => x.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            // Clearing before the base runs removes every binding, including those derived pages
            // added, so pages need not undo their own.
            ControlBindings.Clear();
            base.UnbindViewModel();
        }

        private static void InitButton(GarvanexSimpleButton button, string name, string text)
        {
            button.Name = name;
            button.Text = text;
            button.Size = new System.Drawing.Size(90, 26);
        }
    }
}
