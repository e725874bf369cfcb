/*
 * A titled group whose member ids travel as one space-separated text value, which is converted to
 * and from MemberList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public class Group
  {
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlArrayItem("Id"),XmlIgnore,XmlArray]
    public List<int> MemberList { get; set; }

    [XmlElement(ElementName="Members"),XmlText]
    public string MemberString
    {
      get { return String.Join(" ", MemberList ?? Enumerable.Empty<Int32>()); }
      set
      {
        // Blank tokens from repeated spaces are dropped, so "3  7 " gives [3, 7]. A non-numeric
        // token makes Int32.Parse throw.
        var parts = value.Split(' ');
        MemberList = parts
          .Where(x => !String.IsNullOrWhiteSpace(x))
          .Select(Int32.Parse)
          .ToList();
      }
    }
  }
}
