/*
 * Banner control that shows an information view above a limitation view, split by a thin line. Its
 * view model supplies the child view model for each of the two views.
 */
using System.Linq.Expressions;

using Garvanex.Controls.Controls;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    /// Баннер, отображающий информацию об объекте и ограничения, наложенные на объект.
    /// </summary>
    public partial class TableViewBannerView : GarvanexXtraView
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="TableViewBannerView"/>.
        /// </summary>
        public TableViewBannerView()
        {
            this.InitializeComponent();
            // The TableViewBannerViewModel property casts ViewModel to this type.
            this.ViewModelType = typeof(TableViewBannerViewModel);
        }

        private TableViewBannerViewModel TableViewBannerViewModel
        {
            get
            {
                return (TableViewBannerViewModel)this.ViewModel;
            }
        }

        /// <inheritdoc/>
        protected override void BindViewModel()
        {
            // Each child view gets its own view model from the banner's model. Unbinding sets both
            // to null, so the children drop them.
            this._information.ViewModel = this.TableViewBannerViewModel.InformationViewModel;
            this._limitation.ViewModel = this.TableViewBannerViewModel.LimitiationViewModel;
        }

        /// <inheritdoc/>
        protected override void UnbindViewModel()
        {
            this._information.ViewModel = null;
            this._limitation.ViewModel = null;
        }
    }
}
