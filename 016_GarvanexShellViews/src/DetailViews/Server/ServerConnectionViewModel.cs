/*
 * Edits one server's connection settings: its address, internal and public VMS, HTTP and HTTPS
 * ports, SNMP settings, multicast mode, HTTPS certificate and network, plus the
 * connection-encryption flag kept in the system policies. Load takes the Connection from the
 * server response, or builds a default one, then resolves the network and seeds the certificate
 * and network selectors. It finds the shared Policies object through the parent view model, then
 * resets change tracking so the loaded values become the baseline. The constructor wires the
 * sub-properties, the two selection commands and the validation rules. Save writes the edited
 * connection, and the policies when present, into the update request.
 */
using System;
using System.ComponentModel;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Infrastructure.Utililities;
using CentralServer;
using System.Linq;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using System.Windows.Forms;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.Server
{
	public class ServerConnectionViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, IGarvanexPageViewModel, IViewModel, INotifyPropertyChanged, IErrorSource, IChangeable
	{
		/// <summary>
		/// The Connection being edited; every port, address and SNMP property reads and writes
		/// through it, and Load replaces it.
		/// </summary>
		[TrackChanges]
		private Connection _connection;

		/// <summary>
		/// Null, or an Id of 0, means no network is assigned; HasNetwork and InternetIp both treat
		/// either case as none.
		/// </summary>
		[TrackChanges]
		private CentralServer.Network _network;

		/// <summary>
		/// Can stay null after Load; then the encryption flag is marked not applicable and Save
		/// leaves the policies alone.
		/// </summary>
		private Policies _policies;

		/// <summary>
		/// Set by Load; gives a default connection its ResourceId and is passed as context when
		/// picking a certificate.
		/// </summary>
		private CentralServer.Server _resource;

		public ICommand ChangeNetworkCommand
		{
			get;
			private set;
		}

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public ImageTextProperty DigitalCertificateId
		{
			get;
			private set;
		}

		[TrackChanges]
		public bool EnableHttps
		{
			get
			{
				return this._connection.EnableHttps;
			}
			set
			{
				base.SetProperty2<bool>(() => this._connection.EnableHttps, delegate(bool x)
				{
					this._connection.EnableHttps = x;
				}, value, "EnableHttps");
			}
		}

		/// <summary>
		/// Stored as an int: setting true writes 1 and false writes 0, and the getter reads true
		/// only for exactly 1, so any other stored value shows as unchecked.
		/// </summary>
		[TrackChanges]
		public bool EnableMulticastMode
		{
			get
			{
				return this._connection.MulticastMode == 1;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.MulticastMode, delegate(int x)
				{
					this._connection.MulticastMode = x;
				}, value ? 1 : 0, "EnableMulticastMode");
			}
		}

		/// <summary>
		/// Read by the ServerIp validation rule, where host names are accepted only while this is
		/// false.
		/// </summary>
		[NotifyPropertyChanged(false)]
		public bool HasNetwork
		{
			get
			{
				return this._network != null && this._network.Id != 0;
			}
		}

		[TrackChanges]
		public int InternetHttpPort
		{
			get
			{
				return this._connection.HttpPortPublic;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.HttpPortPublic, delegate(int x)
				{
					this._connection.HttpPortPublic = x;
				}, value, "InternetHttpPort");
			}
		}

		[TrackChanges]
		public int InternetHttpsPort
		{
			get
			{
				return this._connection.HttpsPortPublic;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.HttpsPortPublic, delegate(int x)
				{
					this._connection.HttpsPortPublic = x;
				}, value, "InternetHttpsPort");
			}
		}

		/// <summary>
		/// Read-only: the public address comes from the selected network, and it is empty when none
		/// is selected.
		/// </summary>
		[NotifyPropertyChanged(false), TrackChanges]
		public string InternetIp
		{
			get
			{
				if (this._network == null || this._network.Id == 0)
				{
					return string.Empty;
				}
				return this._network.PublicIp;
			}
		}

		[TrackChanges]
		public int InternetVmsPort
		{
			get
			{
				return this._connection.VmsPortPublic;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.VmsPortPublic, delegate(int x)
				{
					this._connection.VmsPortPublic = x;
				}, value, "InternetVmsPort");
			}
		}

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public BaseProperty<bool> IsConnectionEncryptionEnabled
		{
			get;
			private set;
		}

		/// <summary>
		/// True when the SecurityCenterEnhanced feature is absent; it turns off ServerIp validation
		/// and hides the network selector.
		/// </summary>
		public bool IsLimited
		{
			get
			{
				return !Globals.Features.Contains(Garvanex.Data.Feature.SecurityCenterEnhanced);
			}
		}

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public ImageTextProperty NetworkId
		{
			get;
			private set;
		}

		public ICommand SelectSslCertificateCommand
		{
			get;
			private set;
		}

		[TrackChanges]
		public int ServerHttpPort
		{
			get
			{
				return this._connection.HttpPort;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.HttpPort, delegate(int x)
				{
					this._connection.HttpPort = x;
				}, value, "ServerHttpPort");
			}
		}

		[TrackChanges]
		public int ServerHttpsPort
		{
			get
			{
				return this._connection.HttpsPort;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.HttpsPort, delegate(int x)
				{
					this._connection.HttpsPort = x;
				}, value, "ServerHttpsPort");
			}
		}

		[TrackChanges]
		public string ServerIp
		{
			get
			{
				return this._connection.Address;
			}
			set
			{
				base.SetProperty2<string>(() => this._connection.Address, delegate(string x)
				{
					this._connection.Address = x;
				}, value, "ServerIp");
			}
		}

		[TrackChanges]
		public int ServerVmsPort
		{
			get
			{
				return this._connection.VmsPort;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.VmsPort, delegate(int x)
				{
					this._connection.VmsPort = x;
				}, value, "ServerVmsPort");
			}
		}

		[TrackChanges]
		public string SnmpCommunity
		{
			get
			{
				return this._connection.SnmpCommunity;
			}
			set
			{
				base.SetProperty2<string>(() => this._connection.SnmpCommunity, delegate(string x)
				{
					this._connection.SnmpCommunity = x;
				}, value, "SnmpCommunity");
			}
		}

		[TrackChanges]
		public int SnmpPort
		{
			get
			{
				return this._connection.SnmpPort;
			}
			set
			{
				base.SetProperty2<int>(() => this._connection.SnmpPort, delegate(int x)
				{
					this._connection.SnmpPort = x;
				}, value, "SnmpPort");
			}
		}

		public ServerConnectionViewModel()
		{
			// Gives the bound getters a Connection to read before Load runs; without it, any
			// property read would throw on a null _connection.
			this._connection = new Connection();
			ValidatableViewModel.AssignSubmodel(this, (ServerConnectionViewModel x) => x.IsConnectionEncryptionEnabled, new BaseProperty<bool>(false));
			ValidatableViewModel.AssignSubmodel<ServerConnectionViewModel, ImageTextProperty>(this, (ServerConnectionViewModel x) => x.DigitalCertificateId, new Garvanex.Shell.Views.Common.ResourceIdImageTextProperty());
			ValidatableViewModel.AssignSubmodel<ServerConnectionViewModel, ImageTextProperty>(this, (ServerConnectionViewModel x) => x.NetworkId, new Garvanex.Shell.Views.Common.ResourceIdImageTextProperty());
			ImageTextProperty networkId = this.NetworkId;
			// Each time NetworkId raises Updating, its text is rebuilt from the current _network,
			// so the title follows whatever network the command last chose.
			networkId.Updating += new EventHandler(delegate(object sender, EventArgs e)
			{
				this.NetworkId.Text = CsObjectHelpers.GetDisplayTitle(this._network, Garvanex.Shell.Properties.Resources.ServerConnectionViewModel_NetworkTitle);
			});
			CommandViewModel.SetCommand<ServerConnectionViewModel, ICommand>(this, (ServerConnectionViewModel x) => x.ChangeNetworkCommand, new HardCommand(new System.Action(this.ExecuteChangeNetworkCommand), new Func<bool>(this.CanExecuteChangeNetworkCommand)));
			CommandViewModel.SetCommand<ServerConnectionViewModel, ICommand>(this, (ServerConnectionViewModel x) => x.SelectSslCertificateCommand, new HardCommand(new System.Action(this.ExecuteSelectSslCertificateCommand), new Func<bool>(this.CanExecuteSelectSslCertificateCommand)));
			// ServerIp passes when the view is limited, or when it is a valid IP address, or when
			// it is a valid host name and no network is set. For example, a host name is accepted
			// until a network with a non-zero Id is chosen, and is rejected after that.
			base.AddValidationRule<ServerConnectionViewModel, string>(() => this.ServerIp, () => this, (ServerConnectionViewModel x) => this.IsLimited || ValidationHelpers.IsValidIpAddress(x.ServerIp) || (!this.HasNetwork && ValidationHelpers.IsValidHostName(x.ServerIp)), (ServerConnectionViewModel x) => Garvanex.Shell.Properties.Resources.ServerConnectionViewModel_IPAddressField_Error);
			// Only the VMS port also rejects 0 explicitly; the other port rules that follow rely
			// on IsValidPort alone.
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.ServerVmsPort, () => this, (ServerConnectionViewModel x) => x.ServerVmsPort != 0 && ValidationHelpers.IsValidPort(x.ServerVmsPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.ServerHttpPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.ServerHttpPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.ServerHttpsPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.ServerHttpsPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.InternetVmsPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.InternetVmsPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.InternetHttpPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.InternetHttpPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.InternetHttpsPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.InternetHttpsPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			base.AddValidationRule<ServerConnectionViewModel, int>(() => this.SnmpPort, () => this, (ServerConnectionViewModel x) => ValidationHelpers.IsValidPort(x.SnmpPort), (ServerConnectionViewModel x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat, new object[0]));
			// A certificate is required only while HTTPS is enabled; with EnableHttps true, a
			// selected Value of 0 fails this rule.
			this.DigitalCertificateId.AddValidationRule<ImageTextProperty, string>((ImageTextProperty x) => x.Text, () => this.DigitalCertificateId, (ImageTextProperty x) => !this.EnableHttps || !object.Equals(x.Value, 0), (ImageTextProperty x) => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat, new object[0]));
			// Decided once, at construction, from the current feature set.
			this.NetworkId.IsApplicable = !this.IsLimited;
		}

		/// <summary>
		/// Changing the encryption flag needs a server restart, so the user is asked to confirm;
		/// the method returns false unless the answer is Yes, and true when the flag is unchanged
		/// or not applicable.
		/// </summary>
		public override bool BeforeCreateUpdateRequest()
		{
			if (this.IsConnectionEncryptionEnabled.IsApplicable && this.IsConnectionEncryptionEnabled.IsChanged)
			{
				DialogResult dialogResult = DialogUtils.ShowConfirmation(Garvanex.Shell.Properties.Resources.ServerViewModel_ServerRestartRequired, Garvanex.Shell.Properties.Resources.ServerViewModel_ServerRestartRequired_Question, Garvanex.Shell.Properties.Resources.Dialog_Caption_Warning, MessageBoxIcon.Exclamation, null);
				return dialogResult == DialogResult.Yes;
			}
			return true;
		}

		public void Load(ICSObject resource, ObjectResult response)
		{
			this._resource = (CentralServer.Server)resource;
			// Without a Connection in the response, a new one gets a fresh id from the session's
			// object factory and is linked to this server. Its internal and public ports match:
			// HTTP 8080, HTTPS 8083, VMS 60554, with HTTPS off.
			this._connection = (((response != null) ? response.GetCsObjects<Connection>().FirstOrDefault<Connection>() : null) ?? new Connection
			{
				Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
				HttpPort = 8080,
				HttpPortPublic = 8080,
				HttpsPort = 8083,
				HttpsPortPublic = 8083,
				VmsPortPublic = 60554,
				VmsPort = 60554,
				ResourceId = this._resource.Id,
				EnableHttps = false
			});
			// The network is looked up only for a non-zero NetworkId; GetValueOrDefault can still
			// return null for an id it does not hold.
			this._network = ((this._connection.NetworkId != 0) ? Globals.CurrentSession.DataReader.GetData<CentralServer.Network>().GetValueOrDefault(this._connection.NetworkId) : null);
			this.NetworkId.Value = this._connection.NetworkId;
			this.DigitalCertificateId.Value = this._connection.CertId;
			// Policies is shared through the parent's Objects. Another page may already have put
			// it there, and SingleOrDefault throws if the list holds more than one.
			Policies policies = (Policies)base.ParentViewModel.Objects.SingleOrDefault((ICSObject x) => x.ObjectType == CSObjectTypes.Policies);
			if (policies != null)
			{
				this._policies = policies;
			}
			else if (response != null)
			{
				this._policies = response.GetCsObjects<Policies>().FirstOrDefault<Policies>();
				if (this._policies != null)
				{
					// Registering the instance taken from the response lets sibling pages find and
					// reuse this same object.
					base.ParentViewModel.Objects.Add(this._policies);
				}
			}
			if (this._policies != null)
			{
				CentralServer.ServerSystemPolicies systemPolicies = this._policies.GetSystemPolicies();
				this.IsConnectionEncryptionEnabled.ValueT = systemPolicies.IsConnectionEncryptionEnabled;
			}
			// The encryption flag is editable only when a Policies object was found.
			this.IsConnectionEncryptionEnabled.IsApplicable = (this._policies != null);
			// Makes the values just loaded the baseline, so loading alone does not count as an
			// edit.
			base.ResetChanges();
			base.UpdateState();
		}

		public void Save(ICSObject resource, UpdateRequest request)
		{
			// Without the AutoDetectVms feature, multicast mode is forced off before the
			// connection is serialized.
			if (!Globals.Features.Contains(Garvanex.Data.Feature.AutoDetectVms))
			{
				this.EnableMulticastMode = false;
			}
			// The certificate choice lives in the selector until here, so it is copied back before
			// ToUpdateRequestObject is called.
			this._connection.CertId = (int)this.DigitalCertificateId.Value;
			request.UpdateRequestObjects.Add(this._connection.ToUpdateRequestObject());
			if (this._policies == null)
			{
				return;
			}
			// The system policies are read, changed and written back as a whole; only the
			// encryption flag is altered.
			CentralServer.ServerSystemPolicies systemPolicies = this._policies.GetSystemPolicies();
			systemPolicies.IsConnectionEncryptionEnabled = this.IsConnectionEncryptionEnabled.ValueT;
			this._policies.SetSystemPolicies(systemPolicies);
			// Another page may already have added this same Policies object to the request, so it
			// is added only when no entry refers to it.
			UpdateRequestObject updateRequestObject = request.UpdateRequestObjects.FirstOrDefault((UpdateRequestObject x) => x.CSObject == this._policies);
			if (updateRequestObject == null)
			{
				request.UpdateRequestObjects.Add(this._policies.ToUpdateRequestObject());
			}
		}

		public bool CanExecuteChangeNetworkCommand()
		{
			return true;
		}

		public void ExecuteChangeNetworkCommand()
		{
			// The current network is passed by ref; on success, the chosen one is re-read from the
			// cache by its id.
			IResource resource = this._network;
			if (Utils.SelectNetwork(ref resource))
			{
				this._network = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Network>(resource.Id);
				// A selection missing from the cache clears the network to 0.
				this._connection.NetworkId = ((this._network == null) ? 0 : this._network.Id);
				this.NetworkId.Value = this._connection.NetworkId;
				base.UpdateState();
			}
		}

		private bool CanExecuteSelectSslCertificateCommand()
		{
			return true;
		}

		private void ExecuteSelectSslCertificateCommand()
		{
			// The current certificate id, or 0 when none is set, preselects the entry in the
			// picker, which is scoped to this server.
			Resource resource = new Resource
			{
				Id = (int)(this.DigitalCertificateId.Value ?? 0)
			};
			IResource resource2 = resource;
			bool flag = Utils.SelectDigitalCertificate(ref resource2, new ResourceContext
			{
				Server = this._resource
			}, true);
			if (flag)
			{
				this.DigitalCertificateId.Value = resource2.Id;
			}
			// Called whether or not a certificate was picked, so the selector's state is refreshed
			// even when the dialog is cancelled.
			this.DigitalCertificateId.UpdateState();
		}
	}
}
