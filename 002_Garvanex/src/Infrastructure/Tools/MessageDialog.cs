/*
 * Declares a serializable record that pairs an id with a DialogResult, and user-scoped application
 * settings that persist a list of these records as XML under the key DialogResults.
 */
namespace Garvanex.Infrastructure.Tools
{
  [System.Serializable]
  public class DefaultDialogResult
  {
    public string Id { get; set; }

    public System.Windows.Forms.DialogResult DialogResult { get; set; }
  }
  public class DialogSettings : System.Configuration.ApplicationSettingsBase
  {
        [System.Configuration.UserScopedSetting,
            System.Configuration.DefaultSettingValueAttribute(""),
            System.Configuration.SettingsSerializeAs(System.Configuration.SettingsSerializeAs.Xml)]
        public System.Collections.Generic.List<DefaultDialogResult> DialogResults
        {
            get
            {
                // The settings indexer returns object, so the stored value is cast back to the
                // list type.
                return (System.Collections.Generic.List<DefaultDialogResult>)this["DialogResults"];
            }
            set { this["DialogResults"] = value; }
        }
    }
}
