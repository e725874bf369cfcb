/*
 * Parses attribute text leniently as a boolean: "true" or "false" is tried first, then any
 * integer, where nonzero means true ("2" gives true). Blank or other text gives false.
 */
using System;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
  public static class XmlHelper
  {
    public static Boolean ParseBool(String text)
    {
      if (!String.IsNullOrWhiteSpace(text))
      {
        Boolean result;
        if (Boolean.TryParse(text, out result))
          return result;

        Int32 number;
        if (Int32.TryParse(text, out number))
          return number != 0;
      }

      return false;
    }
  }
}
