using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
   /// <summary>
   /// Contract for a detail page hosted inside a parent object view.
   /// </summary>
   public interface IGarvanexPageViewModel : IViewModel
   {
      IGarvanexObjectViewModel ParentViewModel { get; }
      void SetParent(IGarvanexObjectViewModel viewModel);
      void Activate();
      void Initialize();
   }
}
