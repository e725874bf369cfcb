/*
 * Form that hosts one user control as a dialog, sizes and borders itself from that control, and
 * wires itself to the control's dialog view model. The Control setter stores the control once,
 * lays it out and calls Bind; Load calls Bind again, and _bound limits binding to one run. Closing
 * takes one of two paths. When the user closes the form, the view model is asked first and told
 * afterwards. When the view model closes, ViewModelClosed closes the form without asking again.
 * Keys go first to the hosted control, then to the base form, then Enter and Escape go to the
 * dialog buttons.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;

using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Controls;

using Screen = System.Windows.Forms.Screen;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    ///     This window can host any user control.
    /// </summary>
    /// <remarks>
    ///     http://www.codeproject.com/Articles/2422/Changing-Fonts-and-Sizing-Issues-on-Localization-o
    /// </remarks>
    public partial class ViewDialog : GarvanexXtraForm, IDialogView, IView, IDefaultDialogResultProvider
    {
        private Control _control;
        private IDefaultDialogResultProvider _defaultDialogResultProvider;
        private IDialogView _dialogView;
        private IView _displayView;
        /// <summary>
        /// Set when the view model closed itself; OnClosing then skips RequestClose, and
        /// OnFormClosed skips Close(false).
        /// </summary>
        private bool _isCloseInitiated;
        private bool _bound;
        /// <summary>
        /// True while OnFormClosed calls DialogViewModel.Close, so a Closed event raised from that
        /// call does not close the form again.
        /// </summary>
        private bool _isClosing;

        public ViewDialog()
        {
            this.InitializeComponent();
            this.Icon = Garvanex.Controls.UiGlobals.DefaultDialogIcon;
            // The Disposed handler releases the bindings and the Closed subscription.
            this.Disposed += this.ViewDialog_Disposed;
            this.Load += this.ViewDialog_Load;
            this.SizeChanged += this.ViewDialog_SizeChanged;
        }

        void ViewDialog_SizeChanged(object sender, EventArgs e)
        {
        }

        private void ViewDialog_Load(object sender, EventArgs e)
        {
            this.Bind();
        }

        /// <summary>
        /// Read only by OnLoad when StartPosition is CenterScreen; null falls back to the screen
        /// holding the form.
        /// </summary>
        public Screen TargetScreen { get; set; }

        /// <summary>
        ///     Gets or (once) sets the control being hosted.
        /// </summary>
        public Control Control
        {
            get
            {
                return _control;
            }
            set
            {
                using (this.NoLayout(true))
                {
                    // Any second assignment throws, even with the same control.
                    if (_control != null)
                        throw new InvalidOperationException("The control cannot be set more than one time.");

                    _control = value;

                    // Each interface is optional; a field stays null when the control does not
                    // implement it.
                    _displayView = _control as IView;

                    _dialogView = _control as IDialogView;
                    if (_dialogView != null)
                        this.DialogViewModel = _dialogView.DialogViewModel;

                    _defaultDialogResultProvider = _control as IDefaultDialogResultProvider;

                    var size = _control.Size;
                    var initializeView = _control as IInitializeView;
                    if (initializeView != null)
                    {
                        // The largest client size that fits the working area: a 1920x1040 area
                        // with borders adding 16x39 gives 1904x1001.
                        var screenSize = Screen.FromControl(this).WorkingArea.Size;
                        var extraSize = this.Size - this.ClientSize;
                        var maxSize = screenSize - extraSize;
                        initializeView.InitializeView(size, maxSize);
                    }

                    // Read after InitializeView, so any resize it made is used.
                    this.ClientSize = _control.Size;

                    // Three sizing modes. An AutoSize control makes the form grow and shrink with
                    // it, with a fixed border. Equal, non-empty minimum and maximum sizes make the
                    // form fixed-size. Otherwise the form is sizable, and its client limits are
                    // copied from the control's limits that are set.
                    if (_control.AutoSize)
                    {
                        _control.Dock = DockStyle.Fill;
                        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                        this.AutoSize = true;
                        this.SizeGripStyle = SizeGripStyle.Hide;
                        this.FormBorderStyle = FormBorderStyle.FixedSingle;
                        this.MaximizeBox = false;
                    }
                    else if (_control.MinimumSize.IsEmpty == false
                        && _control.MaximumSize.IsEmpty == false
                        && _control.MinimumSize == _control.MaximumSize)
                    {
                        _control.Dock = DockStyle.Fill;
                        this.SizeGripStyle = SizeGripStyle.Hide;
                        this.FormBorderStyle = FormBorderStyle.FixedSingle;
                        this.MaximizeBox = false;
                    }
                    else
                    {
                        _control.Dock = DockStyle.Fill;

                        if (_control.MinimumSize.IsEmpty == false)
                        {
                            this.MinimumClientSize = _control.MinimumSize;
                        }

                        if (!_control.MaximumSize.IsEmpty)
                        {
                            this.MaximumClientSize = _control.MaximumSize;
                        }

                        this.SizeGripStyle = SizeGripStyle.Show;
                        this.FormBorderStyle = FormBorderStyle.Sizable;
                        this.MaximizeBox = true;
                    }

                    // Parented only after Dock is set, so the first layout already fills the form.
                    _control.Parent = this;

                    if (_dialogView != null)
                    {
                        this.AcceptButton = _dialogView.AcceptButton;
                        this.CancelButton = _dialogView.CancelButton;
                    }
                    // Binding can run here before Load; the Load call then returns early because
                    // of _bound.
                    Bind();
                }
            }
        }

        private void Bind()
        {
            if (IsDisposed)
                return;
            if (_bound)
                return;
            _bound = true;

            // Binding needs both a control that implements IView and a view model.
            if (_displayView != null && this.DialogViewModel != null)
            {
                var bm = this.DialogViewModel.IconBitmap;
                if (bm != null)
                {
                    // The icon wrapper is registered with ControlBindings, which is disposed when
                    // the form is.
                    var u = new BitmapIcon(bm);
                    this.ControlBindings.Register(u);
                    Icon = u.Icon;
                }

                this.Text = this.DialogViewModel.Caption;

                // SynchronizationContext.Current is read at binding time, on the UI thread, and
                // used by the change handlers.
                var uiContext = SynchronizationContext.Current;
                // CanClose drives the close box and Caption the title, both for as long as the
                // bindings live.
                this.ControlBindings.AddActionPropertyBinding(this, this.DialogViewModel, x => x.CanClose,
                    (dialog, b) => Helpers.Post(uiContext, () => dialog.CloseBox = b));
                this.ControlBindings.AddActionPropertyBinding(this, this.DialogViewModel, x => x.Caption,
                    (dialog, s) => Helpers.Post(uiContext, () => dialog.Text = s));

                // Removed again in ViewDialog_Disposed.
                this.DialogViewModel.Closed += this.ViewModelClosed;
            }
        }

        /// <summary>
        /// Copied from the view model in OnFormClosed; stays at its default when there is no view
        /// model.
        /// </summary>
        public ViewDialogResult Result { get; private set; }

        string IDefaultDialogResultProvider.Id
        {
            get
            {
                // These members forward to the hosted control; without one, Id is null and
                // IsBypass is false.
                if (_defaultDialogResultProvider != null)
                    return _defaultDialogResultProvider.Id;
                return null;
            }
        }

        bool IDefaultDialogResultProvider.IsBypass
        {
            get
            {
                return _defaultDialogResultProvider != null && _defaultDialogResultProvider.IsBypass;
            }
        }

        DialogResult IDefaultDialogResultProvider.DialogResult
        {
            get { return _defaultDialogResultProvider.DialogResult; }
        }

        bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
        {
            return _defaultDialogResultProvider.Apply(dialogResult);
        }

        /// <summary>
        ///     Gets the user control's view-model.
        /// </summary>
        public object ViewModel
        {
            get
            {
                if (_dialogView == null)
                    return null;
                return _dialogView.DialogViewModel;
            }
            set { }
        }

        public IDialogViewModel DialogViewModel { get; private set; }

        private void ViewDialog_Disposed(object sender, EventArgs e)
        {
            this.ControlBindings.Dispose();

            if (this.DialogViewModel != null)
            {
                this.DialogViewModel.Closed -= this.ViewModelClosed;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The control gets the first chance at every key; returning true marks the key handled
            // and stops the steps below.
            var inputEventPerformer = _control as IInputEventPerformer;
            if (inputEventPerformer != null)
            {
                var e = new KeyEventArgs(keyData);
                if (inputEventPerformer.CanPerformOnKeyDown(e))
                {
                    inputEventPerformer.PerformOnKeyDown(e);
                    return true;
                }
            }

            if (base.ProcessCmdKey(ref msg, keyData))
                return true;

            if (_dialogView == null)
                return false;

            // keyData includes modifiers, so Shift+Enter does not equal Keys.Enter and is not
            // turned into an accept click.
            if (keyData == Keys.Enter)
            {
                var accept = _dialogView.AcceptButton;
                if (accept != null)
                {
                    accept.PerformClick();
                    return true;
                }
            }

            if (keyData == Keys.Escape)
            {
                var cancel = _dialogView.CancelButton;
                if (cancel != null)
                {
                    cancel.PerformClick();
                    return true;
                }
            }

            return false;
        }

        private void ViewModelClosed(object sender, EventArgs e)
        {
            // Ignored while OnFormClosed is itself closing the view model.
            if (_isClosing)
                return;
            // System forms have a strange way of handling dialog results.
            // Instead of setting DialogResult directly, the form is closed
            // with the result. Therefore the OnClosing method cannot cancel
            // the close. The code then sets the result within ShowDialog by
            // looking at the DialogResult of the form.

            _isCloseInitiated = true;
            // The flag set just above tells the close handlers that the view model is already
            // closed.
            this.Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_control == null)
                return;

            // The form is centred here so that TargetScreen can choose the monitor.
            if (this.StartPosition == FormStartPosition.CenterScreen)
            {
                var screen = this.TargetScreen ?? Screen.FromControl(this);
                this.Location = GetCenteredLocation(this, screen);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogViewModel != null)
            {
                // Only a user-initiated close asks the view model; a Cancel from it keeps the form
                // open, and base.OnClosing still runs with that result.
                if (!_isCloseInitiated)
                {
                    var closingEventArgs = new ClosingEventArgs(false);
                    this.DialogViewModel.RequestClose(closingEventArgs);
                    if (closingEventArgs.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }

            base.OnClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.DialogViewModel != null)
            {
                _isClosing = true;
                try
                {
                    // The result is copied even when the view model closed itself.
                    if (!_isCloseInitiated)
                    {
                        this.DialogViewModel.Close(false);
                    }
                }
                finally
                {
                    _isClosing = false;
                }
                this.Result = this.DialogViewModel.Result;
            }

            base.OnFormClosed(e);
        }

        /// <summary>
        /// 	I <a href="http://stackoverflow.com/questions/5079165/get-on-which-screen-a-form-is-open" target="_blank">expect</a> this to be included with WinForms.
        /// </summary>
        /// <param name="bounds"></param>
        /// <returns></returns>
        public static Screen GetScreen(Rectangle bounds)
        {
            // The primary screen wins whenever the bounds touch it; otherwise the first screen
            // whose working area intersects is returned, and the primary screen when none does.
            if (Screen.PrimaryScreen.WorkingArea.IntersectsWith(bounds))
            {
                return Screen.PrimaryScreen;
            }

            foreach (var screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(bounds))
                {
                    return screen;
                }
            }

            return Screen.PrimaryScreen;
        }

        public static Point GetCenteredLocation(Form form, Screen screen)
        {
            // A working area from (0,0) to (1920,1040) and a 600x400 form give centre (960,520)
            // and location (660,320); the integer division truncates odd sizes.
            var center = new Point(
                (screen.WorkingArea.Left + screen.WorkingArea.Right) / 2,
                (screen.WorkingArea.Top + screen.WorkingArea.Bottom) / 2);

            return new Point(
                center.X - form.Width / 2,
                center.Y - form.Height / 2);
        }

        /// <summary>
        /// These return the form's own buttons, which the Control setter copies from the hosted
        /// control.
        /// </summary>
        IButtonControl IDialogView.AcceptButton
        {
            get { return this.AcceptButton; }
        }

        IButtonControl IDialogView.CancelButton
        {
            get { return this.CancelButton; }
        }
    }
}
