/*
 * Gives the process a Win32 console and can blank the console's current line. InitializeConsole
 * attaches to the parent's console or, failing that, allocates a new one. It then opens CONOUT$
 * and installs that handle as standard output, so output is directed to that console.
 * ClearCurrentConsoleLine overwrites the cursor's row with spaces and puts the cursor back at the
 * row's start.
 */
using System;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.CommandLine
{
    public static class ConsoleHelper
    {
        /// <summary>
        /// Passed to GetStdHandle and SetStdHandle to select the standard output slot.
        /// </summary>
        private const UInt32 StdOutputHandle = 0xFFFFFFF5;
        private const UInt32 GenericRead = 0x80000000;
        private const UInt32 GenericWrite = 0x40000000;
        private const UInt32 FileShareWrite = 0x00000002;
        private const UInt32 OpenExisting = 3;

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

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFile(string lpFileName, UInt32 dwDesiredAccess, UInt32 dwShareMode,
            IntPtr lpSecurityAttributes, UInt32 dwCreationDisposition, UInt32 dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll")]
        private static extern void SetStdHandle(UInt32 nStdHandle, IntPtr handle);

        public static void InitializeConsole()
        {
            if (!AttachConsole(-1))  // Attach to a parent process console
                AllocConsole(); // Alloc a new console

            // CONOUT$ opens the screen buffer of whichever console the process is attached to at
            // this point, whatever standard output previously pointed at.
            var stdoutHandle = CreateFile("CONOUT$", GenericRead | GenericWrite, FileShareWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            var currentStdout = GetStdHandle(StdOutputHandle);
            // Standard output is repointed at the console handle whenever GetStdHandle returns a
            // different value.
            if (currentStdout != stdoutHandle)
                SetStdHandle(StdOutputHandle, stdoutHandle);
        }

        public static void ClearCurrentConsoleLine()
        {
            // The row is saved first because writing a full window width of spaces can carry the
            // cursor onto the next row.
            int currentLineCursor = Console.CursorTop;
            Console.SetCursorPosition(0, Console.CursorTop);
            // WindowWidth spaces cover the whole visible width of the line.
            Console.Write(new string(' ', Console.WindowWidth));
            Console.SetCursorPosition(0, currentLineCursor);
        }
    }
}
