using System;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.CommandLine
{
    public static class ConsoleHelper
    {
        private const UInt32 StdOutputHandle = 0xFFFFFFF5;

        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll")]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();

        [DllImport("kernel32.dll")]
        static extern bool SetConsoleTitle(string lpConsoleTitle);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetStdHandle(UInt32 nStdHandle);

        [DllImport("kernel32.dll")]
        private static extern void SetStdHandle(UInt32 nStdHandle, IntPtr handle);

        /// <summary>
        /// Attaches to the parent process console, or creates a new one when there is none, so a
        /// windowed process can write to a console.
        /// </summary>
        public static void InitializeConsole()
        {
            if (!AttachConsole(-1))  // Attach to a parent process console
                AllocConsole(); // Alloc a new console

            var stdoutHandle = new IntPtr(7);
            var currentStdout = GetStdHandle(StdOutputHandle);
            if (currentStdout != stdoutHandle)
                SetStdHandle(StdOutputHandle, stdoutHandle);
        }

        /// <summary>
        /// Writing a full window width of spaces can move the cursor to the next row, so the saved
        /// row is used to return to column 0 of the cleared line.
        /// </summary>
        public static void ClearCurrentConsoleLine()
        {
            int currentLineCursor = Console.CursorTop;
            Console.SetCursorPosition(0, Console.CursorTop);
            Console.Write(new string(' ', Console.WindowWidth));
            Console.SetCursorPosition(0, currentLineCursor);
        }
    }
}
