/*
 * Source user account stored as XML attributes. FullName and LoginName are unserialized aliases
 * for Title and Name, and Enabled round-trips as "1" or "0" through EnabledString.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class User
  {
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public string Name { get; set; }

    [XmlIgnore]
    public string FullName
    {
      get { return Title; }
      set { Title = value; }
    }

    [XmlIgnore]
    public string LoginName
    {
      get { return Name; }
      set { Name = value; }
    }

    [XmlAttribute]
    public string Email { get; set; }

    [XmlIgnore, XmlAttribute]
    public Boolean Enabled { get; set; }

    /// <summary>
    /// A disabled user matches the default "0", so no Enabled attribute is written. Reading accepts
    /// any text that ParseBool understands.
    /// </summary>
    [DefaultValue("0"), XmlAttribute("Enabled")]
    public string EnabledString
    {
      get { return Enabled ? "1" : "0"; }
      set { Enabled = XmlHelper.ParseBool(value); }
    }

    [XmlAttribute]
    [DefaultValue("")]
    public String Password { get; set; }
  }
}
