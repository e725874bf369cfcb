/*
 * Base for tables whose rows wrap resources. GetData takes every resource from the subclass, or,
 * when the context has a parent resource, only those linked to it as children by Relation objects.
 * GetPath extends the context path with the parent's title. Subclasses can add remove-from-group
 * and assign-group actions, both of which act on the resources of the selected rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Collections;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using SD = System.Drawing;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    /// Класс, представляющий базовую модель представления для таблиц ресурсов.
    /// </summary>
    public abstract class ResourceTableViewModel<T> : VersionableCsObjectTableViewModel<T>
        where T : class, IResourceTableItem
    {
        /// <summary>
        /// Получает видимые данные таблицы (ресурсы).
        /// </summary>
        public abstract IList<T> GetResourceData();

        /// <summary>
        /// Возвращает путь к текущему объекту.
        /// </summary>
        public override IList<string> GetPath()
        {
            // The context path is copied into a new list, so changes to the result do not touch
            // Context.Path. For example, the path [A, B] with a parent titled C gives [A, B, C].
            var path = new List<string>();
            path.AddRange(Context.Path);
            if (Context.Parent != null)
            {
                path.Add(Context.Parent.Title);
            }
            return path;
        }

        /// <summary>
        /// Получает видимые данные таблицы (ресурсы).
        /// </summary>
        public virtual IList<T> GetResourceData(IResource resource)
        {
            // The full row set is loaded first, and a null result is passed on unchanged.
            IList<T> data = GetResourceData();
            if (data == null)
            {
                return null;
            }

            // Asks the server for the Relation objects of the given resource.
            var request = new ObjectRequestEx();
            request.Resources.Add(resource);
            request.ObjectTypes.Add(CSObjectTypes.Relation);

            ObjectResult result = Globals.CurrentSession.DataManager.GetObjects(request);
            // Each relation is matched to the first row whose resource Id equals its ChildId, but
            // only when the relation's ParentId is the given resource's Id. Relations with no
            // match are dropped. The result follows the relations' order, so a child linked twice
            // appears twice.
            List<T> list = result.GetCsObjects<Relation>().Select(r => data.FirstOrDefault(x => resource.Id == r.ParentId && x.Resource.Id == r.ChildId)).Where(x => x != null).ToList();
            return list;
        }

        /// <summary>
        /// Получает данные отображаемые в таблице.
        /// </summary>
        protected override IList<T> GetData()
        {
            // A null parent selects the unfiltered list, and a non-null parent selects only its
            // related children.
            var parent = Context.Get(x => x.Parent);
            IList<T> data = parent == null
                            ?
                            GetResourceData()
                            :
                            GetResourceData(parent);
            return data;
        }

        #region RemoveFromGroup action

        /// <summary>
        /// Определяет наличие возможности выполнения команды RemoveFromGroup.
        /// </summary>
        private bool CanExecuteRemoveFromGroupCommand()
        {
            // Remove-from-group needs a parent group whose type is a group type and at least one
            // selected row.
            return Context != null &&
                   Context.ParentGroup != null &&
                   Context.ParentGroup.Type.GetIsGroup() &&
                   SelectedCount > 0;
        }

        /// <summary>
        /// Выполняет команду RemoveFromGroup.
        /// </summary>
        private async void ExecuteRemoveFromGroupCommand()
        {
            IResource group = Context.ParentGroup;
            if (group == null)
            {
                return;
            }
            // Every selected row's resource is passed, whatever its type. The table reloads only
            // when RemoveFromGroup returns true.
            List<IResource> resources = Items.Where(x => x.IsSelected).Select(x => x.Resource).ToList();
            if (Common.Utils.RemoveFromGroup(group, resources))
            {
                await RefreshDataAsync();
            }
        }

        /// <summary>
        /// Добавляет действие удаления ресурса из группы.
        /// </summary>
        protected void AddRemoveFromGroupAction()
        {
            Actions.Add(new UserAction(ExecuteRemoveFromGroupCommand, CanExecuteRemoveFromGroupCommand)
                            {
                                Text = Properties.Resources.ResourceTableViewModel_Actions_RemoveFromGroup,
                                ActionType = UserActionType.Other,
                                BindingOption = BindingOptions.SelectionChanged | BindingOptions.ThisTypeChanged
                            });
        }
        #endregion

        protected void AddAssignGroupAction(ResourceType resourceType)
        {
            // The resource type is captured by the lambda. Unlike remove-from-group, this action
            // re-checks its availability only on selection changes.
            Actions.Add(new UserAction(() => ExecuteAssignGroupCommand(resourceType), CanExecuteAssignGroupCommand)
            {
                Text = Properties.Resources.ResourceTableViewModel_Actions_AssignGroup,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.SelectionChanged
            });
        }

        protected virtual void ExecuteAssignGroupCommand(ResourceType resourceType)
        {
            var resources = Items.Where(x => x.IsSelected).Select(x => x.Resource).ToList();
            // The resource type is converted to its object type before the call. This method does
            // not refresh the table afterwards.
            Common.Utils.AssignGroup(resourceType.ToCSObjectTypes(), resources);
        }

        protected virtual bool CanExecuteAssignGroupCommand()
        {
            return SelectedCount > 0;
        }
    }
}
