/*
 * Base view for each wizard page. It lays out a title, a content panel for subclasses and a row of
 * Back, Next, Cancel, Finish and Help buttons, and keeps them in step with a SetupWizardViewModel.
 * Binding records the page kind from the current display step, subscribes to PropertyChanged and
 * refreshes once. Any later property change reruns RefreshPage, which sets the title, lets the
 * subclass copy values through RefreshContent and updates the buttons. While it runs, IsRefreshing
 * is true so subclass handlers can tell these updates from user input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings.Commands;

using Install.Bootstrapper.Properties;
using Install.Bootstrapper.SetupWizard;

namespace Install.Bootstrapper.Views
{
    /// <summary>
    /// A page of the setup wizard: the page's title, its content and the wizard's buttons. Every
    /// change of the wizard refreshes the page from it; the buttons show while their command exists
    /// and are enabled while it can execute.
    /// </summary>
    public class SetupPageView : GarvanexXtraView
    {
        private readonly Label _title;
        private readonly Button _back;
        private readonly Button _next;
        private readonly Button _cancel;
        private readonly Button _finish;
        private readonly Button _help;
        private bool _refreshing;

        public SetupPageView()
        {
            ViewModelType = typeof(SetupWizardViewModel);
            Size = new Size(640, 440);

            Content = new Panel {Dock = DockStyle.Fill, Padding = new Padding(16, 8, 16, 8)};
            // RightToLeft flow puts the first button added at the right edge, so Cancel ends up
            // rightmost and Help leftmost.
            var buttons = new FlowLayoutPanel {Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 44, Padding = new Padding(8)};
            _title = new Label {Name = "_title", Dock = DockStyle.Top, Height = 48, Padding = new Padding(16, 12, 16, 0), Font = new Font(Font.FontFamily, 14f, FontStyle.Bold)};

            _cancel = AddButton(buttons, "_cancel", Resources.SetupWizardPage_Cancel, x => x.CancelCommand);
            _finish = AddButton(buttons, "_finish", Resources.SetupWizardPage_Finish, x => x.ExitCommand);
            _next = AddButton(buttons, "_next", Resources.SetupWizardPage_Next, x => x.NextCommand);
            _back = AddButton(buttons, "_back", Resources.SetupWizardPage_Back, x => x.PreviousCommand);
            _help = AddButton(buttons, "_help", Resources.SetupWizardPage_Help, x => x.HelpCommand);

            // Content is added first so the bottom and top bars are docked before it and the fill
            // panel gets the space between them.
            Controls.Add(Content);
            Controls.Add(buttons);
            Controls.Add(_title);
        }

        protected Panel Content { get; private set; }

        protected SetupWizardViewModel SetupWizardViewModel
        {
            get { return (SetupWizardViewModel)ViewModel; }
        }

        /// <summary>The page this view shows, taken when the view is bound.</summary>
        protected SetupWizardStepViewKind Kind { get; private set; }

        /// <summary>True while the page copies the wizard's values into its controls.</summary>
        protected bool IsRefreshing
        {
            get { return _refreshing; }
        }

        protected override void BindViewModel()
        {
            // When DisplayStep is not a SetupWizardStep, Kind keeps its previous value.
            var step = SetupWizardViewModel.DisplayStep as SetupWizardStep;
            if (step != null)
                Kind = step.Kind;
            SetupWizardViewModel.PropertyChanged += ViewModel_PropertyChanged;
            RefreshPage();
        }

        protected override void UnbindViewModel()
        {
            SetupWizardViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        /// <summary>Copies the wizard's values into the page; overrides add their controls.</summary>
        protected virtual void RefreshContent()
        {
        }

        protected virtual string GetTitle()
        {
            return GetPageText("Title");
        }

        /// <summary>The page's text of the given part from the resources, e.g. SetupWizardPage_Completed_Text.</summary>
        protected string GetPageText(string part)
        {
            // For example, Kind Completed and part Title give SetupWizardPage_Completed_Title; a
            // missing key yields an empty string, not null.
            return Resources.ResourceManager.GetString(string.Format("SetupWizardPage_{0}_{1}", Kind, part), Resources.Culture) ?? string.Empty;
        }

        protected void RefreshPage()
        {
            if (ViewModel == null) return;
            // The flag is cleared in finally so an exception in GetTitle or RefreshContent cannot
            // leave the handlers muted.
            _refreshing = true;
            try
            {
                _title.Text = GetTitle();
                RefreshContent();
                RefreshButton(_back, SetupWizardViewModel.PreviousCommand);
                RefreshButton(_next, SetupWizardViewModel.NextCommand);
                RefreshButton(_cancel, SetupWizardViewModel.CancelCommand);
                RefreshButton(_finish, SetupWizardViewModel.ExitCommand);
                RefreshButton(_help, SetupWizardViewModel.HelpCommand);
            }
            finally
            {
                _refreshing = false;
            }
        }

        private static void RefreshButton(Button button, ICommand command)
        {
            button.Visible = command != null;
            // A null command hides the button; an existing one is shown and enabled only while
            // CanExecute(null) is true.
            button.Enabled = command != null && command.CanExecute(null);
        }

        private Button AddButton(Control parent, string name, string text, Func<SetupWizardViewModel, ICommand> command)
        {
            var button = new Button {Name = name, Text = text, AutoSize = true, MinimumSize = new Size(88, 28)};
            // The command is looked up at click time, not when the button is built, so the view
            // model's current command is the one executed.
            button.Click += (s, e) =>
                {
                    if (ViewModel == null) return;
                    ICommand c = command(SetupWizardViewModel);
                    if (c != null)
                        c.Execute(null);
                };
            parent.Controls.Add(button);
            return button;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes raised off the UI thread are queued to the control's thread with
            // BeginInvoke, without waiting; UI-thread changes refresh at once.
            if (InvokeRequired)
                BeginInvoke(new Action(RefreshPage));
            else
                RefreshPage();
        }
    }
}
