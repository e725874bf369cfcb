/*
 * Lets the user turn a cleanup time window on or off and set its start and end times. The checkbox
 * enables or disables both time editors and their labels, once at construction and again on each
 * check-state change. When a view model is attached, the three controls are bound to its
 * properties, writing back as each control property changes; on detach, the bindings are cleared.
 */
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
  /// <summary>
  /// Provides the view logic for the DevExpress view RetentionQuotaPage. Can be found on design at Views.DetailViews.Storage.
  /// </summary>
  public partial class RetentionQuotaPageView : GarvanexXtraView
  {
    /// <summary>
    /// Constructs the RetentionQuotaPageView object
    /// </summary>
    public RetentionQuotaPageView()
    {
      this.InitializeComponent();
      // The handler below fires only on later changes, so the initial state is synced here.
      this._fromLabel.Enabled = this._enableCleanup.Checked;
      this._from.Enabled = this._enableCleanup.Checked;
      this._toLabel.Enabled = this._enableCleanup.Checked;
      this._to.Enabled = this._enableCleanup.Checked;
      this._enableCleanup.CheckStateChanged += (o, e) =>
      {
        this._fromLabel.Enabled = this._enableCleanup.Checked;
        this._from.Enabled = this._enableCleanup.Checked;
        this._toLabel.Enabled = this._enableCleanup.Checked;
        this._to.Enabled = this._enableCleanup.Checked;
      };
      this.ViewModelBinding += RetentionQuotaPageView_ViewModelBinding;
      this.ViewModelUnbinding += RetentionQuotaPageView_ViewModelUnbinding;
    }

    void RetentionQuotaPageView_ViewModelBinding(object sender, System.EventArgs e)
    {
      // The cast throws if a view model of another type is attached.
      RetentionQuotaPageViewModel viewModel = (RetentionQuotaPageViewModel)base.ViewModel;

      this.ControlBindings.AddBinding(_enableCleanup, x => x.Checked, viewModel, x => x.IsEraserTimeIntervalAvailable, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      this.ControlBindings.AddBinding(_from, x => x.EditValue, viewModel, x => x.EraserTimeIntervalFromTime, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
      this.ControlBindings.AddBinding(_to, x => x.EditValue, viewModel, x => x.EraserTimeIntervalToTime, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

    }

    void RetentionQuotaPageView_ViewModelUnbinding(object sender, System.EventArgs e)
    {
      // Clearing on unbind lets the next bind add its three bindings afresh.
      this.ControlBindings.Clear();
    }

  }
}
