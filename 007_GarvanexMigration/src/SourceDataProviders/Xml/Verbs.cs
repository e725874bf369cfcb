namespace Garvanex.Migration.SourceDataProviders.Xml
{
    /// <summary>
    /// Verb of a permission in the XML file. Permissions are not imported, so no verb is read.
    /// </summary>
    public enum Verbs
    {
        None
    }
}
