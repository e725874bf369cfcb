/*
 * Provides the detail page for editing a shared channel's source channel, substream and audio
 * flags, stream URL and credentials. Loading takes two steps: Load(ICSObject, ObjectResult) only
 * stores the channel, and the parameterless Load copies its settings into tracked fields and sets
 * the change baseline. Save writes the source id and substream flag back. It then builds a
 * GenericRtmpConfig and stores it through the setter matching SharedChannelType. SourceChannel is
 * a registered sub-model holding the source id, whose Updating handler derives its text and icon.
 */
using System;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.SharedChannel
{
    [Infrastructure.Bindings.View(typeof (SharedChannelDetailPageView))]
    public class SharedChannelDetailViewModel : PageViewModel, ISaveLoadUpdateRequest, ITitleProvider
    {
        private readonly SharedChannelViewModel _parent;

        /// <summary>
        /// Fields tagged TrackChanges take part in change tracking. Load assigns them directly
        /// rather than through SetProperty2, then calls ResetChanges so the loaded values become
        /// the unchanged baseline.
        /// </summary>
        [TrackChanges]
        private string _password;

        /// <summary>
        /// Set by Load(ICSObject, ObjectResult) and read by the parameterless Load, so the first
        /// must run before the second.
        /// </summary>
        private CentralServer.SharedChannel _resource;

        [TrackChanges]
        private SharedChannelTypes _sharedChannelType;

        [TrackChanges]
        private string _url;

        [TrackChanges]
        private bool _useAthentification;

        [TrackChanges]
        private bool _useAudio;

        [TrackChanges]
        private string _username;

        [TrackChanges]
        private bool _useSubstream;

        public SharedChannelDetailViewModel(SharedChannelViewModel parent)
        {
            _parent = parent;

		    // A value of 0 means no source channel. On update, the id is formatted with the
		    // resource display name formatter, and the shared channel icon appears only for a
		    // nonzero id.
		    SourceChannel= new ImageTextProperty(0);
            RegisterSubModel(() => SourceChannel);
            SourceChannel.Updating += (sender, e) =>
            {
                SourceChannel.Text = ((int)SourceChannel.Value).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter);
                SourceChannel.Image = (int)SourceChannel.Value != 0 ? ImageHelper.GetImage16(ImageType.SharedChannel) : null;
            };
            // The command can run only while IsNew is true, so the source channel is chosen only
            // for a channel that has not been saved.
            RegisterCommand(SelectChannelCommand= new HardCommand(ExecuteSelectChannelCommand, CanExecuteSelectChannelCommand));

            // Fails while the source id is 0, meaning no channel has been selected.
            SourceChannel.AddValidationRule(x => x.Text, () => SourceChannel, x => (int)x.Value != 0, x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldMustContainValue_ErrorFormat));
            
            AddValidationRule(() => Url, () => this, x => !string.IsNullOrWhiteSpace(x.Url), x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            
            // Username is required only when authentication is applicable and enabled. With
            // IsAuthenticationApplicable returning false, this rule always passes.
            AddValidationRule(() => Username, () => this, x => !IsAuthenticationApplicable || (!x.UseAthentification || !string.IsNullOrWhiteSpace(x.Username)), x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

            // SourceChannel.Value lives in the sub-model rather than in a tagged field, so it is
            // added to change tracking by expression.
            TrackChanges(() => SourceChannel.Value);
            RegisterGetIsChangedDelegate(() => IsNew);
        }

        public SharedChannelTypes SharedChannelType
        {
            get { return _sharedChannelType; }
            set { SetProperty2(ref _sharedChannelType, value); }
        }

		public Infrastructure.Bindings.ImageTextProperty SourceChannel{ get; private set; }

        public Infrastructure.Bindings.Commands.ICommand SelectChannelCommand { get; private set; }

        /// <summary>
        /// Set during Load from a negative resource Id, and it gates SelectChannelCommand.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsNew { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool IsAuthenticationApplicable
        {
            get { return false; }
        }

        public bool UseSubstream
        {
            get { return _useSubstream; }
            set { SetProperty2(ref _useSubstream, value); }
        }

        public bool UseAudio
        {
            get { return _useAudio; }
            set { SetProperty2(ref _useAudio, value); }
        }

        public bool UseAthentification
        {
            get { return _useAthentification; }
            set { SetProperty2(ref _useAthentification, value); }
        }
        public string Username
        {
            get { return _username; }
            set { SetProperty2(ref _username, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty2(ref _password, value); }
        }

        public string Url
        {
            get { return _url; }
            set { SetProperty2(ref _url, value); }
        }

	

        /// <summary>
        /// Only stores the channel; the page fields are filled by the parameterless Load.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = (CentralServer.SharedChannel) resource;
        }

        /// <summary>
        /// Expects a SharedChannel. Credentials go into the config only when authentication is
        /// applicable and enabled, and are otherwise null. A type outside Youtube, Wowza and
        /// GenericRTMP throws. After Load, Unknown has already been mapped to GenericRTMP.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            var sharedChannel = (CentralServer.SharedChannel) resource;
            sharedChannel.SourceId = (int)SourceChannel.Value;
            sharedChannel.UseSubstream = _useSubstream;
            var config = new GenericRtmpConfig {EnableAudio = _useAudio, Url = _url, UserName = IsAuthenticationApplicable && UseAthentification ? _username : null, Password = IsAuthenticationApplicable && UseAthentification ? _password : null };
            switch (_sharedChannelType)
            {
                case SharedChannelTypes.Youtube:
                    sharedChannel.SetYoutubeConfig(config);
                    break;
                case SharedChannelTypes.Wowza:
                    sharedChannel.SetWowzaConfig(config);
                    break;
                case SharedChannelTypes.GenericRTMP:
                    sharedChannel.SetGenericRtmpConfig(config);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public string Title
        {
            get
            {
                // Empty while no source channel is set, otherwise the text produced by
                // SourceChannel's Updating handler.
                return ((int)SourceChannel.Value != 0) ? SourceChannel.Text:String.Empty;   
            }
        }

        private bool CanExecuteSelectChannelCommand()
        {
            return this.IsNew;
        }

        private void ExecuteSelectChannelCommand()
        {
            // Wraps the current id in a Resource so it can be passed by ref. The id is written
            // back only if SelectChannel reports a selection.
            IResource resource=new Resource { Id =(int)SourceChannel.Value };

            if (Utils.SelectChannel(ref resource))
            {
                SourceChannel.Value = resource.Id;
            }
        }

        /// <summary>
        /// Requires Load(ICSObject, ObjectResult) first. An Unknown type becomes GenericRTMP with
        /// an empty config.
        /// </summary>
        public override void Load()
        {
            IsNew = _resource.Id < 0;
            _sharedChannelType = _resource.Type;
            SourceChannel.Reset( _resource.SourceId );
            _useSubstream = _resource.UseSubstream;
            GenericRtmpConfig config;
            switch (_sharedChannelType)
            {
                case SharedChannelTypes.Unknown:
                    this._sharedChannelType = SharedChannelTypes.GenericRTMP;
                    config = new GenericRtmpConfig();
                    break;
                case SharedChannelTypes.Youtube:
                    config = _resource.GetConfigAsYoutube();
                    break;
                case SharedChannelTypes.Wowza:
                    config = _resource.GetConfigAsWowza();
                    break;
                case SharedChannelTypes.GenericRTMP:
                    config = _resource.GetConfigAsGenericRtmp();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            this._url = config.Url;
            this._useAudio = config.EnableAudio;
            // Authentication counts as enabled whenever the stored username is non-empty, so a
            // null or "" username loads as false.
            this._useAthentification = !string.IsNullOrEmpty(config.UserName);
            this._username = config.UserName;
            this._password = config.Password;
            // Resets the baseline after the direct field writes so a freshly loaded page does not
            // count as edited.
            ResetChanges();
            UpdateState();
        }
       
    }
}
