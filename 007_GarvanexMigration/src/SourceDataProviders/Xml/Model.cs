/*
 * Device model attributes (id, title, vendor and driver), read from the Model element inside a
 * Device.
 */
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Model
  {
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public string Vendor { get; set; }

    [XmlAttribute]
    public string Driver { get; set; }
  }
}
