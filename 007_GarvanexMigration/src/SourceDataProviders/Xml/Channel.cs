/*
 * Maps a channel XML element with attributes for id, title, enabled flag, index and source GUID.
 * The typed Enabled and SourceGuid properties are excluded from XML and are written and read
 * through string twins under the same attribute names.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Channel
  {
    [XmlAttribute]
    public Int32 Id { get; set; }

    [XmlAttribute]
    public String Title { get; set; }

    [XmlIgnore, XmlAttribute]
    public Boolean Enabled { get; set; }

    [DefaultValue("0"),XmlAttribute("Enabled")]
    public String EnabledString
    {
      get { return Enabled ? "1" : "0"; }
      set { Enabled = XmlHelper.ParseBool(value); }
    }

    [XmlAttribute]
    public Int32 Index { get; set; }

    [XmlAttribute, XmlIgnore]
    public Guid SourceGuid { get; set; }

    [XmlAttribute("SourceGuid"),DefaultValue("00000000-0000-0000-0000-000000000000")]
    public String SourceGuidString
    {
      get { return SourceGuid.ToString().ToUpper(); }
      // Text that does not parse becomes Guid.Empty instead of throwing.
      set { Guid guid; SourceGuid = Guid.TryParse(value, out guid) ? guid : Guid.Empty; }
    }
  }
}
