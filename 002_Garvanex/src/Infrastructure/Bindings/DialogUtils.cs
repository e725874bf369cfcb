/*
 * Shows forms and view controls modally, resolving an owner window from the currently active form.
 * Before each dialog it raises the static DialogShowing event, whose handlers can cancel the
 * dialog or replace its owner. After the dialog, whether it was shown or cancelled, it raises
 * DialogProcessed. A non-Normal window state is stored on the form as an attached property and
 * applied when the form loads. View controls are wrapped in a ViewDialog built from DialogOptions.
 * The message-box helpers fill a GarvanexMessageBoxViewModel, show it through ShowDialogView and
 * return the DialogResult recorded on that view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Views;
using DevExpress.Data.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    public static class DialogUtils
    {
        /// <summary>
        /// Key of the attached property that carries the requested window state from ShowDialog to
        /// form_Load.
        /// </summary>
        const string WindowStateAttachedProperty = "WindowState";

        public static event EventHandler<DialogShowingEventArgs> DialogShowing;

        public static event EventHandler<DialogProcessedEventArgs> DialogProcessed;
        
        /// <summary>
        /// Handlers may set Cancel to skip showing the form, or assign Owner to change or clear the
        /// parent that ShowDialog will use.
        /// </summary>
        public class DialogShowingEventArgs : CancelEventArgs
        {
            public DialogShowingEventArgs(Form form)
            {
                Form = form;
            }
            
            public Form Form { get; private set; }
            
            public IWin32Window Owner { get; set; }
        }

        public class DialogProcessedEventArgs : EventArgs
        {
            public DialogProcessedEventArgs(Form form, bool shown)
            {
                Form = form;
                IsShown = shown;
            }

            public Form Form { get; private set; }

            public bool IsShown { get; private set; }
        }

        /// <summary>
        /// Both events are raised with a null sender because the class is static. If the dialog is
        /// cancelled, the method still raises DialogProcessed, with IsShown false, and returns
        /// whatever DialogResult the form already holds.
        /// </summary>
        public static DialogResult ShowDialog(Form form, FormWindowState windowState = FormWindowState.Normal)
        {
            var activeForm = FindActiveForm();

            var showingArgs = new DialogShowingEventArgs(form) { Owner = activeForm };
            OnDialogShowing(showingArgs);
            if (!showingArgs.Cancel)
            {
                if (windowState != FormWindowState.Normal)
                {
                    // The state is stored on the form rather than assigned here; form_Load reads
                    // it and sets WindowState when the form loads.
                    AttachedProperty.SetAttachedProperty(form, WindowStateAttachedProperty, windowState);
                    form.Load += form_Load;
                }

                if (showingArgs.Owner != null)
                {
                    form.ShowDialog(showingArgs.Owner);
                }
                else
                {
                    // With no owner there is no parent to centre on, so CenterParent is changed to
                    // CenterScreen; other start positions are left as they are.
                    if (form.StartPosition == FormStartPosition.CenterParent)
                        form.StartPosition = FormStartPosition.CenterScreen;

                    form.ShowDialog();

                }
            }

            var processedArgs = new DialogProcessedEventArgs(form, !showingArgs.Cancel);
            OnDialogProcessed(processedArgs);

            return form.DialogResult;
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself first, so a form that is loaded again is not
        /// changed a second time.
        /// </summary>
        static void form_Load(object sender, EventArgs e)
        {
            var form = (Form) sender;
            form.Load -= form_Load;

            // If no state was stored, the nullable is empty and WindowState is left unchanged.
            var windowState =
                AttachedProperty.GetAttachedProperty(form, WindowStateAttachedProperty).GetNullable(x => (FormWindowState)x);
            if (windowState != null)
                form.WindowState = windowState.Value;
        }

        /// <summary>
        /// Indicates which form relates to user interaction at the moment. If nothing is relates or such information
        /// is inaccessible for portability reasons then returns the last of application's forms which has no owned forms.
        /// </summary>
        static Form FindActiveForm()
        {
            // Example of the fallback: if Main owns Dialog1 and both are open, Main is skipped
            // because it has an owned form, so Dialog1 is returned. If no forms are open, or every
            // open form owns another form, the result is null and the dialog is shown without an
            // owner.
            var activeForm = Form.ActiveForm;
            //Form.ActiveForm can return non-existing or in-constructiong form
            //http://www.vbforums.com/showthread.php?zping.aspx.aspx?693669-RESOLVED-Form-ActiveForm-returns-nothing-in-the-constructor-why
            if (activeForm == null || !Application.OpenForms.Cast<Form>().Contains(activeForm))
            {
                //Form opens using ShowDialog(activeForm) - owner ignored by Form.ActiveForm, so return the last form without owned forms
                activeForm = Application.OpenForms.Cast<Form>()
                    .LastOrDefault(x => !x.OwnedForms.Any());
            }
            return activeForm;
        }

        /// <summary>
        /// Unlike FindActiveForm, this reads Form.ActiveForm directly with no fallback and returns
        /// IntPtr.Zero when there is no active form.
        /// </summary>
        public static IntPtr GetActiveFormHandle()
        {
            var activeForm = Form.ActiveForm;
            return activeForm == null ? IntPtr.Zero : activeForm.Handle;
        }

        /// <summary>
        /// Null options fall back to DialogOptions.Default for both the dialog setup and the window
        /// state. Result is read before the using block disposes the ViewDialog.
        /// </summary>
        public static ViewDialogResult ShowDialogView(this System.Windows.Forms.Control view, DialogOptions dialogOptions = null)
        {
            using (var viewDialog = CreateDialog(view, dialogOptions))
            {
                ShowDialog(viewDialog, (dialogOptions ?? DialogOptions.Default).FormWindowState);
                return viewDialog.Result;
            }
        }

        public static ViewDialog CreateDialog(System.Windows.Forms.Control view, DialogOptions dialogOptions = null)
        {
            if (dialogOptions == null)
            {
                dialogOptions = DialogOptions.Default;
            }
            // The dialog is forced into the taskbar when the application has no open forms, even
            // if the options say otherwise.
            var showInTaskBar = dialogOptions.ShowInTaskBar || Application.OpenForms.Count == 0;
            // AutoSize is copied from the view, so a view that has turned AutoSize off, as
            // ShowMessageBox3 does, also gets a fixed-size dialog.
            var viewDialog = new ViewDialog
            {
                Control = view,
                StartPosition = dialogOptions.FormStartPosition,
                ShowInTaskbar = showInTaskBar,
                AutoSize = view.AutoSize,
                TargetScreen = dialogOptions.Screen
            };
            return viewDialog;
        }

        public static DialogResult ShowWarning(string text)
        {
            // The same resource string is used as both caption and header.
            return ShowMessageBox(Garvanex.Properties.Resources.DialogUtils_Warning, Garvanex.Properties.Resources.DialogUtils_Warning, text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The parameter order here (header, text, caption) differs from ShowMessageBox (caption,
        /// header, text); the arguments are reordered on the call.
        /// </summary>
        public static DialogResult ShowWarning(string header, string text, string caption)
        {
            return ShowMessageBox(caption, header, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowError(string text)
        {
            // The error resource string becomes both the header and the caption.
            return ShowError(text, Garvanex.Properties.Resources.DialogUtils_Error, Garvanex.Properties.Resources.DialogUtils_Error);
        }

        public static DialogResult ShowError(string text, string header, string caption)
        {
            // The icon is Error while the view-model mode is Warning; the id is null and the
            // default button is the first.
            return ShowMessageBox(caption, header, text, MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, null, GarvanexMessageBoxViewModel.MessageBoxMode.Warning);
        }

        public static DialogResult ShowMessageBox(string caption, string header, string text,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, string id = null, GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None, System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null, bool showInTaskBar = false)
        {
            var messageViewModel = new GarvanexMessageBoxViewModel(id, buttons, icon, defaultButton, buttonCaptions) { Caption = caption, Header = header, Info = text, Mode = mode };
            return ShowMessage(messageViewModel, showInTaskBar);
        }

        /// <summary>
        /// The answer is taken from the view model's DialogResult, not from the ViewDialog's
        /// Result.
        /// </summary>
        static DialogResult ShowMessage(GarvanexMessageBoxViewModel messageViewModel, bool showInTaskBar = false)
        {
            var messageBox = new GarvanexMessageBoxView { ViewModel = messageViewModel };
            // CenterParent becomes CenterScreen in ShowDialog when no owner is found.
            ShowDialogView(messageBox, new DialogOptions(showInTaskBar, FormStartPosition.CenterParent));
            return messageViewModel.DialogResult;
        }

        public static DialogResult ShowMessageBox2(string caption, string header, string text,
            MessageBoxButtons buttons, MessageBoxIcon icon, GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None, System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null, bool showExpand = true, bool showInTaskBar = false)
        {
            // Unlike ShowMessageBox, there is no id parameter, and the default button is always
            // the first.
            var messageViewModel = new GarvanexMessageBoxViewModel(null, buttons, icon, defaultButton: MessageBoxDefaultButton.Button1, buttonCaptions: buttonCaptions) { Caption = caption, Header = header, Info = text, Mode = mode };
            return ShowMessage2(messageViewModel, showExpand, showInTaskBar);
        }

        static DialogResult ShowMessage2(GarvanexMessageBoxViewModel messageViewModel,
            bool showExpand = true, bool showInTaskBar = false)
        {
            // The expand-button flag is applied to the view before the view model is assigned.
            var messageBox = new GarvanexMessageBoxView2 { ShowExpandButton = showExpand, ViewModel = messageViewModel };
            ShowDialogView(messageBox, new DialogOptions(showInTaskBar, FormStartPosition.CenterParent));
            return messageViewModel.DialogResult;
        }

        public static DialogResult ShowMessageBox3(string caption, string header, string text, 
            System.Windows.Forms.Control details, 
            MessageBoxButtons buttons, MessageBoxIcon icon, GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None, System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null, bool showExpand = true, bool showInTaskBar = false, bool autosize = false)
        {
            var messageViewModel = new GarvanexMessageBoxViewModel(null, buttons, icon, defaultButton: MessageBoxDefaultButton.Button1, buttonCaptions: buttonCaptions) { Caption = caption, Header = header, Info = text, Mode = mode };
            var view = new GarvanexMessageBoxView3() { ViewModel = messageViewModel, DetailsControl = details, ShowExpand = showExpand };
            // Without autosize, the view's minimum size is fixed at its unconstrained preferred
            // size, measured with Size.Empty, and AutoSize is then switched off. CreateDialog
            // copies that false AutoSize to the dialog.
            if (!autosize)
            {
                view.MinimumSize = view.GetPreferredSize(System.Drawing.Size.Empty);
                view.AutoSize = false;
            }
            ShowDialogView(view, new DialogOptions(showInTaskBar, FormStartPosition.CenterParent));
            return messageViewModel.DialogResult;
        }
        
        /// <summary>
        /// Shows a console-like confirmation message to ask a yes/no question.
        /// </summary>
        public static DialogResult ShowConfirmation(string question, string info, string caption,
            MessageBoxIcon icon = MessageBoxIcon.Question, string id = null)
        {
            // The question becomes the header and info becomes the body text; the box always uses
            // Yes/No buttons and appears in the taskbar.
            return ShowMessageBox(caption, question, info, MessageBoxButtons.YesNo, icon, id: id, showInTaskBar: true);
        }

        public static DialogResult ShowApplyChanges()
        {
            return ShowConfirmation(Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Qestion,
                Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Info,
                Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Caption);
        }

        public static DialogResult ShowInformation(string header, string text, string caption, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            // Always a single OK button, shown in the taskbar.
            return ShowMessageBox(caption, header, text, MessageBoxButtons.OK, icon, showInTaskBar: true);
        }

        public static DialogResult ShowQuestion(string header, bool cancel = true, GarvanexSimpleInfoViewModel infoViewModel = null)
        {
            // Passing null for the question and caption leaves the body empty and makes the
            // caption fall back to the DialogUtils_Question resource.
            return ShowQuestion(header, null, null, cancel, null, infoViewModel);
        }

        public static DialogResult ShowQuestion(string header, string question, string caption = null, bool cancel = true, string id = null, GarvanexSimpleInfoViewModel infoViewModel = null)
        {
            // With cancel true the buttons are Yes/No/Cancel, otherwise Yes/No; the optional
            // InfoViewModel is passed to the box unchanged.
            var messageViewModel = new GarvanexMessageBoxViewModel(id, cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question) { Caption = caption ?? Garvanex.Properties.Resources.DialogUtils_Question, Header = header, Info = question, Mode = GarvanexMessageBoxViewModel.MessageBoxMode.None, InfoViewModel = infoViewModel };
            return ShowMessage(messageViewModel);
        }

        static void OnDialogShowing(DialogShowingEventArgs args)
        {
            // The delegate is copied to a local before the null check, so an unsubscription on
            // another thread between the check and the call cannot leave a null to invoke.
            var handler = DialogShowing;
            if (handler != null)
                handler(null, args);
        }

        static void OnDialogProcessed(DialogProcessedEventArgs args)
        {
            var handler = DialogProcessed;
            if (handler != null)
                handler(null, args);
        }

        public static DialogResult ShowExceptionDialog(Exception e, [Localizable(false)] string title = "Error")
        {
            // Button2 is the default, which with AbortRetryIgnore is Retry.
            var messageViewModel = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2)
            {
                Caption = title,
                Header = e.Message,
                Info = string.Join(Environment.NewLine,
                    Garvanex.Properties.Resources.DialogUtils_Exception_Info_Text1,
                    "",
                    e.Message,
                    "", 
                    Garvanex.Properties.Resources.DialogUtils_Exception_Info_Text2,
                    "",
                    e.StackTrace,
                    ""),
                Mode = GarvanexMessageBoxViewModel.MessageBoxMode.Warning
            };

            var messageBox = new GarvanexMessageBoxView2(){ViewModel = messageViewModel};

            // Unlike the other message helpers, this dialog is always shown in the taskbar.
            ShowDialogView(messageBox, new DialogOptions(true, FormStartPosition.CenterParent));
            return messageViewModel.DialogResult;
        }
    }
}
