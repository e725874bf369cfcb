/*
 * Hosts a directories table and a directory editor under a title header. Binding hands each child
 * the matching view model from the page view model, and unbinding clears both.
 */
using System;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public partial class DirectoriesPageView
    {
        public DirectoriesPageView()
        {
            InitializeComponent();
            _editorView.VisibleChanged += _editorView_VisibleChanged;
        }

        public DirectoriesPageViewModel PageViewModel
        {
            get { return (DirectoriesPageViewModel) ViewModel; }
        }

        protected override void BindViewModel()
        {
            _tableView.ViewModel = PageViewModel.TableViewModel;
            _editorView.ViewModel = PageViewModel.EditorViewModel;
        }

        protected override void UnbindViewModel()
        {
            _tableView.ViewModel = null;
            _editorView.ViewModel = null;

            ControlBindings.Clear();
        }

        /// <summary>
        /// The splitter between the table and the editor is shown only while the editor is visible.
        /// </summary>
        private void _editorView_VisibleChanged(object sender, EventArgs e)
        {
            _splitter.Visible = _editorView.Visible;
        }
    }
}
