/*
 * Connects the generic selector to relation objects that link one owning object to other
 * resources. Four constructor delegates decide which resources are candidates, which relation
 * field names the owner, which field names the selected resource, and how a new relation is filled
 * in. Load turns the server response into the candidate list and starting selection. Save later
 * turns the net difference into Create and Delete requests, relying on the object and relations
 * kept by Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.DetailViews.Shared.Groups
{
    public abstract class CsObjectPageSelectorViewModel : ResourceSelectorViewModel, ICSObjectPageViewModel, IGarvanexPageViewModel, IViewModel, INotifyPropertyChanged, IErrorSource, IChangeable
    {
        protected CsObjectPageSelectorViewModel(Func<IResource, bool> resourceIncludedGetter, Func<Relation, int> relationIdentifierGetter, Func<Relation, int> selectedResourceIdGetter, Action<Relation, int, int> relationIdentifiersSetter)
        {
            _resourceIncludedGetter = resourceIncludedGetter;
            _relationIdentifierGetter = relationIdentifierGetter;
            _selectedResourceIdGetter = selectedResourceIdGetter;
            _relationIdentifiersSetter = relationIdentifiersSetter;
        }

        public virtual void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            // Only relations whose owner field equals this object's ID are kept; a null response
            // gives none, so every ID starts unselected.
            _relations = response != null ? new List<Relation>(response.GetCsObjects<Relation>().Where(x => _relationIdentifierGetter(x) == _resource.Id)) : new List<Relation>();
            // Candidates come from the session's cached Resource data, excluding the object itself
            // so it cannot be related to itself; without an inclusion delegate the list is empty.
            var resources = _resourceIncludedGetter != null ? Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(x => _resourceIncludedGetter(x) && x.Id != _resource.Id).ToList() : new List<Resource>();
            var selectedIds = new List<int>(_relations.Select(x => _selectedResourceIdGetter(x)));
            Load(resources, selectedIds);
        }

        public virtual void Save(ICSObject resource, UpdateRequest request)
        {
            IList<int> addedIds, removedIds;
            GetChanges(out addedIds, out removedIds);

            foreach (var id in addedIds)
            {
                var relation = new Relation();
                // Each new relation takes a fresh ID from the session's object factory before the
                // setter fills in its two ends.
                relation.Id = Globals.CurrentSession.ObjectFactory.GetNextId();

                _relationIdentifiersSetter(relation, _resource.Id, id);

                var request1 = new UpdateRequestObject(RequestOperationType.Create, relation);
                request.UpdateRequestObjects.Add(request1);
            }

            foreach (var id in removedIds)
            {
                // Finds the first loaded relation pointing at the removed ID; First throws if none
                // exists.
                var relation = _relations.First(x => _selectedResourceIdGetter(x) == id);
                var request3 = new UpdateRequestObject(RequestOperationType.Delete, relation);
                request.UpdateRequestObjects.Add(request3);
            }
        }

        public override void FillObjectRequest(ObjectRequestEx request)
        {
            // Asks for Relation objects so that the response later passed to Load contains them.
            request.RequestObjectType(CSObjectTypes.Relation);
        }

        private readonly Func<Relation, int> _relationIdentifierGetter;
        private readonly Action<Relation, int, int> _relationIdentifiersSetter;
        private readonly Func<IResource, bool> _resourceIncludedGetter;
        private readonly Func<Relation, int> _selectedResourceIdGetter;
        private IList<Relation> _relations;
        private ICSObject _resource;
    }
}
