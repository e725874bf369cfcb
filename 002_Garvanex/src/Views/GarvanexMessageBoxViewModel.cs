/*
 * Backs a message box dialog. The constructor turns the requested button set into an ordered list
 * of dialog results, where each result's position is the button index. It then fills the three
 * button captions, sets the default result and chooses a large image. One shared command takes a
 * button index, stores the matching result and closes the dialog. A second command opens an info
 * view once InfoViewModel is set. A "never ask again" bypass needs three things: a non-blank id,
 * the checkbox, and a result from the bypassable subset. Apply can set that state in advance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;

namespace Garvanex.Views
{
    /// <summary>
    /// MessageBox Model.
    /// </summary>
    public class GarvanexMessageBoxViewModel : DialogViewModel, IDefaultDialogResultProvider
    {
        #region Fields

        /// <summary>
        /// user defined captions
        /// </summary>
        private readonly IDictionary<DialogResult, string> _buttonCaptions;

        /// <summary>
        /// Only IconBitmap reads this field; the constructor picks the large Image from its icon
        /// parameter directly.
        /// </summary>
        private readonly MessageBoxIcon _icon;

        /// <summary>
        /// Written through the InfoViewModel setter, so the info command's availability is
        /// refreshed with it.
        /// </summary>
        private GarvanexSimpleInfoViewModel _infoViewModel;

        private MessageBoxMode _mode;

        /// <summary>
        /// A result's position in this list is the index the view passes to Command. The list holds
        /// one to three entries, depending on the button set.
        /// </summary>
        private readonly IList<DialogResult> _dialogResults;

        /// <summary>
        /// These are the results that may be remembered with "never ask again". For
        /// AbortRetryIgnore and RetryCancel this subset stays empty, so IsBypass is false and Apply
        /// returns false for those sets.
        /// </summary>
        private readonly IList<DialogResult> _bypassableDialogResults;

        private bool _isNeverAskAgainChecked;

        /// <summary>
        /// A non-blank id is what enables the bypass feature; see IsBypassAllowed.
        /// </summary>
        private readonly string _id;

        #endregion

        #region Enums

        /// <summary>
        /// Kinds of MessageBoxes.
        /// </summary>
        public enum MessageBoxMode
        {
            /// <summary>
            /// No special <see cref="MessageBoxMode"/>.
            /// </summary>
            None = 0,

            /// <summary>
            /// MessageBox has warning mode.
            /// </summary>
            Warning
        }
        #endregion

        #region event handler

        /// <summary>
        /// Command that shows the info view.
        /// </summary>
        public ICommand InfoCommand { get; private set; }
        
        /// <summary>
        /// Shows a new GarvanexSimpleInfoView bound to the current InfoViewModel, centred on its
        /// parent, in normal window state.
        /// </summary>
        private void ExecuteInfoCommand()
        {
            DialogUtils.ShowDialogView(new GarvanexSimpleInfoView { ViewModel = InfoViewModel }, new DialogOptions(true, FormStartPosition.CenterParent, null, FormWindowState.Normal));
        }

        /// <summary>
        /// The info button is usable only while an info view model is present.
        /// </summary>
        private bool CanExecuteInfoCommand()
        {
            return InfoViewModel != null;
        }

        public GarvanexSimpleInfoViewModel InfoViewModel
        {
            get
            {
                return _infoViewModel;
            }
            set
            {
                _infoViewModel = value;
                // Runs after the field is written, so any command re-evaluation sees the new
                // value.
                NotifyCommands();
            }
        }

        public MessageBoxMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                SetProperty2(ref _mode, value, "Mode");
            }
        }

        #endregion

        #region properties

        #region public

        /// <summary>
        /// Index of the default button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public int DefaultButtonIndex { get; private set; }

        /// <summary>
        /// Index of the cancel button.
        /// </summary>
        public int CancelButtonIndex { get; private set; }

        /// <summary>
        /// Icon of the item.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public System.Drawing.Image Image { get; private set; }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of type <c>GarvanexMessageBoxViewModel</c>.
        /// </summary>
        /// <param name="id">The id of the message</param>
        /// <param name="buttons">Indicates with which buttons the message box is displayed</param>
        /// <param name="icon">Icon to display</param>
        /// <param name="defaultButton">Indicates which button the cursor should focus on, after the message box is displayed</param>
        /// <param name="buttonCaptions">Optional user defined captions for the buttons.</param>
        public GarvanexMessageBoxViewModel(string id = null,
                                      MessageBoxButtons buttons = MessageBoxButtons.OK,
                                      MessageBoxIcon icon = MessageBoxIcon.Exclamation,
                                      MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
                                      IDictionary<DialogResult, string> buttonCaptions = null)
        {
            // Both lists exist before the switch fills them and before any command can query them.
            _dialogResults = new List<DialogResult>();
            _bypassableDialogResults = new List<DialogResult>();

            _id = id;
            _icon = icon;
            _buttonCaptions = buttonCaptions;

            // register commands
            var command = new HardCommand(ExecuteCommand, CanExecuteCommand);
            Command = command;
            RegisterCommand(command);

            var infoCommand = new HardCommand(ExecuteInfoCommand, CanExecuteInfoCommand);
            InfoCommand = infoCommand;
            RegisterCommand(infoCommand);

            _dialogResults.Clear();
            _bypassableDialogResults.Clear();
            // The order of the Add calls fixes the button order. For example, YesNoCancel gives
            // [Yes, No, Cancel], with cancel at index 2 and only Yes bypassable. OK is the only
            // set that marks CanClose true; the unlisted default case does the same.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    _dialogResults.Add(DialogResult.OK);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 0;
                    CanClose = true;
                    break;
                case MessageBoxButtons.OKCancel:
                    _dialogResults.Add(DialogResult.OK);
                    _dialogResults.Add(DialogResult.Cancel);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 1;
                    CanClose = false;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    _dialogResults.Add(DialogResult.Abort);
                    _dialogResults.Add(DialogResult.Retry);
                    _dialogResults.Add(DialogResult.Ignore);
                    // -1 marks that no button in this set acts as cancel; YesNo uses the same
                    // value.
                    CancelButtonIndex = -1;
                    CanClose = false;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    _dialogResults.Add(DialogResult.Yes);
                    _dialogResults.Add(DialogResult.No);
                    _dialogResults.Add(DialogResult.Cancel);
                    _bypassableDialogResults.Add(DialogResult.Yes);
                    CancelButtonIndex = 2;
                    CanClose = false;
                    break;
                case MessageBoxButtons.YesNo:
                    _dialogResults.Add(DialogResult.Yes);
                    _dialogResults.Add(DialogResult.No);
                    _bypassableDialogResults.Add(DialogResult.Yes);
                    CancelButtonIndex = -1;
                    CanClose = false;
                    break;
                // CanClose is not assigned here, so it keeps whatever value it had before.
                case MessageBoxButtons.RetryCancel:
                    _dialogResults.Add(DialogResult.Retry);
                    _dialogResults.Add(DialogResult.Cancel);
                    CancelButtonIndex = 1;
                    break;
                default:
                    _dialogResults.Add(DialogResult.OK);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 0;
                    CanClose = true;
                    break;
            }

            // Maps Button1–Button3 to indices 0–2. Any other value falls back to the first button.
            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    DefaultButtonIndex = 0;
                    break;
                case MessageBoxDefaultButton.Button2:
                    DefaultButtonIndex = 1;
                    break;
                case MessageBoxDefaultButton.Button3:
                    DefaultButtonIndex = 2;
                    break;
                default:
                    DefaultButtonIndex = 0;
                    break;
            }

            // Requires the default index to point at an existing button. For example, YesNo with
            // Button3 asks for index 2 of a two-item list, and the list indexer throws
            // ArgumentOutOfRangeException.
            DialogResult = _dialogResults[DefaultButtonIndex];

            // Slots without a button get empty text. For example, OKCancel yields the OK caption,
            // the Cancel caption and "".
            Command1Text = _dialogResults.Count > 0 ? GetDialogResultDisplayName(_dialogResults[0]) : "";
            Command2Text = _dialogResults.Count > 1 ? GetDialogResultDisplayName(_dialogResults[1]) : "";
            Command3Text = _dialogResults.Count > 2 ? GetDialogResultDisplayName(_dialogResults[2]) : "";

            // Hand and Exclamation share the alert image. None and any unlisted value leave Image
            // null.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    Image = null;
                    break;

                case MessageBoxIcon.Hand:
                    Image = Images.bg_150_alert;
                    break;

                case MessageBoxIcon.Question:
                    Image = Images.bg_150_question;
                    break;

                case MessageBoxIcon.Exclamation:
                    Image = Images.bg_150_alert;
                    break;

                case MessageBoxIcon.Asterisk:
                    Image = Images.bg_150_info;
                    break;

                default:
                    Image = null;
                    break;
            }
        }

        /// <summary>
        /// Small counterpart to Image, chosen from the stored _icon. Unlike Image, None still maps
        /// to the 16-pixel alert icon, and unlisted values get the 32-pixel alert icon.
        /// </summary>
        public override System.Drawing.Bitmap IconBitmap
        {
            get
            {
                switch (_icon)
                {
                    case MessageBoxIcon.None:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Hand:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Question:
                        return Images.icon_16_question;

                    case MessageBoxIcon.Exclamation:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Asterisk:
                        return Images.icon_16_info;

                    default:
                        return Images.icon_32_alert;
                }
            }

        }
        #endregion

        #region Private Members

        /// <summary>
        /// A caller-supplied caption wins for any result it covers. Results without one fall back
        /// to the resource strings, so a dictionary holding only Yes still gives No its resource
        /// caption. Results outside the switch get an empty string.
        /// </summary>
        private string GetDialogResultDisplayName(DialogResult dialogResult)
        {
            string caption;
            if (_buttonCaptions != null && _buttonCaptions.TryGetValue(dialogResult, out caption))
            {
                return caption;
            }

            switch (dialogResult)
            {
                case DialogResult.OK:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_OK;
                case DialogResult.Cancel:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel;
                case DialogResult.Abort:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Abort;
                case DialogResult.Retry:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Retry;
                case DialogResult.Ignore:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Ignore;
                case DialogResult.Yes:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes;
                case DialogResult.No:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A button is enabled only when its index falls inside the result list. For example, with
        /// OKCancel, indices 0 and 1 enable and 2 does not.
        /// </summary>
        private bool CanExecuteCommand(object parameter)
        {
            // don't check for == null, because null is not a valid int
            int index = (int)parameter;
            return _dialogResults.Count > index;
        }

        /// <summary>
        /// The result is stored before Close(true), so code that reads DialogResult while or after
        /// the dialog closes sees the pressed button.
        /// </summary>
        private void ExecuteCommand(object parameter)
        {
            int index = (int)parameter;
            DialogResult = _dialogResults[index];
            Close(true);
        }

        #endregion

        #region Public Members        

        /// <summary>
        /// Header of the MessageBox
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Content of the MessageBox
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// The DialogResult of the last dialog completion.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary>
        /// The command to execute when a messagebox button is pressed.
        /// </summary>
        public ICommand Command { get; private set; }

        /// <summary>
        /// Gets the text of the first button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command1Text { get; private set; }

        /// <summary>
        /// Gets the text of the second button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command2Text { get; private set; }

        /// <summary>
        /// Gets the text of the third button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command3Text { get; private set; }

        public bool IsNeverAskAgainChecked
        {
            get { return _isNeverAskAgainChecked; }
            // Set by the view's checkbox or by Apply. It only counts toward IsBypass together with
            // a non-blank id and a bypassable result.
            set { SetProperty2(ref _isNeverAskAgainChecked, value, "IsNeverAskAgainChecked"); }
        }

        [NotifyPropertyChanged(false)]
        public bool IsBypassAllowed
        {
            // True when the id is not null, empty or whitespace only.
            get { return !string.IsNullOrWhiteSpace(_id); }
        }

        /// <summary>
        /// Identificator of the dialog.
        /// </summary>
        public string Id
        {
            // Read-only; it comes from the constructor's id argument and is the only input to
            // IsBypassAllowed.
            get { return _id; }
        }

        /// <summary>
        /// Is the dialog bypassed?
        /// </summary>
        public bool IsBypass
        {
            // All three conditions must hold. For example, with id "x", YesNo and the box checked,
            // a result of Yes gives true and No gives false.
            get { return IsBypassAllowed && IsNeverAskAgainChecked && _bypassableDialogResults.Contains(DialogResult); }
        }

        /// <summary>
        /// Applies the dialogResult
        /// </summary>
        /// <param name="dialogResult">The dialogResult.</param>
        public bool Apply(DialogResult dialogResult)
        {
            // A result outside the bypassable subset leaves all state untouched and returns false;
            // with RetryCancel this is every result.
            if (!_bypassableDialogResults.Contains(dialogResult)) return false;
            
            // Stores the result and ticks the checkbox together. With a non-blank id, IsBypass
            // then returns true.
            DialogResult = dialogResult;
            IsNeverAskAgainChecked = true;

            return true;
        }

        #endregion
    }
}
