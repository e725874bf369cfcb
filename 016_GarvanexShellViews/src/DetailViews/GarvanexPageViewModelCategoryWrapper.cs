/*
 * Makes a page view model's changed state follow the parent view model's changes for one category.
 * Whenever the parent raises StateChanged, it re-runs change detection and property notifications.
 */
using System;

namespace Garvanex.Shell.Views.DetailViews
{
    public sealed class GarvanexPageViewModelCategoryWrapper
        : GarvanexPageViewModel
    {
        public GarvanexPageViewModelCategoryWrapper(string category)
        {
            // Check only by parent changes
            RegisterGetIsChangedDelegate(() => this.ParentViewModel != null && ParentViewModel.GetHasChanges(category), null);
        }

        /// <summary>
        /// The parent's StateChanged is subscribed only once a parent is assigned. Before that, the
        /// change check returns false because ParentViewModel is null.
        /// </summary>
        protected override void OnParent(IGarvanexObjectViewModel viewModel)
        {
            this.ParentViewModel.StateChanged += new EventHandler(ParentViewModel_IsChangedChanged);
        }

        private void ParentViewModel_IsChangedChanged(object sender, EventArgs e)
        {
            base.DetectChanges();
            this.NotifyProperties();
        }
    }
}
