/*
 * Runs callbacks only in debug builds. Because both methods carry Conditional("DEBUG"), the
 * compiler removes every call to them, argument evaluation included, unless DEBUG is defined where
 * the call is compiled.
 */
using System;
using System.Diagnostics;

namespace Garvanex.Infrastructure.Extensions
{
    /// <summary>
    /// Extension methods for conditional compilation.
    /// </summary>
    public static class Conditional
    {
        [Conditional("DEBUG")]
        public static void Debug<T>(this T @object, Action<T> method)
        {
            method(@object);
        }
        
        [Conditional("DEBUG")]
        public static void Debug(Action method)
        {
            method();
        }
    }
}
