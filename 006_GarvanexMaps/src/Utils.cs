/*
 * Helpers for map rendering. They pick the bitmap source behind each bitmap id that map items use,
 * load Direct2D bitmaps from GDI images or encoded bytes, and convert WPF mouse buttons to their
 * WinForms equivalents.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CentralServer;
using Garvanex.D2D;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using SharpDX.Direct2D1;
using ViewPortRendering;
using Bitmap = System.Drawing.Bitmap;

namespace Garvanex.Maps
{
  public static class Utils
  {
    public static IDictionary<string, IBitmapSource> GetBitmapSources(
      Garvanex.D2D.Maps.MapData data,
      Garvanex.D2D.Maps.MapResources resources,
      IList<BinaryData> binaryDatas,
      IDictionary<string, Bitmap> gdiBitmaps)
    {
      // A set is used, so a BitmapInfo reported by several items, judged equal by its own Equals,
      // is passed on once.
      var bitmapInfos = new HashSet<BitmapInfo>();
      foreach (var mapItem in data.GetAllItems())
      {
        foreach (var bitmapInfo in mapItem.EnumerateBitmaps(resources))
        {
          bitmapInfos.Add(bitmapInfo);
        }
      }

      return GetBitmapSources(bitmapInfos, binaryDatas, gdiBitmaps);
    }

    /// <summary>
    /// Loads the bitmap from GDI bitmap.
    /// </summary>
    /// <param name="renderTarget">The render target.</param>
    /// <param name="bitmap">The bitmap.</param>
    /// <returns></returns>
    public static SharpDX.Direct2D1.Bitmap LoadBitmapFromGdiBitmap(this RenderTarget renderTarget, System.Drawing.Image bitmap)
    {
      var converter = new ImageConverter();
      // ImageConverter encodes the image to bytes, which go to the same native helper the byte
      // overload uses, so both overloads build the bitmap the same way.
      var data = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
      return new SharpDX.Direct2D1.Bitmap(D2D1Helper.CreateBitmap(renderTarget.NativePointer, data));
    }

    /// <summary>
    /// Loads the bitmap from GDI bitmap.
    /// </summary>
    /// <param name="renderTarget">The render target.</param>
    /// <param name="data">The bitmap data.</param>
    /// <returns></returns>
    public static SharpDX.Direct2D1.Bitmap LoadBitmapFromGdiBitmap(this RenderTarget renderTarget, byte[] data)
    {
      return new SharpDX.Direct2D1.Bitmap(D2D1Helper.CreateBitmap(renderTarget.NativePointer, data));
    }

    /// <summary>
    /// Maps the five WPF buttons one to one; any other value yields MouseButtons.None.
    /// </summary>
    public static System.Windows.Forms.MouseButtons ToMouseButtons(this System.Windows.Input.MouseButton mouseButton)
    {
      switch (mouseButton)
      {
        case System.Windows.Input.MouseButton.Left:
          return System.Windows.Forms.MouseButtons.Left;

        case System.Windows.Input.MouseButton.Middle:
          return System.Windows.Forms.MouseButtons.Middle;

        case System.Windows.Input.MouseButton.Right:
          return System.Windows.Forms.MouseButtons.Right;

        case System.Windows.Input.MouseButton.XButton1:
          return System.Windows.Forms.MouseButtons.XButton1;

        case System.Windows.Input.MouseButton.XButton2:
          return System.Windows.Forms.MouseButtons.XButton2;

        default:
          return System.Windows.Forms.MouseButtons.None;
      }
    }

    public static IDictionary<string, IBitmapSource> GetBitmapSources(
      IEnumerable<BitmapInfo> bitmapInfos,
      IList<BinaryData> binaryDatas,
      IDictionary<string, Bitmap> gdiBitmaps)
    {
      // Keys are kept sorted by BitmapId with the default string comparer.
      var result = new SortedDictionary<string, IBitmapSource>();

      // Binary data is indexed by Name, and each bitmap Id is matched against that name;
      // ToDictionary throws if two entries share a Name.
      Dictionary<string, BinaryData> lookup =
        binaryDatas.Get(l => l.ToDictionary(x => x.Name));

      if (bitmapInfos != null)
      {
        foreach (BitmapInfo bitmapInfo in bitmapInfos)
        {
          // The first info seen for a BitmapId decides its source; later infos with the same
          // BitmapId are skipped.
          if (!result.ContainsKey(bitmapInfo.BitmapId))
          {
            BinaryData data;
            Bitmap gdiBitmap;
            // Binary data wins over a GDI bitmap with the same Id, and an Id found in neither gets
            // no entry. For example, an info with Id x gets a BinaryDataBitmapSource if some data
            // is named x, and otherwise a GdiBitmapSource if gdiBitmaps has key x.
            if (lookup != null && lookup.TryGetValue(bitmapInfo.Id, out data))
            {
              result.Add(bitmapInfo.BitmapId, new BinaryDataBitmapSource(data));
            }
            else
              if (gdiBitmaps.TryGetValue(bitmapInfo.Id, out gdiBitmap))
              {
                // The info's Color is passed to GdiBitmapSource, which recolors the pixels when a
                // color is set.
                result.Add(bitmapInfo.BitmapId, new GdiBitmapSource(gdiBitmap, bitmapInfo.Color));
              }
          }
        }
      }

      return result;
    }
  }
}
