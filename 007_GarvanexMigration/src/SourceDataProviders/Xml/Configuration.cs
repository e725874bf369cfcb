/*
 * Root of the source configuration document that XmlSerializer reads. Warning entries repeat
 * directly under the root with no wrapper, while each other list sits inside its own named
 * container element. Device, channel and user groups all use the same Group type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  [XmlRoot(ElementName="Configuration")]
  public class Configuration
  {
    [XmlElement(ElementName="Warning")]
    public List<Warning> Warnings { get; set; }

    [XmlElement]
    public Server SourceServer { get; set; }
    
    [XmlArray(ElementName="Devices")]
    public List<Device> Devices { get; set; }

    [XmlArray(ElementName="OrphanChannels")]
    public List<Channel> OrphanChannels { get; set; }

    [XmlArray(ElementName="DeviceGroups")]
    public List<Group> DeviceGroups { get; set; }

    [XmlArray(ElementName="ChannelGroups")]
    public List<Group> ChannelGroups { get; set; }

    [XmlArray(ElementName="Users")]
    public List<User> Users { get; set; }

    [XmlArray(ElementName="UserGroups")]
    public List<Group> UserGroups { get; set; }

    [XmlArray(ElementName="Permissions")]
    public List<Permission> Permissions { get; set; } 
  }
}
