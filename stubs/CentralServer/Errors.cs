// Stand-in for the central server's client API: error codes and the exception that carries them.
using System;
using System.Collections.Generic;

namespace CentralServer
{
    /// <summary>Error codes the server answers with.</summary>
    internal static class ErrorCodes
    {
        public const int Ok = 0;
        public const int RequestCanceledByUser = -2130509817;
        public const int HostUnreachable = -2130313180;
        public const int WrongUserOrPassword = -2130313171;
        public const int UserDisabled = -2130313170;
        public const int PasswordChangeRequired = -2130313169;
        public const int PasswordChangeNotAllowed = -2130313168;
        public const int NotConnected = -2130313167;
        public const int AccessDenied = -2130313166;
        public const int ObjectNotFound = -2130313165;
        public const int SystemObjectCannotBeDeleted = -2130313164;
        public const int UnknownObjectType = -2130313163;
        public const int InvalidFile = -2130313162;
        public const int DuplicateName = -2130313161;
        public const int InvalidPath = -2130313160;
        public const int ConsoleNotAvailable = -2130313159;
        public const int PasswordPolicyNotMet = -2130313158;
        public const int LicenseChannelLimitExceeded = -2130313157;
        public const int ConfigurationFormatOutdated = -2127167461;
        public const int Aborted = -2147467260;
        public const int FileNotFound = -2147024894;

        public static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
        {
            { Ok, "The operation completed successfully." },
            { RequestCanceledByUser, "The request was canceled by the user." },
            { HostUnreachable, "The server cannot be reached." },
            { WrongUserOrPassword, "The user name or password is incorrect." },
            { UserDisabled, "The user account is disabled." },
            { PasswordChangeRequired, "The password must be changed before logging in." },
            { PasswordChangeNotAllowed, "The password cannot be changed." },
            { NotConnected, "There is no connection to the server." },
            { AccessDenied, "Access denied." },
            { ObjectNotFound, "The object does not exist." },
            { SystemObjectCannotBeDeleted, "A built-in object cannot be deleted." },
            { UnknownObjectType, "The object type is not supported." },
            { InvalidFile, "The file is not a configuration file." },
            { DuplicateName, "An object with this name already exists." },
            { InvalidPath, "The path is not valid." },
            { ConsoleNotAvailable, "The server's configuration window is not available on this machine." },
            { PasswordPolicyNotMet, "The password does not meet the server's security policy." },
            { LicenseChannelLimitExceeded, "The server's licence does not allow more enabled channels." },
            { ConfigurationFormatOutdated, "The configuration file has an outdated format." },
            { Aborted, "The operation was aborted." },
            { FileNotFound, "The file was not found." }
        };
    }

    /// <summary>
    /// The outcome of a server check: <see cref="Empty"/> when there is no error, otherwise the
    /// error code (one of the codes <see cref="CSException.GetErrorMessage"/> describes).
    /// </summary>
    public enum ErrorType
    {
        Empty = ErrorCodes.Ok
    }

    [Serializable]
    public class CSException : Exception
    {
        public CSException(int errorCode)
            : base(GetErrorMessage(errorCode))
        {
            ErrorCode = errorCode;
            HResult = errorCode;
        }

        public int ErrorCode { get; private set; }

        /// <summary>Result codes of a session.</summary>
        public static class eResult
        {
            public const int OK = 0;
        }

        public static string GetErrorMessage(int errorCode)
        {
            string message;
            if (ErrorCodes.Messages.TryGetValue(errorCode, out message))
                return message;
            return string.Format("Server error 0x{0:X8}.", errorCode);
        }
    }
}
