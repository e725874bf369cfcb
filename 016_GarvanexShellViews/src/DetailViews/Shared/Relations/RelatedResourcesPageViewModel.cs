/*
 * Builds the list of resources that a loaded object is parent of in relations. FillObjectRequest
 * asks for resources and relations, Load turns the returned relations into sorted grid items, and
 * Save does nothing.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Shared.Relations
{
  public class RelatedResourcesPageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
  {
    private ICSObject _resource;

    public RelatedResourcesPageViewModel()
    {
      this.ItemsModel = new CsObjectsGridViewModel(null);
    }

    public CsObjectsGridViewModel ItemsModel { get; private set; }

    public void Load(ICSObject resource, ObjectResult response)
    {
      _resource = resource;

      using (this.ItemsModel.Items.SuspendListChangedEvents(true))
      {
        this.ItemsModel.Items.Clear();
        if (response != null)
        {
          // The sorted set orders targets by CSObjectComparer.Default and drops any it treats as
          // equal, so a child linked twice appears once.
          var items = new SortedSet<ICSObject>(CSObjectComparer.Default);
          var relations = response.GetCsObjects<Relation>();
          foreach (var relation in relations)
          {
            // Relations where the resource is the child are skipped.
            if (relation.ParentId == resource.Id)
            {
              // A child missing from the session cache still shows, as an UnknownResource carrying
              // its id.
              Resource target = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(relation.ChildId) 
              ?? new UnknownResource(relation.ChildId);
              items.Add(target);
            }
          }
          foreach (var item in items)
          {
            this.ItemsModel.Items.Add(new CsTreeGridItem(item, null));
          }
        }
      }

      base.ResetChanges();
      base.UpdateState();
    }

    public void Save(ICSObject resource, UpdateRequest request)
    {
      // no op
    }

    public override void FillObjectRequest(ObjectRequestEx request)
    {
      request.RequestObjectType(CSObjectTypes.Resource);
      request.RequestObjectType(CSObjectTypes.Relation);
    }
  }
}
