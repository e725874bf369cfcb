/*
 * Binds a view model's failover settings to this view: a cluster and a server editor showing a
 * title and image, three timeout boxes and an auto-recovery check box. Binding happens in OnLoad,
 * so ViewModel must be set before the control loads. The parent server detail's IsFailoverNode
 * flag decides whether the server, auto-recovery and recovery-timeout rows are shown.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    public partial class FailoverView : DetailPageView
    {
        private FailoverViewModel _viewModel;

        public FailoverView()
        {
            InitializeComponent();

		    _failoverServer.GarvanexIconTextEditButton.IsButtonVisible = false;
        }

        public override object ViewModel
        {
            get { return _viewModel; }
            // Any object that is not a FailoverViewModel throws InvalidCastException here. A null
            // passes the cast, but BindViewModel then fails on load.
            set { _viewModel = (FailoverViewModel) value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, so it uses whatever view model was assigned between
            // construction and load.
            BindViewModel();
        }

        private void BindViewModel()
        {
            // The cluster and server editors only display view model values. The cluster changes
            // solely through the command on its button. The server editor's button is hidden in
            // the constructor.
            ControlBindings.AddOneWayBinding(_failoverCluster.GarvanexIconTextEditButton.IconTextEdit,
                                             x => x.Text, _viewModel,
                                             x => x.FailoverClusterTitle);
            ControlBindings.AddOneWayBinding(_failoverCluster.GarvanexIconTextEditButton.IconTextEdit,
                                             x => x.Image, _viewModel,
                                             x => x.FailoverClusterImage);
            ControlBindings.AddCommandBinding(_failoverCluster.GarvanexIconTextEditButton.SimpleButton,
                                              _viewModel.ChangeFailoverClusterCommand);
            ControlBindings.AddOneWayBinding(_failoverServer.GarvanexIconTextEditButton.IconTextEdit,
                                             x => x.Text, _viewModel,
                                             x => x.FailoverServerTitle);
			ControlBindings.AddOneWayBinding(_failoverServer.GarvanexIconTextEditButton.IconTextEdit,
											 x => x.Image, _viewModel,
											 x => x.FailoverServerImage);
			// These bindings run both ways, so edits to the timeouts and the check box are written
			// back to the view model.
			ControlBindings.AddBinding(_failoverTimeout.TextEdit,
                                       x => x.EditValue, _viewModel,
                                       x => x.FailoverTimeout);
            ControlBindings.AddBinding(_failoverSafeLoadTimeout.TextEdit,
                                       x => x.EditValue, _viewModel,
                                       x => x.FailoverSafeLoadTimeout);
			ControlBindings.AddBinding(_autoRecovery.CheckEdit,
								   x => x.EditValue, _viewModel,
                                   x => x.FailoverAutoRecovery);
            ControlBindings.AddBinding(_failoverRecoveryTimeout.TextEdit,
                                       x => x.EditValue, _viewModel,
                                       x => x.FailoverRecoveryTimeout);



            // ParentViewModel must be a ServerViewModel, or this cast throws. The action receives
            // the IsFailoverNode value.
            ControlBindings.AddActionPropertyBinding(this,
                ((ServerViewModel) _viewModel.ParentViewModel).ServerDetailViewModel,
                x => x.IsFailoverNode,
                (view, b) => UpdateFailoverNodeVisibility(view, b));

            ControlBindings.Register(new DxPropertyErrorManager(this)
            {
                DataSource = _viewModel
            });

            // Maps each timeout property's name to the caption of its editor.
            _viewModel.FieldNames[ReflectionHelpers.GetPropertyName<FailoverViewModel, int>(x => x.FailoverTimeout)] =
                _failoverTimeout.Caption;
            _viewModel.FieldNames[ReflectionHelpers.GetPropertyName<FailoverViewModel, int>(x => x.FailoverSafeLoadTimeout)] =
                _failoverSafeLoadTimeout.Caption;
                _viewModel.FieldNames[ReflectionHelpers.GetPropertyName<FailoverViewModel, int>(x => x.FailoverRecoveryTimeout)] =
                    _failoverRecoveryTimeout.Caption;
        }

        private void UpdateFailoverNodeVisibility(FailoverView view, bool isFailoverNode)
        {
            using (_table.NoLayout(true))
            {
                // True hides these three rows. The cluster and the first two timeouts stay
                // visible.
                _failoverServer.Visible = !isFailoverNode;
                _autoRecovery.Visible = !isFailoverNode;
                _failoverRecoveryTimeout.Visible = !isFailoverNode;
            }
        }
    }
}
