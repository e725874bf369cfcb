/*
 * String helpers for file-name and path validation, truncation, case-insensitive search and
 * replacing several values. Both validators return the caller's ifEmpty flag for a null, empty or
 * whitespace string instead of checking it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace CSM.Common.Extensions {
	public static class StringExtensions {
		public static bool IsValidFileName( this string testFileName, bool ifEmpty = false ) {
			if( string.IsNullOrWhiteSpace( testFileName ) ) {
				return ifEmpty;
			}

			// Builds a character class from the platform's invalid file-name characters; a match
			// on any one of them makes the name invalid.
			var regex = new Regex( "[" + Regex.Escape( new string( Path.GetInvalidFileNameChars() ) ) + "]" );
			return !regex.IsMatch( testFileName );

		}
		public static bool IsValidFilePath( this string testFileName, bool ifEmpty = false ) {
			if( string.IsNullOrWhiteSpace( testFileName ) ) {
				return ifEmpty;
			}

			var regex = new Regex( "[" + Regex.Escape( new string( Path.GetInvalidPathChars() ) ) + "]" );

			return !regex.IsMatch( testFileName );
		}

		public static string Left( this string str, int length, bool appendEllipsis = false ) {
			// The ellipsis is added only when text was actually cut: Left("abcdef", 3, true) gives
			// "abc..." while Left("abc", 3, true) gives "abc".
			appendEllipsis = appendEllipsis && str.Length > length;
			var value = str.Substring( 0, Math.Min( length, str.Length ) );
			return appendEllipsis ? $"{value}..." : value;
		}

		public static bool ContainsIgnoreCase( this string str, string subString ) {
			return str.IndexOf( subString, StringComparison.InvariantCultureIgnoreCase ) >= 0;
		}

		public static string Replace( this string str, System.Collections.Generic.IEnumerable<string> oldValues, string newValue ) {
			foreach(var oldValue in oldValues ) {
				str = str.Replace( oldValue, newValue );
			}
			return str;
		}
	}
}
