/*
 * Registers the counter's single Details page and sets a CounterViewModel as the view's model.
 * Each call to the page's activator builds a new CounterDetailPageView with a fresh
 * CounterDetailViewModel.
 */
using System;
using CentralServer;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.Counter
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public partial class CounterView : CsObjectView
    {
        #region Public Constructors

        public CounterView()
        {
            InitializeComponent();

            ViewInfos.Add(
                PageViewType.Details,
                new ViewInfo
                {
                    Text = Properties.Resources.CounterView_Text,
                    Image = ImageHelper.GetImage16(ImageType.Dashboard),
                    Activator = () => new CounterDetailPageView {ViewModel = new CounterDetailViewModel(), Margin = new System.Windows.Forms.Padding(0)}
                });

            var viewModel = new CounterViewModel();
            ViewModel = viewModel;
        }
        #endregion
    }
}
