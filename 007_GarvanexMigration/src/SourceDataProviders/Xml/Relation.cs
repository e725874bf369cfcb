/*
 * Links a parent id to a child id, and each relation has its own id.
 */
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Relation
  {
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public int Parent { get; set; }

    [XmlAttribute]
    public int Child { get; set; }
  }
}
