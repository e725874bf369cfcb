/*
 * Identifies a bitmap by an id plus an optional tint colour, and converts to and from BitmapData,
 * where the colour is held as an HTML colour string. Equality and hashing both use Id and Color,
 * so two infos with the same id but different tints are distinct. BitmapId joins the two into a
 * single string.
 */
using System.Drawing;
using SharpDX;
using Color = SharpDX.Color;

namespace Garvanex.D2D
{
    // Bitmap
    public struct BitmapInfo
    {
        public readonly string Id;

        public readonly Color? Color;

        public readonly string BitmapId;

        public BitmapInfo(string id, Color? color)
        {
            Id = id;
            Color = color;
            // Concatenating a null Color? adds an empty string, so an untinted bitmap gets a
            // BitmapId equal to its Id.
            BitmapId = Id + Color;
        }

        private BitmapInfo(BitmapInfo other)
        {
            Id = other.Id;
            Color = other.Color;
            BitmapId = other.BitmapId;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BitmapInfo))
            {
                return false;
            }

            var other = (BitmapInfo)obj;
            if (other.Id == Id)
            {
                // Nullable equality treats two nulls as equal and treats null versus any colour as
                // unequal.
                return other.Color.Equals(Color);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return Infrastructure.Utililities.HashHelper.GetHashCode(Id, Color);
        }

        public static BitmapData GetBitmapData(BitmapInfo bitmapInfo)
        {
            return new BitmapData
            {
                Id = bitmapInfo.Id,
                Color = bitmapInfo.Color == null ? (string)null : ColorTranslator.ToHtml(bitmapInfo.Color.Value.ToColor())
            };
        }

        public static BitmapInfo GetBitmapInfo(BitmapData bitmapData)
        {
            Color? color;

            try
            {
                // Blank strings mean no tint.
                color = string.IsNullOrWhiteSpace(bitmapData.Color) ? default(Color?) : ColorTranslator.FromHtml(bitmapData.Color).ToColor();
            }
            catch (System.Exception)
            {
                // An unparseable colour string is dropped to null rather than failing the whole
                // conversion.
                color = null;
            }

            return new BitmapInfo(bitmapData.Id, color);
        }
    }
}
