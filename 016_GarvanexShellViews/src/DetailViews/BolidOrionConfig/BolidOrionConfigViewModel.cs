/*
 * A view model that holds the title, host and port of a config resource and validates all three.
 * Load copies the resource into the properties, records whether the resource is new, then resets
 * changes and updates state. Save copies the properties back into the resource. GetNewItem
 * supplies a fresh resource with the next session id, with Enabled set. Each edited property is
 * tracked under the "Details" category, which matches the single page type that is registered.
 */
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using System;

namespace Garvanex.Shell.Views.DetailViews.BolidOrionConfig
{
    /// <summary>
    /// Represents an object view model.
    /// </summary>
    public class BolidOrionConfigViewModel : ResourceViewModel<CentralServer.BolidOrionConfig>, ITitleProvider
    {
        #region ################################################### Fields ##########################################################

        private string _host;
        private int _port;
        private CentralServer.BolidOrionConfig _resource;
        private string _title;

        #endregion

        #region ################################################ Constructors #######################################################
        
        public BolidOrionConfigViewModel()
        {
            // Declares the one page type that BolidOrionConfigView supplies a ViewInfo for.
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));

            // Title fails when it is null, empty or only whitespace, so "  " is rejected.
            AddValidationRule<BolidOrionConfigViewModel, string>(() => this.Title, () => this, x => !String.IsNullOrWhiteSpace(x.Title), x => String.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // Host and port validity are both decided by ValidationHelpers; Port starts at 0 until
            // Load or an edit sets it.
            AddValidationRule<BolidOrionConfigViewModel, string>(() => this.Host, () => this, x => ValidationHelpers.IsValidHostName(x.Host), x => String.Format(Properties.Resources.GenericValidation_Field_NotValidHost_ErrorFormat));
            AddValidationRule<BolidOrionConfigViewModel, int>(() => this.Port, () => this, x => ValidationHelpers.IsValidPort(x.Port), x => String.Format(Properties.Resources.GenericValidation_Field_NotValidPort_ErrorFormat));
        }

        #endregion

        #region #################################################### Properties ####################################################

        /// <summary>
        /// Gets or sets Host.
        /// </summary>
        [TrackChanges(Category = "Details")]
        public string Host
        {
            get
            {
                return this._host;
            }

            [UsedImplicitly]
            set
            {
                // Each setter goes through SetProperty2 with the property's literal name, so the
                // string must be changed along with any rename.
                this.SetProperty2(ref this._host, value, "Host");
            }
        }

        /// <summary>
        /// Gets or sets IsNew.
        /// </summary>
        [NotifyPropertyChanged(false)]
        [TrackChanges]
        public bool IsNew { get; private set; }

        /// <summary>
        /// Gets or sets Port.
        /// </summary>
        [TrackChanges(Category = "Details")]
        public int Port
        {
            get
            {
                return this._port;
            }

            [UsedImplicitly]
            set
            {
                this.SetProperty2(ref this._port, value, "Port");
            }
        }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        [TrackChanges(Category = "Details")]
        public string Title
        {
            get
            {
                return this._title;
            }

            [UsedImplicitly]
            set
            {
                this.SetProperty2(ref this._title, value, "Title");
            }
        }

        #endregion

        #region ################################################## Explicit Implementations ########################################

        /// <summary>
        /// Creates new resource item.
        /// </summary>
        /// <returns>Item.</returns>
        protected override CentralServer.BolidOrionConfig GetNewItem()
        {
            // Title, Host and Port stay at their defaults; only Id and Enabled are filled in here.
            return new CentralServer.BolidOrionConfig
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Enabled = true
            };
        }

        /// <summary>
        /// Loads resource and updates Data Items with appropriate values.
        /// </summary>
        /// <param name="resource">Resource from which
        /// </param>
        /// <param name="response">Reponse from server.
        /// </param>
        protected override void Load(CentralServer.BolidOrionConfig resource, CentralServer.ObjectResult response)
        {
            // The three assignments below go through the public setters, so binding and validation
            // see each loaded value.
            this._resource = resource;

            this.Title = resource.Title;
            this.Host = resource.Host;
            this.Port = resource.Port;

            this.IsNew = resource.IsNew();

            // Runs only after every property, including IsNew, has been assigned; moving it
            // earlier would leave later assignments outside it.
            this.ResetChanges();

            this.UpdateState();
        }

        /// <summary>
        /// Updates current resource with values from data items.
        /// </summary>
        /// <param name="resource">Resource to update.
        /// </param>
        /// <param name="request">Update request.
        /// </param>
        protected override void Save(CentralServer.BolidOrionConfig resource, CentralServer.UpdateRequest request)
        {
            // Writes back only the three edited fields; Id, Enabled and IsNew are left as they are
            // on the resource.
            resource.Title = this.Title; 
            resource.Host = this.Host;
            resource.Port = this.Port;
        }

        #endregion
    }
}
