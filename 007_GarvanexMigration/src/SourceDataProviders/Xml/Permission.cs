/*
 * Permission entry with recipient, resource and verb. The DefaultValue marks let XmlSerializer
 * omit attributes that hold zero or empty text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Permission
  {
    [DefaultValue(0), XmlAttribute]
    public Int32 Id { get; set; }

    [DefaultValue(0), XmlAttribute]
    public Int32 RecepientId { get; set; }

    [DefaultValue(0), XmlAttribute]
    public Int32 ResourceId { get; set; }

    [XmlIgnore, XmlAttribute]
    public Verbs Verb { get; set; }

    /// <summary>
    /// Carries Verb as the "Verb" attribute. Parsing ignores case and falls back to Verbs.None for
    /// unrecognised text, so bad input never throws.
    /// </summary>
    [XmlAttribute("Verb")]
    public String SourceGuidString
    {
      get { return Verb.ToString(); }
      set { Verbs verb; this.Verb = Enum.TryParse(value, true, out verb) ? verb : Verbs.None; }
    }

    [DefaultValue(""), XmlAttribute]
    public String SourceType { get; set; }

    [DefaultValue(""), XmlAttribute]
    public String SourceTitle { get; set; }

    [DefaultValue(""), XmlAttribute]
    public String TargetType { get; set; }

    [DefaultValue(""), XmlAttribute]
    public String TargetTitle { get; set; }
  }
}
