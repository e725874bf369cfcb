/*
 * Describes one source device by its connection attributes and a child Model element. Its Channel
 * elements repeat directly inside the device element, with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Device
  {
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public string Host { get; set; }

    [XmlAttribute]
    public int Port { get; set; }

    [XmlAttribute]
    public string Username { get; set; }

    [XmlAttribute]
    public string Password { get; set; }

    [XmlElement]
    public Model Model { get; set; }

    [XmlElement(ElementName="Channel")]
    public List<Channel> Channels { get; set; }
  }
}
