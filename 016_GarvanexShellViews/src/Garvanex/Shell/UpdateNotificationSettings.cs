using System;
using System.Collections.Generic;
using System.Configuration;

namespace Garvanex.Shell
{
    /// <summary>
    /// An update the operator chose not to hear about again for one server: a version, or every
    /// version when Version is null.
    /// </summary>
    [Serializable]
    public class UpdateNotification
    {
        public string Guid { get; set; }

        public string Version { get; set; }
    }

    /// <summary>
    /// The update notifications dismissed by the operator, kept in the user's settings.
    /// </summary>
    public sealed class UpdateNotificationSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public List<UpdateNotification> UpdateNotifications
        {
            get
            {
                var value = (List<UpdateNotification>)this["UpdateNotifications"];
                if (value == null)
                {
                    value = new List<UpdateNotification>();
                    this["UpdateNotifications"] = value;
                }
                return value;
            }
            set { this["UpdateNotifications"] = value; }
        }
    }
}
