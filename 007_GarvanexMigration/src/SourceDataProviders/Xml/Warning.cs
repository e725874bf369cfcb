/*
 * XML-serializable warning whose element text content is read into Text.
 */
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
    public class Warning
    {
        public Warning()
        {
            
        }

        [XmlText]
        public string Text { get; set; }
    }
}
