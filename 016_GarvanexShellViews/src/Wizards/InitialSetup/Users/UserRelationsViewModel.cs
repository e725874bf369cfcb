/*
 * Lets one user be linked to other resources through Relation rows in the shared data set, for a
 * selector view with two index-based lists. Setting Current fills Resources with every data set
 * resource that passes the user membership predicate. The view then asks GetIsSelected for each
 * index to decide which side an entry belongs on. SelectLeft and SelectRight record the indexes
 * the view has highlighted and refresh the commands, and Add or Remove create or delete relations
 * for those indexes before calling UpdateState. Every index is a position in Resources, so the
 * list must stay unchanged between selecting and executing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Data.Local;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserRelationsViewModel : CommandViewModel, IResourceSelectorViewModel
    {
        private readonly CsObjectDataSet _dataSet;
        private readonly Action<Relation, Int32, Int32> _newRelationDelegate;
        private readonly Func<Relation, Int32> _relationDelegate;
        private readonly Func<Relation, Int32> _relationIdDelegate;
        private readonly Func<IResource, Boolean> _resourcePredicate;
        private readonly UiBindingList<IResource> _resources;
        private IResource _current;
        private IList<Int32> _left;
        private IList<Int32> _right;

        public UserRelationsViewModel(CsObjectDataSet dataSet)
        {
            _resources = new UiBindingList<IResource>();
            _dataSet = dataSet;

            ICommand command;
            AddCommand = command = new HardCommand(ExecuteAddCommand, CanExecuteAddCommand);
            RegisterCommand(command);

            ICommand command2;
            RemoveCommand = command2 = new HardCommand(ExecuteRemoveCommand, CanExecuteRemoveCommand);
            RegisterCommand(command2);

            // Resources are filtered by the predicate returned for the user object type, and the
            // same predicate applies for every non-null Current value.
            _resourcePredicate = ServerModelHelpers.GetMembershipFunction(CSObjectTypes.User);
            // In a relation the selected user is the child and the linked resource the parent.
            // These two delegates and the creation delegate below must agree, since both lookups
            // and new relations go through them.
            _relationIdDelegate = r => r.ChildId;
            _relationDelegate = r => r.ParentId;
            _newRelationDelegate = (relation, current, resource) =>
            {
                relation.ParentId = resource;
                relation.ChildId = current;
            };

            // Resetting bindings on update makes bound controls re-read every entry, and so call
            // GetIsSelected again after relations change.
            Updating += UserRelationsViewModelUpdating;
        }


        private void UserRelationsViewModelUpdating(object sender, EventArgs e)
        {
            _resources.ResetBindings();
        }

        [UsedImplicitly]
        public IResource Current
        {
            get { return _current; }
            set
            {
                _current = value;

                IEnumerable<IResource> enumerable;

                using (_resources.SuspendListChangedEvents())
                {
                    _resources.Clear();

                    if (_current != null)
                    {
                        enumerable = _dataSet.Resources.Select(x => x.CsObject).Where(_resourcePredicate).Cast<IResource>();

                        _resources.AddRange(enumerable);
                    }
                }
            }
        }

        public BindingList<IResource> Resources { get { return _resources; } }

        public ICommand AddCommand { get; private set; }
        public ICommand RemoveCommand { get; private set; }

        public Boolean GetIsSelected(Int32 index)
        {
            // True only for a relation whose ChildId is the current user and whose ParentId is the
            // resource at the given index; false whenever no user is current.
            return _current != null &&
                   _dataSet.Relations.Any(
                       x => _relationIdDelegate(x.CsObject) == _current.Id && _relationDelegate(x.CsObject) == _resources[index].Id);
        }

        public void SelectLeft(IList<Int32> indexes)
        {
            _left = indexes;
            NotifyCommands();
        }

        public void SelectRight(IList<Int32> indexes)
        {
            _right = indexes;
            NotifyCommands();
        }


        private void ExecuteAddCommand()
        {
            // Example: with Current.Id 7, resources with ids 10, 11 and 12, and _right [0, 2],
            // this adds two relations, parent 10 child 7 and parent 12 child 7, each with a fresh
            // id from the session's object factory.
            foreach (Int32 p in _right)
            {
                var relation = new Relation {Id = Globals.CurrentSession.ObjectFactory.GetNextId()};

                _newRelationDelegate(relation, _current.Id, _resources[p].Id);
                _dataSet.Relations.Add(new CsObjectRow<Relation>(relation));
            }

            UpdateState();
        }

        private Boolean CanExecuteAddCommand()
        {
            return _current != null && _right != null && _right.Any();
        }

        private void ExecuteRemoveCommand()
        {
            foreach (Int32 index in _left)
            {
                // The lambda below captures this local copy of the index.
                Int32 i1 = index;

                ICsObjectRow<Relation> row =
                    _dataSet.Relations.FirstOrDefault(
                        x => _relationIdDelegate(x.CsObject) == _current.Id && _relationDelegate(x.CsObject) == _resources[i1].Id);

                _dataSet.Relations.Remove(row);
            }

            UpdateState();
        }

        private Boolean CanExecuteRemoveCommand()
        {
            return _current != null && _left != null && _left.Any();
        }
    }
}
