/*
 * Drives an object-editing dialog made of pages keyed by PageViewType. InitializePages attaches
 * each page view model and subscribes to its StateChanged, and setting ActiveViewType asks
 * ActiveViewChanged handlers for the page to activate. Change tracking, validation and the caption
 * are all built from the visible pages. OK applies through the abstract ApplyChanges and closes,
 * Apply applies and then reloads, and Cancel closes with false. The Updating event refreshes the
 * caption and the page infos on every Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.DetailViews
{
    public abstract class BaseObjectViewModel : DialogViewModel, IGarvanexObjectViewModel
    {
        private readonly PageViewModelInfos _viewModelInfos;
        private PageViewType _activeViewType;
        private ITitleProvider _titleProvider;

        protected BaseObjectViewModel()
        {
            _viewModelInfos = new PageViewModelInfos();

            // With GetIsChanged registered, a change on any visible page counts toward the
            // dialog's change state.
            RegisterGetIsChangedDelegate(GetIsChanged);

            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // The Result property casts base.Result, so anything stored there must be a
            // CsObjectViewDialogResult.
            Result = new CsObjectViewDialogResult();

            Objects = new List<CentralServer.ICSObject>();

            // Runs on every Update, so the caption and the page infos follow each change in state.
            Updating += GarvanexObjectViewModelUpdating;
        }

        public abstract string GetDisplayName();

        public abstract void LoadObject(object resource);

        public abstract void CreateObject();

        public abstract void ReloadObject();

        protected abstract bool ApplyChanges();

        #region IGarvanexObjectViewModel-like Members
 
        [NotifyPropertyChanged(false)]
        public bool ShowRelatedItems { get; protected set; }
 
        /// <summary>
        /// Returns null unless a subclass overrides it to supply related-item actions.
        /// </summary>
        public virtual IList<UserAction> GetRelatedItemsActions()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Hides the base Result behind a typed view; reading it throws InvalidCastException if
        /// base.Result holds another type.
        /// </summary>
        public new CsObjectViewDialogResult Result { get { return (CsObjectViewDialogResult)base.Result; } protected set { base.Result = value; } }

        protected IGarvanexPageViewModel ActiveViewModel { get; private set; }

        public ICommand ApplyCommand { get; protected set; }

        public ResourceContext Context { get; set; }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public PageViewType ActiveViewType
        {
            get
            {
                return _activeViewType;
            }
            set
            {
                // When SetProperty reports no change, the method returns early, so setting the
                // same view again neither raises ActiveViewChanged nor re-activates the page.
                if (!SetProperty(ref _activeViewType, value, "ActiveViewType"))
                {
                    return;
                }
                // Handlers of ActiveViewChanged supply the page view model in e.ViewModel. If none
                // does, or it is not an IGarvanexPageViewModel, ActiveViewModel becomes null.
                var e = new PageViewChangedEventArgs { PageViewType = _activeViewType };
                OnActiveViewChanged(e);
                ActiveViewModel = e.ViewModel as IGarvanexPageViewModel;
                if (ActiveViewModel != null)
                {
                    // The dialog itself wins over the page as title provider. The stored provider
                    // is only replaced when one is found, so switching to a page that is not a
                    // provider keeps the earlier title.
                    var titleProvider = this as ITitleProvider ?? ActiveViewModel as ITitleProvider;
                    if (titleProvider != null)
                    {
                        _titleProvider = titleProvider;
                    }
                    ActiveViewModel.Activate();
                }
                // Update runs even when no page view model was supplied, so the caption and infos
                // still refresh.
                Update();
            }
        }

        public PageViewModelInfos PageViewModelInfos
        {
            get
            {
                return _viewModelInfos;
            }
        }

        /// <summary>
        /// Runs two passes, so every page has its parent and StateChanged hookup before any page's
        /// Initialize runs. A null entry still overwrites that page's ViewModel slot but is skipped
        /// for hookup and Initialize.
        /// </summary>
        public void InitializePages(IDictionary<PageViewType, IGarvanexPageViewModel> pages)
        {
            foreach (var pair in pages)
            {
                PageViewModelInfos[pair.Key].ViewModel = pair.Value;
                if (pair.Value != null)
                {
                    pair.Value.SetParent(this);
                    pair.Value.StateChanged += viewModel_StateChanged;
                }
            }
            foreach (var pair in pages.Where(x => x.Value != null))
            {
                pair.Value.Initialize();
            }
            // Falls back to the first page, in PageViewModelInfos order, that implements
            // ITitleProvider. If there is none, the provider stays null and UpdateCaption uses an
            // empty title.
            _titleProvider = (this as ITitleProvider) ??
                             PageViewModelInfos.Select(x => x.Value.ViewModel).OfType<ITitleProvider>().FirstOrDefault();


            OnIntializePages();
        }

        public event EventHandler<PageViewChangedEventArgs> ActiveViewChanged;

        public event EventHandler<GarvanexPageViewModelStateChangedEventArgs> GarvanexPageViewModelStateChanged;

        public virtual void AcceptChanges()
        {
            ApplyChanges(true);
        }

        /// <summary>
        /// If the subclass apply fails, returns false and leaves Result untouched. On success it
        /// sets Result.IsApplied and reloads only when asked; AcceptChanges passes true and OK
        /// passes false because the dialog then closes.
        /// </summary>
        public bool ApplyChanges(bool reload)
        {
            if (!ApplyChanges())
            {
                return false;
            }
            Result.IsApplied = true;
            if (reload)
            {
                ReloadObject();
            }
            return true;
        }

        public IList<CentralServer.ICSObject> Objects { get; private set; }

        public ICsObjectEditor CsObjectEditor
        {
            get { return this; }
        }

        /// <summary>
        /// Apply is enabled only while there are changes.
        /// </summary>
        protected bool CanExecuteApplyCommand()
        {
            return GetHasChanges();
        }

        protected virtual bool CanExecuteOkCommand()
        {
            return true;
        }
		
        protected void ExecuteApplyCommand()
        {
            AcceptChanges();
        }

        protected IEnumerable<IGarvanexPageViewModel> GetVisibleViewModels()
        {
            // Hidden pages and pages without a view model are left out of change tracking,
            // validation and saving.
            return PageViewModelInfos.Values.Where(x => x.IsVisible && x.ViewModel != null).Select(x => x.ViewModel);
        }

        protected virtual void OnGarvanexPageViewModelStateChanged(GarvanexPageViewModelStateChangedEventArgs e)
        {
            var handler = GarvanexPageViewModelStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnIntializePages()
        {
            
        }

        protected override ValidationResult OnValidate()
        {
            var result = base.OnValidate();

            // ToList fixes the set of pages, so the pages validated are exactly the ones whose
            // LastValidationResult is read below. Each is validated first so its result is
            // current.
            var viewModels = GetVisibleViewModels().ToList();
            foreach (var viewModel in viewModels)
            {
                viewModel.Validate();
            }
            
            foreach (var validationError in viewModels.SelectMany(x => x.LastValidationResult.ValidationErrors))
            {
                result.AddError(validationError);
            }

            return result;
        }

        protected void UpdateModelInfos()
        {
            foreach (var pair in PageViewModelInfos)
            {
                pair.Value.Update();
            }
        }

        private bool CanExecuteCancelCommand()
        {
            return true;
        }

        private void GarvanexObjectViewModelUpdating(object sender, EventArgs e)
        {
            UpdateCaption();
            UpdateModelInfos();
        }

        private void ExecuteCancelCommand()
        {
            Close(false);
        }

        private void ExecuteOkCommand()
        {
            // With no changes, OK closes with false, just like Cancel. With changes, it closes
            // with true only if applying succeeded; otherwise the dialog stays open.
            if (GetHasChanges())
            {
                if (ApplyChanges(false))
                {
                    Close(true);
                }
            }
            else
            {
                Close(false);
            }
        }

        private bool GetIsChanged()
        {
            // Stops at the first changed visible page.
            foreach (var viewModel in GetVisibleViewModels())
            {
                if (viewModel.IsChanged)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnActiveViewChanged(PageViewChangedEventArgs e)
        {
            var handler = ActiveViewChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void UpdateCaption()
        {
            // Picks the changed or unchanged format and fills it with the display name and the
            // title as its two arguments.
            var format = IsChanged ? Resources.GarvanexObjectViewModel_Caption_Changed_Format : Resources.GarvanexObjectViewModel_Caption_NotChanged_Format;
            var title = _titleProvider != null ? _titleProvider.Title : string.Empty;
            Caption = string.Format(format, GetDisplayName(), title);
        }

        private void viewModel_StateChanged(object sender, EventArgs e)
        {
            // Any page's StateChanged refreshes the dialog's state and is re-raised with that
            // page. The cast requires the sender to be an IGarvanexPageViewModel.
            UpdateState();
			OnGarvanexPageViewModelStateChanged(new GarvanexPageViewModelStateChangedEventArgs((IGarvanexPageViewModel)sender));
        }

        protected bool EnsureChangesApplied()
        {
            // Returns true when nothing changed. Otherwise it asks the user: any answer other than
            // Yes returns false, and Yes applies with reload and returns that outcome.
            if (!IsChanged)
            {
                return true;
            }
            if (DialogUtils.ShowApplyChanges() != System.Windows.Forms.DialogResult.Yes)
            {
                return false;
            }
            if (!ApplyChanges(true))
            {
                return false;
            }
            return true;
        }

        #region IGarvanexObjectViewModel-like Members

        /// <summary>
        /// Explicit interface forwarding to the base IsChangedChanged event.
        /// </summary>
        event EventHandler IGarvanexObjectViewModel.IsChangedChanged
        {
            add { IsChangedChanged += value; }
            remove { IsChangedChanged -= value; }
        }
        
        bool IGarvanexObjectViewModel.GetHasChanges(string propertyName)
        {
            return GetHasChanges(propertyName);
        }

        #endregion
    }
}
