/*
 * Page view model that supplies a title. While auto-titling is on, each Updating event rebuilds
 * the title from GenerateTitle. Setting Title directly turns auto-titling off.
 */
using System;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
   public abstract class TitleProviderResourcePageViewModel : GarvanexPageViewModel, ITitleProvider
   {
      /// <summary>
      /// This starts false, so titles are generated only once a subclass sets it to true.
      /// </summary>
      protected bool IsAutoTitle;
      protected string ViewTitle;

      protected TitleProviderResourcePageViewModel()
      {
         Updating += TitleProviderResourcePageViewModelUpdating;
      }

      void TitleProviderResourcePageViewModelUpdating(object sender, EventArgs e)
      {
         if (!IsAutoTitle)
            return;

         // If GenerateTitle returns " Pump 3 ", "Pump 3" is stored; if it returns null, an empty
         // string is stored.
         var title = (GenerateTitle() ?? "").Trim();
         ViewTitle = title;
      }

      [NotifyPropertyChanged(false)]
      public string Title
      {
         get { return ViewTitle; }
         [UsedImplicitly]
         set
         {
            // After a title is set by hand, later Updating events no longer overwrite it.
            IsAutoTitle = false;
            SetField2(ref ViewTitle, value);
         }
      }

      protected virtual string GenerateTitle()
      {
         return null;
      }
   }
}
