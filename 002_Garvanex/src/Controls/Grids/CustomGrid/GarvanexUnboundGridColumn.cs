/*
 * A grid column that only adds a value-getter delegate and a two-argument setter delegate.
 */
namespace Garvanex.Controls.Grids.CustomGrid
{
  using System;

  public class GarvanexUnboundGridColumn : GarvanexGridColumn
  {
    public Func<object, object> GetterDelegate { get; set; }

    public Action<object, object> SetterDelegate { get; set; }
  }
}
