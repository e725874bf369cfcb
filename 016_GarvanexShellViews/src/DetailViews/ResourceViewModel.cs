/*
 * Base detail view model for a resource type T. Its constructor registers extra pages based on
 * server metadata about T. Load and Reload read an existing resource through the data manager with
 * a request that the page view models can extend, while a new resource skips the read. Both then
 * hand the response, or null, to ProcessResponse, which passes it on to the subclass hook, the
 * page view models and OnLoaded.
 */
using System.Linq;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews
{
  public abstract class ResourceViewModel<T> : CSObjectViewModel<T> where T : class, IResource, new()
  {
    protected ResourceViewModel()
    {
      var csObjectInfo = ServerModelHelpers.GetCsObjectInfo(typeof (T));
      if (ServerModelHelpers.GetMembershipFunction(csObjectInfo.CsObjectType) != null)
      {
        // The delegate reads CsObject when it is evaluated, not now, so it hides the page for
        // whichever object is loaded at that time.
        PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Membership) { IsVisibleDelegate = () => !CsObject.IsSystemObject });
      }
      if (ServerModelHelpers.GetMemberFunction(csObjectInfo.CsObjectType) != null)
      {
        PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Members));
      }
      // Verbs where T acts on any resource type; ResourceType.Any is passed as the other side
      // of the pair.
      if (ServerModelHelpers.GetVerbs((ResourceType)csObjectInfo.CsObjectType, ResourceType.Any).Any())
      {
        PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.UserResources) { IsVisibleDelegate = () => !CsObject.IsSystemObject });
      }
      // This is the reverse direction: verbs where any resource type acts on T.
      if (ServerModelHelpers.GetVerbs(ResourceType.Any, (ResourceType)csObjectInfo.CsObjectType).Any())
      {
        PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.ResourceUsers));
      }
    }

    protected ObjectResult LastResponse { get; private set; }

    protected virtual void FillObjectRequestEx(ObjectRequestEx request)
    {
      // Only page view models that already exist and implement IGarvanexPageViewModel add to the
      // request.
      foreach (var pageViewModel in PageViewModelInfos.Select(x => x.Value.ViewModel).Where(x => x != null).OfType<IGarvanexPageViewModel>())
      {
        pageViewModel.FillObjectRequest(request);
      }
    }

    protected override void Load(T resource)
    {
      ObjectResult response;
      T objResource;
      if (!resource.IsNew())
      {
        response = ReadFromDataBase(resource);
        // If the response holds no object with the same Id, objResource is null and null is passed
        // to base.Load.
        objResource = response.GetCsObjects<T>().FirstOrDefault(x => x.Id == resource.Id);
      }
      else
      {
        // A new resource has nothing stored yet, so no read is made and the pages receive a null
        // response.
        response = null;
        objResource = resource;
      }
      base.Load(objResource);
      ProcessResponse(response);
      // This runs after the pages have received the response.
      LoadContext();
    }

    protected virtual void Load(T resource, ObjectResult response)
    {
      
    }

    protected virtual void LoadContext()
    {
      // When the view is opened from a parent group, that group is preselected on the membership
      // page, provided that page is registered and its view model implements ISelector.
      if (Context != null && Context.ParentGroup != null)
      {
        if (!PageViewModelInfos.ContainsKey(PageViewType.Membership))
        {
          return;
        }
        var membershipPageViewModel = PageViewModelInfos[PageViewType.Membership].ViewModel as ISelector;
        if (membershipPageViewModel == null)
        {
          return;
        }
        membershipPageViewModel.Select(Context.ParentGroup.Id);
      }
    }

    protected virtual void OnLoaded(T resource)
    {

    }

    protected virtual ObjectResult ReadFromDataBase(T resource)
    {
      var request = new ObjectRequestEx
      {
        Resources = { resource }
      };
      FillObjectRequestEx(request);
      var response = Globals.CurrentSession.DataManager.GetObjects(request);
      return response;
    }

    protected override void Reload()
    {
      // Unlike Load and the new-object branch below, re-reading an existing object does not call
      // LoadContext.
      if (!CsObject.IsNew())
      {
        var response = ReadFromDataBase(CsObject);
        var commandExecuter = response.GetCsObjects<T>().FirstOrDefault(x => x.Id == CsObject.Id);
        base.Load(commandExecuter);
        ProcessResponse(response);
      }
      else
      {
        base.Reload();
        ProcessResponse(null);
        LoadContext();
      }
    }

    private void ProcessResponse(ObjectResult response)
    {
      LastResponse = response;
      // The subclass Load hook runs before any page view model receives the response, and OnLoaded
      // runs after all of them.
      using (this.Initializer())
      {
        Load(CsObject, response);
      }
      foreach (var csObjectInfo in PageViewModelInfos)
      {
        var csObjectPageViewModel = csObjectInfo.Value.ViewModel as ICSObjectPageViewModel;
        if (csObjectPageViewModel == null)
        {
          continue;
        }
        csObjectPageViewModel.Load(CsObject, response);
      }
      OnLoaded(CsObject);
    }
  }
}
