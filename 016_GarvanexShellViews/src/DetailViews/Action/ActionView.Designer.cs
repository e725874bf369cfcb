using Garvanex.Views;
using Garvanex.Shell.ViewModels;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class ActionView : CsObjectView
    {
        public ActionView()
        {
            InitializeComponent();

            ViewInfos.Add(PageViewType.UnknownAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new UnknownActionDetailView { ViewModel = new UnknownActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.WriteToApplicationLogAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new WriteToApplicationLogActionDetailView { ViewModel = new WriteToApplicationLogActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.WriteToAuditLogAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new WriteToAuditLogActionDetailView { ViewModel = new WriteToAuditLogActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.ActivateRecordingProfileAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new ActivateRecordingProfileActionDetailView { ViewModel = new ActivateRecordingProfileActionDetailViewModel(CentralServer.ActionTypes.ActivateRecordingProfile), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.ActivateSubstreamRecordingProfileAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new ActivateRecordingProfileActionDetailView { ViewModel = new ActivateRecordingProfileActionDetailViewModel(CentralServer.ActionTypes.ActivateSubstreamRecordingProfile), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.SendMailAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new SendMailActionDetailView { ViewModel = new SendMailActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.SendMailAndSnapshotAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new SendMailActionDetailView() { ViewModel = new SendMailAndSnapshotDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.RunProgramAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new RunProgramActionDetailView { ViewModel = new RunProgramActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.ActivatePtzPresetAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new ActivatePtzPresetActionDetailView { ViewModel = new ActivatePtzPresetActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.ControlDigitalOutputAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new ControlDigitalOutputActionDetailView { ViewModel = new ControlDigitalOutputActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.PopupObjectAction,
                new ViewInfo
                    {
                        Text = Properties.Resources.ActionView_Str_Details,
                        Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                        Activator = () => new ViewWrapper
                        {
                            View = new PopupObjectActionDetailView { ViewModel = new PopupObjectActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                    });
            ViewInfos.Add(PageViewType.HighlightOnMapAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new HighlightOnMapActionDetailView { ViewModel = new HighlightOnMapActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.SendHttpRequestAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new SendHttpRequestActionDetailView { ViewModel = new SendHttpRequestActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.SnmpTrapAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new SnmpTrapActionDetailView { ViewModel = new SnmpTrapActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.CreateBookmarkAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new CreateBookmarkActionDetailView { ViewModel = new CreateBookmarkActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.SendEventToClientAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new SendEventToClientActionDetailView { ViewModel = new SendEventToClientActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.ExternalServiceAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new ExternalServiceActionDetailView { ViewModel = new ExternalServiceActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.ExportSnapshotAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new ExportSnapshotActionDetailView { ViewModel = new ExportSnapshotActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.StartAudioOutputAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new StartAudioOutputActionDetailView { ViewModel = new StartAudioOutputActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.StopAudioOutputAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                        {
                            View = new StopAudioOutputActionDetailView { ViewModel = new StopAudioOutputActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                            Caption = Properties.Resources.ActionView_Str_Details
                        }
                });
            ViewInfos.Add(PageViewType.BolidOrionAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                    {
                        View = new BolidOrionActionDetailView { ViewModel = new BolidOrionActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                        Caption = Properties.Resources.ActionView_Str_Details
                    }
                });
            ViewInfos.Add(PageViewType.ManageAccessControlDoorAction,
                new ViewInfo
                {
                    Text = Properties.Resources.ActionView_Str_Details,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                    {
                        View = new ManageAccessControlDoorActionDetailView { ViewModel = new ManageAccessControlDoorActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                        Caption = Properties.Resources.ActionView_Str_Details
                    }
                });

            ViewInfos.Add(PageViewType.OpcClientAction,
                new ViewInfo
                {
                    Text = Properties.Resources.EventView_Text,
                    Image = Helpers.ImageHelper.GetImage16(ImageType.Details),
                    Activator = () => new ViewWrapper
                    {
                        View = new OpcClientActionDetailView { ViewModel = new OpcClientActionDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                        Caption = Properties.Resources.EventView_Caption
                    }
                });



            ViewModel = new ActionViewModel();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionView));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "UserView";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
