/*
 * Wraps one of three server configuration kinds as a row for an access control table, handing the
 * config to the ResourceTableItem base and copying only the fields that kind carries. Access
 * control and Bolid Orion configs fill AccessControlType and an Enableable wrapper built from
 * getter and setter lambdas over their Enabled flag, while door configs leave both null.
 */
using CentralServer;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.AccessControl
{
    public class AccessControlTableItem : ResourceTableItem
    {
        #region Constructors
        public AccessControlTableItem(AccessControlConfig config)
            : base(config)
        {
            AccessControlType = config.AccessControlType;
            Enableable = new EnableableCsObject<AccessControlConfig>(config, x => x.Enabled, (x, b) => x.Enabled = b);
        }
        public AccessControlTableItem(DoorConfig config)
            : base(config)
        {
            // A door row carries only AccessControlId; this property stays null for the other two
            // config kinds.
            AccessControlId = config.AccessControlId;
        }
        public AccessControlTableItem(BolidOrionConfig config)
            : base(config)
        {
            AccessControlType = config.AccessControlType;
            Enableable = new EnableableCsObject<BolidOrionConfig>(config, x => x.Enabled, (x, b) => x.Enabled = b);
        }
        #endregion

        #region Свойство AccessControlType
        public AccessControlTypes? AccessControlType { get; private set; }
        #endregion
        #region Свойство Enableable
        public IEnableableCsObject Enableable { get; private set; }
        #endregion

        #region Свойство AccessControlId
        public int? AccessControlId { get; private set; }
        #endregion
    }
}
