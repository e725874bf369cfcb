/*
 * Edits one CentralServer object of type T. Load keeps a working clone in CsObject and a second
 * clone in CsObjectClone as a snapshot, and Reload restores from that snapshot. ApplyChanges
 * validates and lets pages and subscribers veto. It then builds one UpdateRequest from the
 * dialog's Save and each visible page's Save and sends it. After that it adopts the server id and
 * refreshes the snapshot. Helpers also build user actions for related objects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.DetailViews
{
    public abstract class CSObjectViewModel<T> : BaseObjectViewModel, ICSObjectViewModel, IGarvanexObjectViewModel
        where T : class, CentralServer.ICSObject, new()
    {
        /// <summary>
        /// Computed once for each closed type T.
        /// </summary>
        private static readonly CentralServer.CSObjectTypes CSObjectTypes = ServerDataExtensions.GetCsObjectType<T>();

        /// <summary>
        /// Snapshot of the last loaded or applied state, used by Reload.
        /// </summary>
        protected T CsObjectClone;

        public event EventHandler<CancelEventArgs> BeforeCreateUpdateUpdateRequest;

        public CSObjectViewModel()
        {
            Result = new CsObjectViewDialogResult();

            // A new, unsaved object counts as changed, so OK on a freshly created object applies
            // it instead of just closing.
            RegisterGetIsChangedDelegate(() => CsObject != null && CsObject.IsNew());
        }

        public T CsObject { get; protected set; }

        public CentralServer.CSObjectTypes CsObjectType { get { return CSObjectTypes; } }

        public override string GetDisplayName()
        {
            return ServerModelHelpers.GetCsObjectName(CsObjectType);
        }

        public override void LoadObject(object resource)
        {
            Load((T)resource);
        }

        public override void CreateObject()
        {
            // Uses the context's resource when it is a T, otherwise a fresh item. AfterCreate runs
            // before Load, so its edits land in both the working copy and the snapshot.
            var t = Context.Get(x => x.Resource) as T ?? GetNewItem();

            var csObject = t;

            if (Context != null && Context.AfterCreate != null)
            {
                Context.AfterCreate(csObject);
            }

            Load(csObject);
        }

        public override Bitmap IconBitmap
        {
            get
            {
                return (Bitmap)ImageHelper.GetImage16(CsObjectType);
            }
        }

        public override void ReloadObject()
        {
            Reload();
        }

        public override void RaiseValidationError()
        {
            base.RaiseValidationError();

            // The first invalid visible page in PageViewModelInfos order becomes active. If none
            // is invalid the active view stays, and the active page then raises its own error.
            PageViewType firstInvalid = PageViewType.None;
            foreach (var pair in PageViewModelInfos)
            {
                if (pair.Value.IsVisible && pair.Value.ViewModel != null && !pair.Value.ViewModel.IsValid)
                {
                    firstInvalid = pair.Key;
                    break;
                }
            }

            if (firstInvalid != PageViewType.None)
            {
                ActiveViewType = firstInvalid;
            }

            if (ActiveViewModel != null)
            {
                ActiveViewModel.RaiseValidationError();
            }
        }

        private CentralServer.UpdateRequest CreateUpdateRequest()
        {
            // The dialog's Save runs first, then each visible ICSObjectPageViewModel. The edited
            // object is added last, as Create when new and Update otherwise.
            var updateRequest = new CentralServer.UpdateRequest();
            Save(CsObject, updateRequest);
            foreach (var viewModel in GetVisibleViewModels().OfType<ICSObjectPageViewModel>())
            {
                viewModel.Save(CsObject, updateRequest);
            }
            var requestOperationType=CsObject.IsNew() ? CentralServer.RequestOperationType.Create : CentralServer.RequestOperationType.Update;
            var updateRequestObject = new CentralServer.UpdateRequestObject(requestOperationType, CsObject);
            updateRequest.UpdateRequestObjects.Add(updateRequestObject);
            return updateRequest;
        }

        /// <summary>
        /// Validates the visible pages, lets them veto, then sends the dialog's object and the
        /// pages' changes in one request through Utils.UpdateObjects. A new object takes the id the
        /// server gave it, which Result then carries.
        /// </summary>
        protected override bool ApplyChanges()
        {
            if (!Validate())
            {
                RaiseValidationError();
                return false;
            }
            if (!BeforeCreateUpdateRequest())
            {
                return false;
            }
            var request = CreateUpdateRequest();
            var result = Common.Utils.UpdateObjects(request);
            if (result == null || result.ErrorCode != 0)
            {
                return false;
            }
            int id;
            // Only a new object takes a server id. For example, if the request carried id 7 and
            // Map holds 7 → 1201, CsObject.Id becomes 1201.
            if (CsObject.IsNew() && result.Map.TryGetValue(CsObject.Id, out id))
            {
                CsObject.Id = id;
            }
            // The snapshot is taken after the id change, so a later Reload shows the saved state
            // with its server id.
            CsObjectClone = (T)CsObject.Clone();
            Result.Id = CsObject.Id;
            OnDatabaseUpdated(request, result);
            return true;
        }

        protected virtual T GetNewItem()
        {
            var t = new T();
            // The id comes from the session's ObjectFactory.
            t.Id = Globals.CurrentSession.ObjectFactory.GetNextId();
            return t;
        }

        protected virtual void Load(T resource)
        {
            // Edits go to a Clone of the passed resource, and a further Clone becomes the
            // snapshot.
            CsObject = (T)resource.Clone();
            CsObjectClone = (T)CsObject.Clone();
            Objects.Clear();
        }

        protected virtual void OnDatabaseUpdated(CentralServer.UpdateRequest request, CentralServer.UpdateResult result)
        {
        }

        protected virtual void Reload()
        {
            Load(CsObjectClone);
        }

        protected virtual void Save(T resource, CentralServer.UpdateRequest request)
        {
        }

        private bool BeforeCreateUpdateRequest()
        {
            // Any stops at the first page that vetoes. The event is raised only if every page
            // agrees, and any handler setting Cancel vetoes too.
            if (GetVisibleViewModels().OfType<ICSObjectPageViewModel>().Any(viewModel => !viewModel.BeforeCreateUpdateRequest()))
            {
                return false;
            }
            var eventArgs = new CancelEventArgs();
            var handler = BeforeCreateUpdateUpdateRequest;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
            return !eventArgs.Cancel;
        }

        protected UserAction CreateEditRelatedObjectAction(CentralServer.ICSObject csObject)
        {
            // After the related object is edited, this dialog reloads from its snapshot, which
            // discards its unsaved edits.
            var command = new HardCommand(() => 
            {
                Common.Utils.EditCSObject(csObject);
                Reload();
            });
            // The id check is fixed when the action is created, so an object with id 0 or below
            // keeps the action restricted.
            var action = new UserAction(new UiRestrictedCommand(command))
            {
                Restrictions =
                {
                    new ObjectTypesRestriction(csObject.ObjectType),
                    new FixedRestriction(csObject.Id > 0)
                },
                Text = CsObjectHelpers.GetDisplayString(csObject,Globals.CurrentSession.DataReader.Cache,true),
                Image = ImageHelper.GetImage16(csObject.GetImageType()),
                ActionType = UserActionType.RelatedObject,
            };
            return action;
        }

        protected UserAction CreateNoRelatedObjectAction()
        {
            var command = new HardCommand(Reload);
            // Unlike the edit action, this one carries a fixed false restriction and no type or
            // image.
            var action = new UserAction(new UiRestrictedCommand(command))
            {
                Restrictions = { new FixedRestriction(false) },
                Text = "None",
                ActionType = UserActionType.RelatedObject,
            };
            return action;
        }

        /// <summary>
        /// Forwards the interface event to IsChangedChanged for this class as well.
        /// </summary>
        event EventHandler IGarvanexObjectViewModel.IsChangedChanged
        {
            add { IsChangedChanged += value; }
            remove { IsChangedChanged -= value; }
        }

    }
}
