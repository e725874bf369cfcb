/*
 * Serves as the base view model for tables whose rows wrap versionable CS objects. It adds Created
 * and Updated filters and offers default create, edit and delete actions, plus navigation that
 * either switches view or opens the edit dialog. Deletion runs in a fixed order: collect the
 * selected objects, add dependent objects fetched from the server for selected resources, ask
 * about those, detach device channels from their parents, confirm the count, send the update, then
 * refresh. Create and edit refresh only when their dialog result is applied. An IdAttribute on the
 * concrete class, if present, prefixes the dialog ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Infrastructure.Annotations;
using static Garvanex.Shell.Events;
using CentralServer;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Views.TableViews
{
	public abstract class VersionableCsObjectTableViewModel<T> : TableViewModel<T> where T : class, IVersionableCsObjectTableItem
	{
		private readonly ICommand _editCommand;
		private readonly string _typeId;

		protected VersionableCsObjectTableViewModel()
		{
			// SingleOrDefault throws if the class carries more than one IdAttribute. With none,
			// _typeId stays null and GetDialogId then returns null.
			var ida = this.GetClassAttributes<IdAttribute>(false).SingleOrDefault();
			_typeId = ida != null ? ida.Id : null;

			// One shared command for all rows. Subclasses can hand out a different one per row by
			// overriding GetEditCommandForItem.
			_editCommand = new HardCommand<T>(ExecuteEditCommand, CanExecuteEditCommand);

			// Each filter shows only rows with the flag set, and puts the matching count into its
			// caption text.
			Filters.Add(new TableFilter<T>()
			{
				GetIsVisible = x => x.IsCreated,
				ComposeText = count => string.Format(Properties.Resources.VersionableCsObjectTableViewModel_Filters_IsCreated_Format, count)
			});
			Filters.Add(new TableFilter<T>()
			{
				GetIsVisible = x => x.IsUpdated,
				ComposeText = count => string.Format(Properties.Resources.VersionableCsObjectTableViewModel_Filters_IsUpdated_Format, count)
			});
		}

		protected void AddDefaultDeleteAction()
		{
			this.Actions.Add(new UserAction(ExecuteDeleteSelectedCommand, CanExecuteDeleteSelectedCommand) { ActionType = UserActionType.Delete, Text = Properties.Resources.ResourceTableViewModel_Actions_Delete });
		}

		protected UserAction AddDefaultEditAction()
		{
			// The action is returned so the caller can adjust it further after it is added.
			UserAction ua = new UserAction(ExecuteEditSelectedItemCommand, CanExecuteEditSelectedItemCommand)
			{
				ActionType = UserActionType.Edit,
				Text = Garvanex.Shell.Properties.Resources.ResourceTableViewModel_Actions_Edit
			};
			Actions.Add(ua);

			return ua;
		}

		/// <summary>
		/// Adds the default Create action for objects of type TObject; the new object goes into the
		/// group of the current context (see NewResourceContext).
		/// </summary>
		protected void AddDefaultCreateAction<TObject>() where TObject : ICSObject
		{
			CsObjectInfo info = Garvanex.Shell.Data.ServerModelHelpers.GetCsObjectInfo(typeof(TObject));
			// The lambda runs on every execution, so each create gets a fresh context.
			// ProcessResult then refreshes and focuses the row with the new object's Id.
			Actions.Add(new UserAction(() => ProcessResult(Common.Utils.CreateResource<TObject>(NewResourceContext())))
			{
				Restrictions = { new ObjectTypesRestriction(info.CsObjectType) },
				Text = info.NewItemCommandTitle,
				ActionType = UserActionType.Create,
				IsDefault = true
			});
		}

		protected virtual ResourceContext NewResourceContext()
		{
			// By default new objects land in the current context's parent group. Override this to
			// place them elsewhere.
			return new ResourceContext { ParentGroup = Context.ParentGroup };
		}

		protected virtual bool CanExecuteDeleteSelectedCommand()
		{
			if (SelectedCount > 0)
			{
				// One selected row that is a system object, or whose type fails the edit
				// restriction, is enough to disable deletion of the whole selection.
				bool notContain = !this.Items.Where(x => x.IsSelected).Any(x => x.CsObject.IsSystemObject
								|| !(Globals.GetCsObjectEditRestriction(x.CsObject.ObjectType).CheckAccess()));
				return notContain;
			}
			return false;
		}

		protected virtual bool CanExecuteEditCommand(T o)
		{
			if (o == null)
				return false;
			return Globals.GetCsObjectEditRestriction(o.CsObject.ObjectType).CheckAccess();
		}

		protected virtual bool CanExecuteEditSelectedItemCommand()
		{
			// Edit needs exactly one selected row. The SingleOrDefault below relies on
			// SelectedCount agreeing with the IsSelected flags.
			if (SelectedCount != 1)
				return false;

			T o = this.Items.SingleOrDefault(x => x.IsSelected);
			ICommand editCommand = GetEditCommandForItem(o);

			return editCommand.CanExecute(o);
		}

		protected override bool CanExecuteNavigateToItemCommand(object item)
		{
			return item is T;
		}

		protected void ChangeView(ViewType viewType, System.Collections.Generic.IEnumerable<T> tableItems)
		{
			// None means the item has no dedicated view, so nothing is requested.
			if (viewType == ViewType.None)
				return;
			var eventArgs = new ViewChangeRequestedEventArgs();
			// Listeners can veto the switch by leaving IsViewChangeAllowed false. The new context
			// carries the current path and the selected rows' CS objects.
			Globals.Events.OnViewChangRequested(eventArgs);
			if (eventArgs.IsViewChangeAllowed)
			{
				var res = tableItems.Select(x => x.CsObject).ToList();
				var viewCtx = new TableViewContext(this.Context.Path) { Resources = res };
				Globals.Events.OnViewChanged(new ViewChangedEventArgs(viewType, viewCtx));
			}
		}

		/// <summary>
		/// This is async void, so exceptions thrown here do not reach the caller. The confirmation
		/// counts only Delete operations: two selected resources plus one dependent channel with a
		/// nonzero ParentId give three deletes and one update, and the dialog shows 3.
		/// </summary>
		protected async void ExecuteDeleteSelectedCommand()
		{
			// Формируем запрос на удаление
			var request = new UpdateRequest();
			bool fillingResult = this.FillDeleteRequest(this.Items.Where(x => x.IsSelected).Select(x => x.CsObject).ToList(), request);
			if (!fillingResult)
				return;

			this.FixUpdateRequest(request);

			if (this.ShowDeletionConfirmation(request.UpdateRequestObjects.Count(x => x.OperationType == RequestOperationType.Delete)) != DialogResult.Yes)
				return;

			UpdateResult result;
			this.UpdateState();

			// Отправляем запрос на удаление и выводим результат
			result = Common.Utils.UpdateObjects(request);

			// A null result or a nonzero ErrorCode skips the refresh and only updates the state
			// again.
			if (result == null || result.ErrorCode != 0)
			{
				this.UpdateState();
				return;
			}

			await RefreshDataAsync();
		}

		protected virtual void ExecuteEditSelectedItemCommand()
		{
			T o = this.Items.SingleOrDefault(x => x.IsSelected);
			ICommand editCommand = GetEditCommandForItem(o);

			editCommand.Execute(o);
		}

		protected override void ExecuteNavigateToItemCommand(object item)
		{
			var t = item as T;
			// CanExecuteNavigateToItemCommand admits only T, so other types reaching here are
			// treated as an error.
			if (t == null)
				throw new Exception("Unexpected Type");

			// A dedicated view type takes priority over opening the edit command.
			ViewType viewType = this.GetViewTypeForItem(t);
			if (viewType != ViewType.None)
			{
				this.ChangeView(viewType, new[] { t });
				return;
			}

			var editCommand = this.GetEditCommandForItem(t);
			editCommand.Execute(t);
		}

		protected string GetDialogId([NotNull] string id)
		{
			// For example, _typeId "A" with id "RemoveItems" gives "A.RemoveItems".
			return _typeId != null ? _typeId + "." + id : null;
		}

		protected virtual ICommand GetEditCommandForItem(T item)
		{
			return _editCommand;
		}

		protected virtual ViewType GetViewTypeForItem(T item)
		{
			return ViewType.None;
		}



		async private void ExecuteEditCommand(T o)
		{
			// The list is refreshed only when the dialog reports its changes as applied.
			CsObjectViewDialogResult result = Common.Utils.EditCSObject(o.CsObject, null);

			if (!result.IsApplied)
				return;
			await this.RefreshDataAsync();
		}

		protected async void ProcessResult(CsObjectViewDialogResult result)
		{
			if (!result.IsApplied)
				return;

			// Focus is moved only if the refresh reports success, since otherwise the new row may
			// not be loaded.
			var isRefreshed = await this.RefreshDataAsync();
			if (isRefreshed)
				this.SetFocusedItemTask(result.Id);
		}

		protected void SetFocusedItemTask(int id)
		{
			// Only rows visible under the current filters count. Every matching row is selected,
			// and the first becomes current.
			var items = this.Items.Where(x => x.Id == id && x.IsVisible).ToList();
			if (items.Any())
			{
				// Now we "emulate" changing focus to a row with the same ID.
				var current = items.First();
				this.Current = current;
				this.SetSelectedItems(items);
			}
		}

		private bool FillDeleteRequest(IList<ICSObject> items, UpdateRequest request)
		{
			// The comparer removes duplicate objects. Add returns false for an object already
			// present, which is what later tells genuinely new dependents apart.
			var deleted = new SortedSet<ICSObject>(CSObjectComparer.Default);

			foreach (var resource in items)
			{
				deleted.Add(resource);
			}

			// Only IResource items trigger the server query. Other selections go straight to
			// building delete entries.
			var resources = items.OfType<IResource>().ToList();
			if (resources.Count > 0)
			{
				var resourceReq = new ObjectRequestEx { RequestType = ObjectRequestEx.Type.ByResources };
				resourceReq.Resources.AddRange(items.OfType<IResource>());

				ObjectResult resourceRes = null;
				try
				{
					resourceRes = Globals.CurrentSession.DataManager.GetObjects(resourceReq);
				}
				catch (Garvanex.Infrastructure.Exceptions.GarvanexException ex)
				{
					// Only this HResult becomes an error dialog that aborts the deletion; any
					// other GarvanexException propagates to the caller.
					if (ex.HResult != unchecked((int)0x80131500))
					{
						throw;
					}

					// The error dialog is shown, and returning false cancels the whole deletion.
					DialogUtils.ShowError(
						Properties.Resources.Resources_ResourceTableViewModel_DeleteSelected_RequestFailedHeading,
						Properties.Resources.Resources_ResourceTableViewModel_DeleteSelected_RequestFailed,
						Properties.Resources.ResourceTableViewModel_DeleteSelected_Question_Title);

					return false;
				}

				var allResourceItems = ServerDataExtensions.CreateEntitySet();
				// The result is loaded into a set keyed by object type, where each value maps
				// objects of that type.
				allResourceItems.Synchronize(resourceRes, true);

				bool hasRelations = false;

				foreach (var kvp in allResourceItems)
				{
					// Resource entries are skipped. A dependent of another type that was not
					// already selected is added and sets hasRelations; for example, an unselected
					// channel tied to a selected resource.
					if (kvp.Key != typeof(Resource))
					{
						foreach (ICSObject ca in kvp.Value.Values)
						{
							if (deleted.Add(ca))
							{
								hasRelations = true;
							}
						}
					}
				}

				//  В списке есть зависимые объекты. Выясняем у пользователя, желает ли он их удалить тоже
				if (hasRelations)
				{
					// The tree lists every non-Resource object from the server result, including
					// already selected ones, each with its parent resolved from the same set.
					var deleteOrigin = new CsObjectsGridViewModel(null);

					foreach (Type t in allResourceItems.Keys)
					{
						if (t != typeof(Resource))
						{
							foreach (ICSObject currentCSObject in allResourceItems[t].Values)
							{
								var parent = CsRelationsHelper.Instance.GetParent(currentCSObject, allResourceItems);
								deleteOrigin.Items.Add(new CsTreeGridItem(currentCSObject, parent));
							}
						}
					}

					var cb = new GarvanexBorder()
					{
						Margin = new Padding(0, 20, 0, 0),
						Borders = Borders.Bottom | Borders.Top | Borders.Right | Borders.Left,
						Dock = DockStyle.Fill
					};
					var tree = new CsObjectTreeListView();
					tree.TableHeader.IsFormHeader = false;
					tree.TableHeader.Visible = false;
					tree.Dock = DockStyle.Fill;
					tree.ViewModel = deleteOrigin;
					tree.Parent = cb.Panel;

					var outResult = DialogUtils.ShowMessageBox3(
						Properties.Resources.ResourceTableViewModel_DeleteSelected_Question_Title,
						Properties.Resources.VersionableCsObjectTableViewModel_DeleteRelatedHeader,
						Properties.Resources.VersionableCsObjectTableViewModel_DeleteRelatedText,
						cb,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						GarvanexMessageBoxViewModel.MessageBoxMode.None,
						null,
						false,
						false,
						false);

					// Any answer other than Yes cancels the whole deletion, not just the
					// dependents.
					if (outResult != DialogResult.Yes)
					{
						return false;
					}
				}
			}

			// One delete entry is added per distinct object, in comparer order.
			foreach (var c in deleted)
			{
				request.UpdateRequestObjects.Add(c.ToDeleteRequestObject());
			}

			return true;
		}

		private void FixUpdateRequest(UpdateRequest request)
		{
			// ToList takes a snapshot because the loop appends to the same collection. Entries
			// appended here are therefore not revisited.
			foreach (var r in request.UpdateRequestObjects.ToList())
			{
				if ((r.OperationType == RequestOperationType.Delete) && (r.CSObject.ObjectType == CSObjectTypes.DeviceChannel))
				{
					var dc = r.CSObject as DeviceChannel;
					if ((dc != null) && (dc.ParentId != 0))
					{
						// This changes the channel object itself. For example, a channel with
						// ParentId 5 gets ParentId 0, and the request then holds both a delete and
						// an update for it.
						dc.ParentId = 0;

						request.UpdateRequestObjects.Add(dc.ToUpdateRequestObject());
					}
				}
			}
		}

		private DialogResult ShowDeletionConfirmation(int count)
		{
			string sureQuestion = string.Format(Garvanex.Shell.Properties.Resources.ResourceTableViewModel_Delete_Question_Format, count);
			// The dialog id comes from GetDialogId and is null when the class has no IdAttribute.
			return DialogUtils.ShowConfirmation(sureQuestion, null, Garvanex.Shell.Properties.Resources.ResourceTableViewModel_DeleteSelected_Question_Title, System.Windows.Forms.MessageBoxIcon.Question, this.GetDialogId("RemoveItems"));
		}
	}
}
