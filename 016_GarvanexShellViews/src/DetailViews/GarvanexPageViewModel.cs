/*
 * Base class for detail-page view models. SetParent stores the owning object view model and then
 * calls the OnParent hook. Activate runs the OnActivating hook. The other virtual members are
 * empty defaults for subclasses to override.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
   public abstract class GarvanexPageViewModel : ChangeableViewModel, IGarvanexPageViewModel
   {
      protected GarvanexPageViewModel()
      {
      }

      public IGarvanexObjectViewModel ParentViewModel { get; protected set; }

      public void SetParent(IGarvanexObjectViewModel viewModel)
      {
         // The parent is assigned before OnParent runs, so the hook can already read
         // ParentViewModel.
         ParentViewModel = viewModel;
         OnParent(viewModel);
      }

      public void Activate()
      {
         OnActivating();
      }

      public virtual void Initialize()
      {
      }

      public virtual void FillObjectRequest(ObjectRequestEx request)
      {
      }

      /// <summary>
      /// The default of true sets no condition; a subclass can return false instead.
      /// </summary>
      public virtual bool BeforeCreateUpdateRequest()
      {
          return true;
      }

      protected virtual void OnActivating()
      {
      }

      protected virtual void OnParent(IGarvanexObjectViewModel viewModel)
      {
      }
   }
}
