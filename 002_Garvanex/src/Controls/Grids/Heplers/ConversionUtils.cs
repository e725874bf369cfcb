/*
 * Converts cell text into a value of a given property type. ConvertStringToValue tries
 * GetConvertedValue, and on any exception it falls back to the type's default and returns a
 * ConversionError holding the original text and the substitute; a null return means success.
 * GetConvertedValue handles decimal, float, double, short, int, long, bool and DateTime, plus
 * their nullable forms. Null text yields the default for value types and null for nullable ones,
 * and any other type yields null.
 */
using System;
using Garvanex.Properties;

namespace Garvanex.Controls.Grids.Heplers {
    public static class ConversionUtils {
        public static ConversionError ConvertStringToValue(Type propertyType, string strValue, ref object value) {
            ConversionError conversionError = null;

            try {
                // Strings pass through unchanged, so a string property never produces an error.
                value = propertyType == typeof(string) ? strValue : GetConvertedValue(propertyType, ref strValue);
            } catch (Exception) {
                string strValueCopy = null;
                // Null text asks GetConvertedValue for the default. For example, "abc" for int
                // throws FormatException, so value becomes 0 and the error records "abc" and 0;
                // nullable types get null instead.
                value = GetConvertedValue(propertyType, ref strValueCopy);
                conversionError = new ConversionError {
                    OriginalValue = strValue,
                    AppliedValue = value
                };
            }
            return conversionError;
        }

        /// <summary>
        /// The Convert calls throw on empty, malformed or out-of-range text (for example "70000" as
        /// short), and ConvertStringToValue turns that into a ConversionError; the ref parameter is
        /// never reassigned.
        /// </summary>
        public static object GetConvertedValue(Type type, ref string strValue) {
            //char isn't available
            if (type == typeof (decimal)) {
                // The boxed 0 is a decimal, so a caller can unbox it as decimal; the same
                // applies to the float, double, short and long branches with their own types.
                return strValue == null ? (object) 0m : Convert.ToDecimal(strValue);
            } else if (type == typeof (float)) {
                return strValue == null ? (object) 0f : Convert.ToSingle(strValue);
            } else if (type == typeof (double)) {
                return strValue == null ? (object) 0d : Convert.ToDouble(strValue);
            } else if (type == typeof (short)) {
                return strValue == null ? (object) (short) 0 : Convert.ToInt16(strValue);
            } else if (type == typeof (int)) {
                return strValue == null ? (object) 0 : Convert.ToInt32(strValue);
            } else if (type == typeof (long)) {
                return strValue == null ? (object) 0L : Convert.ToInt64(strValue);
            } else if (type == typeof (bool)) {
                if (strValue == null) {
                    return false;
                }
                // Unrecognized text becomes false here rather than throwing, so
                // ConvertStringToValue reports no error for bool; the same holds for DateTime
                // below.
                var result = FromStringToBool(strValue);
                return result ?? false;
            } else if (type == typeof (DateTime)) {
                if (strValue == null) {
                    return default (DateTime);
                }
                var date = FromStringToDateTime(strValue);
                return date ?? default (DateTime);
            } else if (type == typeof (decimal?)) {
                return (strValue == null) ? null : (object) Convert.ToDecimal(strValue);
            } else if (type == typeof (float?)) {
                return (strValue == null) ? null : (object) Convert.ToSingle(strValue); 
            } else if (type == typeof (double?)) {
                return (strValue == null) ? null : (object) Convert.ToDouble(strValue);
            } else if (type == typeof (short?)) {
                return (strValue == null) ? null : (object) Convert.ToInt16(strValue);
            } else if (type == typeof (int?)) {
                return (strValue == null) ? null : (object) Convert.ToInt32(strValue);
            } else if (type == typeof (long?)) {
                return (strValue == null) ? null : (object) Convert.ToInt64(strValue);
            } else if (type == typeof (bool?)) {
                return (strValue == null) ? null : (object) FromStringToBool(strValue);
            } else if (type == typeof (DateTime?) && strValue != null) {
                return FromStringToDateTime(strValue);
            }
            return null;
        }

        public static bool? FromStringToBool(string str) {
            // Trimming and current-culture lowercasing make the match ignore surrounding spaces
            // and case, provided the resource words are lower case; null input throws, so callers
            // check for null first.
            str = str.ToLower().Trim();
            bool? result = null;
            // The three true/false word pairs are tried in order, and text matching none of them
            // leaves the result null.
            if (str.Equals(Resources.StringToBool_y)) {
                result = true;
            } else if (str.Equals(Resources.StringToBool_n)) {
                result=false;
            } else if (str.Equals(Resources.StringToBool_yes)) {
                result= true;
            } else if (str.Equals(Resources.StringToBool_no)) {
                result=false;
            } else if (str.Equals(Resources.StringToBool_true)) {
                result=true;
            } else if (str.Equals(Resources.StringToBool_false)) {
                result=false;
            }
            return result;
        }

        public static DateTime? FromStringToDateTime(string str) {
            str = str.Trim();
            DateTime result;
            // TryParse uses the current culture, and a failure returns null instead of throwing.
            return (DateTime.TryParse(str, out result) ? (DateTime?) result : null);
        }

        /// <summary>
        /// Метод для простого назначения дефолтных <b>null</b> и <b>string.Empty</b> для колонок прайса и сопутствующих POCO
        /// </summary>
        /// <typeparam name="T">Тип значения или POCO, выступает для глаза как объект назначения null-значения</typeparam>
        /// <param name="value">Исходное значение</param>
        /// <param name="nullValue">Пустое значение, должно быть одного типа со значением или object</param>
        /// <returns>Конвертированное значение</returns>
        public static object ConvertToObjectWithDefault<T>(this T value, T nullValue) {
            // Equals also handles null: (0, 0) gives null, (5, 0) gives a boxed 5, and a null
            // string with a null nullValue gives null.
            return (Equals(value, nullValue)) ? null : (object) value;
        }
    }
}
