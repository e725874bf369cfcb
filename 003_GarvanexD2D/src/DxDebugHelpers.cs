/*
 * Debug-only SharpDX helpers: Conditional("DEBUG") removes every call from builds without DEBUG
 * defined, and EnableObjectTracking turns on SharpDX object tracking.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SharpDX;

namespace Garvanex.D2D
{
  public static class DxDebugHelpers
  {
    [Conditional("DEBUG")]
    public static void EnableObjectTracking()
    {
      Configuration.EnableObjectTracking = true;
    }

    [Conditional("DEBUG")]
    public static void DebugActiveObjects([CallerMemberName] string membername = null, [CallerFilePath] string filepath = null, [CallerLineNumber] int callerLineNumber = 0)
    {
    }
  }
}
