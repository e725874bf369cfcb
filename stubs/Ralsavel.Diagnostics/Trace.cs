// Stand-in for the maker's tracing library Ralsavel.Diagnostics: Trace writes and asserts through
// System.Diagnostics.Trace.
using System;

namespace Ralsavel.Diagnostics
{
	public static class Trace
	{
		public static void Write(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}

		public static void Write(string format, params object[] args)
		{
			System.Diagnostics.Trace.WriteLine(string.Format(format, args));
		}

		public static void Write(Exception exception)
		{
			System.Diagnostics.Trace.WriteLine(exception.ToString());
		}

		public static void Assert(bool condition)
		{
			System.Diagnostics.Trace.Assert(condition);
		}

		public static void Assert(bool condition, string message)
		{
			System.Diagnostics.Trace.Assert(condition, message);
		}
	}
}
