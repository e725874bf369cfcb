/*
 * Lets a page view model expose the object view model that owns it.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
   public partial interface IGarvanexPageViewModel : IViewModel
   {
      IGarvanexObjectViewModel ParentViewModel { get; }
   }
}
