/*
 * Type and WPF helpers. IsNumericType accepts only the eleven built-in integer, floating-point and
 * decimal type codes. GetColorName maps a Color to a named Colors property or a hex string, and
 * ToVisibility turns a bool into Visible or Collapsed.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace CSM.Common.Extensions {
	public static class TypeExtensions {
		public static bool IsNumericType( this Type type ) {
			// Enums report their underlying type code, so they count as numeric; nullable types
			// report Object and do not.
			switch( Type.GetTypeCode( type ) ) {
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		public static string GetColorName(this Color color) {
			var type = typeof(Colors);
			// Reads each static Colors property by reflection and returns the first whose value
			// equals the color. With no match it falls back to #AARRGGBB, so A=0x80, R=0x12,
			// G=0x34, B=0x56 gives "#80123456".
			foreach (var propertyInfo in type.GetProperties())
			{
				if ((Color)propertyInfo.GetValue(null, null) == color)
					return propertyInfo.Name;
			}
			return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
		}

		public static Visibility ToVisibility(this bool visible) {
			return visible ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
