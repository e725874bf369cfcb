/*
 * Converts between a single Windows command-line string and an argument array. CommandLineToArgs
 * splits the string with the shell32 parser, and EncodeParameterArgument quotes one argument so
 * that parser reads it back intact.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Garvanex.Infrastructure.CommandLine
{
    public static class CommandLineHelpers
    {
        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr CommandLineToArgvW(
            [MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        public static string[] CommandLineToArgs(string commandLine)
        {
            int argc;
            var argv = CommandLineToArgvW(commandLine, out argc);
            // A zero pointer means the call failed. Win32Exception then picks up the last error
            // recorded through SetLastError.
            if (argv == IntPtr.Zero)
                throw new Win32Exception();
            try
            {
                var args = new string[argc];
                for (var i = 0; i < args.Length; i++)
                {
                    // argv is an array of argc pointers to wide strings, so entry i sits i
                    // pointer-widths from the start.
                    var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
                    args[i] = Marshal.PtrToStringUni(p);
                }

                return args;
            }
            finally
            {
                // Runs after every string has been copied into managed memory, and also when
                // copying throws.
                Marshal.FreeHGlobal(argv);
            }
        }

        public static string EncodeParameterArgument(string original)
        {
            if (string.IsNullOrEmpty(original))
                return original;
            // Each quote gets a backslash, and any backslashes just before it are doubled.
            // Example: a"b becomes a\"b.
            var value = Regex.Replace(original, @"(\\*)""", @"$1\$0");
            // Only text containing whitespace is wrapped in quotes, and its trailing backslashes
            // are doubled so they do not escape the closing quote. Example: a b\ becomes "a b\\".
            value = Regex.Replace(value, @"^(.*\s.*?)(\\*)$", @"""$1$2$2""");
            return value;
        }
    }
}
