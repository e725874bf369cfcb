/*
 * Imports a migration configuration from an XML file and opens the migration dialog on it. The
 * file is deserialized into a Configuration, wrapped in an XmlSourceDataProvider, and loaded into
 * the caller's MigrationContext. A read failure or a provider with no resources ends the import
 * with a message before the context is changed. Once filled, the context is initialized and fully
 * selected, then shown in a maximized migration dialog.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.SourceDataProviders.Xml;
using Garvanex.Migration.SourceObjects;
using Garvanex.Migration.Views;
using Garvanex.Views;
using Garvanex.Migration.Properties;

namespace Garvanex.Migration
{
    public static class Tools
    {
        public static void ImportConfgigurationFromXml(string path, MigrationContext context)
        {
            var serializer = new XmlSerializer(typeof(Configuration));
            Configuration data;

            try
            {
                // The reader is disposed whether deserialization finishes or throws.
                using (XmlReader reader = XmlReader.Create(path))
                    data = serializer.Deserialize(reader) as Configuration;
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a missing file or malformed XML, shows the full exception
                // text and returns with the context untouched.
                DialogUtils.ShowMessageBox2(Resources.Tools_ImportConfgigurationFromXml_Error_Caption, 
                    Resources.Tools_ImportConfgigurationFromXml_Error_Text, ex.ToString(), MessageBoxButtons.OK, 
                    MessageBoxIcon.Error, GarvanexMessageBoxViewModel.MessageBoxMode.None, null, true, false);
                return;
            }


            var provider = new XmlSourceDataProvider(context, data);

            if (!provider.HasResources())
            {
                DialogUtils.ShowWarning(Resources.Tools_ImportConfgigurationFromXml_NoData);
                return;
            }

            // Warnings are joined one per line and shown once; the user can only acknowledge them,
            // and the import goes on.
            if (provider.HasWarnings())
            {
                var warnings = string.Join(System.Environment.NewLine,
                    provider.GetWarnings().Select(x => x.Text));
                DialogUtils.ShowMessageBox2("Warning", "The xml file contains one or more warnigns", warnings,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            context.Fill(provider);
            context.Inititalize();
            context.SelectAll();

            var migrationViewModel = new MigrationViewModel(context);
            var dialog = new MigrationDialogViewModel(migrationViewModel);
            var dlg = new MigrationView { ViewModel = dialog };
            DialogUtils.ShowDialogView(dlg,
                new DialogOptions(false, FormStartPosition.CenterParent, null, FormWindowState.Maximized));
        }
    }
}
