/*
 * Collects the map, items, resources and binary data carried by a map configuration update into
 * one disposable collection, and offers an extension that disposes that collection straight away.
 */
using System;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Maps
{
  /// <summary>
  /// </summary>
  public static class MapHostHelpers
  {
    #region Public Methods

    public static IDisposable GetDisposable(this Clt.MapConfigurationUpdatingEventArgs args)
    {
      var list = new DisposableCollection();
      list.Add(args.Map);
      list.Add(args.Items);
      list.Add(args.Resources);
      list.Add(args.BinaryDatas);
      return list;
    }

    public static void Dispose(this Clt.MapConfigurationUpdatingEventArgs args)
    {
      // The empty using block only makes the collection's Dispose run as soon as it is built.
      using (args.GetDisposable())
      {
      }
    }

    #endregion // Public Methods
  }
}
