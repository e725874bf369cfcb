/*
 * Shows the Windows credential dialog through credui.dll's CredUIPromptForCredentials and turns
 * its answer into a user name, a SecureString password and the state of the save box.
 * PromptForCredentials copies the options into a CREDUI_INFO and fills two fixed-size unmanaged
 * UTF-16 buffers with any starting user name and password. It then calls the native function and
 * maps its return code to a result, to null on cancel, or to a Win32Exception. Both buffers are
 * zeroed and freed in a finally block whatever the outcome. The SecureString helpers at the end
 * convert between strings, unmanaged buffers and SecureString.
 */
using System;
using System.Runtime.InteropServices;
#pragma warning disable 649

namespace Garvanex.Infrastructure.Security
{ 
    public static class CredUiHelper
    {
        #region Nested Classes

        /// <summary>
        /// Owns the SecurePassword it holds: Dispose releases it, and a second call does nothing.
        /// </summary>
        public class PromptCredentialsResult : IDisposable
        {
            #region Fields

            private bool _isDisposed;

            #endregion

            public PromptCredentialsResult(string userName, System.Security.SecureString securePassword,
                                           bool isSaveChecked)
            {
                UserName = userName;
                SecurePassword = securePassword;
                IsSaveChecked = isSaveChecked;
            }

            #region Properties

            public string UserName { get; private set; }

            public System.Security.SecureString SecurePassword { get; private set; }

            public bool IsSaveChecked { get; private set; }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                if (_isDisposed)
                    return;

                _isDisposed = true;
                if (SecurePassword != null)
                    SecurePassword.Dispose();
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// New instances default to DO_NOT_PERSIST | GENERIC_CREDENTIALS, so the dialog asks for
        /// generic credentials and is told not to store them unless Flags is changed.
        /// </summary>
        public class PromptForCredentialsOptions
        {
            #region Fields

            private string _caption;
            private string _message;

            #endregion

            public PromptForCredentialsOptions(string targetName, string caption, string message)
            {
                TargetName = targetName;
                Caption = caption;
                Message = message;
                Flags = CREDUI_FLAGS.DO_NOT_PERSIST | CREDUI_FLAGS.GENERIC_CREDENTIALS;
            }

            #region Properties

            public string Caption
            {
                get { return _caption; }
                set
                {
                    // The length is checked as the setter runs, so an over-long caption fails here
                    // and not at the native call.
                    if (value.Length > CREDUI_MAX_CAPTION_LENGTH)
                        throw new ArgumentOutOfRangeException("value");
                    _caption = value;
                }
            }

            public string Message
            {
                get { return _message; }
                set
                {
                    // Same check against the 32767-character message limit.
                    if (value.Length > CREDUI_MAX_MESSAGE_LENGTH)
                        throw new ArgumentOutOfRangeException("value");
                    _message = value;
                }
            }

            public string TargetName { get; set; }

            public IntPtr HwndParent { get; set; }

            public IntPtr HbmBanner { get; set; }

            public bool IsSaveChecked { get; set; }

            public CREDUI_FLAGS Flags { get; set; }

            /// <summary>
            /// Passed to the native call as dwAuthError, the error the dialog is given as the
            /// reason for prompting.
            /// </summary>
            public int AuthErrorCode { get; set; }

            #endregion
        }


        #region Enums

        /// <summary>
        /// Bit values of the native dwFlags argument; because the type is [Flags], they combine
        /// with |.
        /// </summary>
        [Flags]
        public enum CREDUI_FLAGS
        {
            INCORRECT_PASSWORD = 0x1,
            DO_NOT_PERSIST = 0x2,
            REQUEST_ADMINISTRATOR = 0x4,
            EXCLUDE_CERTIFICATES = 0x8,
            REQUIRE_CERTIFICATE = 0x10,
            SHOW_SAVE_CHECK_BOX = 0x40,
            ALWAYS_SHOW_UI = 0x80,
            REQUIRE_SMARTCARD = 0x100,
            PASSWORD_ONLY_OK = 0x200,
            VALIDATE_USERNAME = 0x400,
            COMPLETE_USERNAME = 0x800,
            PERSIST = 0x1000,
            SERVER_CREDENTIAL = 0x4000,
            EXPECT_CONFIRMATION = 0x20000,
            GENERIC_CREDENTIALS = 0x40000,
            USERNAME_TARGET_CREDENTIALS = 0x80000,
            KEEP_USERNAME = 0x100000,
        }

        /// <summary>
        /// Codes the native function returns; any code not listed here ends in the default branch
        /// of PromptForCredentials' switch and is thrown as a Win32Exception.
        /// </summary>
        public enum CredUIPromptReturnCode
        {
            Success = 0,
            Cancelled = 1223,
            InvalidParameter = 87,
            InvalidFlags = 1004,
        }

        #endregion

        #region Constants

        /// <summary>
        /// Limits are in characters. The user name and password limits size the unmanaged buffers
        /// below, each with one extra character for the terminating null.
        /// </summary>
        public const int CREDUI_MAX_MESSAGE_LENGTH = 32767;

        public const int CREDUI_MAX_CAPTION_LENGTH = 128;

        public const int CRED_MAX_USERNAME_LENGTH = 513;
        
        public const int CREDUI_MAX_USERNAME_LENGTH = 513;

        public const int CREDUI_MAX_PASSWORD_LENGTH = 256;

        #endregion

        /// <summary>
        /// Marshalled to the native call in field order, with the two strings passed as UTF-16
        /// pointers, so the field order must match the native structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class CREDUI_INFO
        {
            public int cbSize;
            public IntPtr hwndParent;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszMessageText;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszCaptionText;
            public IntPtr hbmBanner;

            public CREDUI_INFO()
            {
                // The native structure carries its own size in cbSize, and it is filled here from
                // the marshalled layout.
                cbSize = Marshal.SizeOf(typeof (CREDUI_INFO));
            }
        }

        /// <summary>
        /// CharSet.Unicode marshals pszTargetName as UTF-16. The user name and password are raw
        /// buffers that the native side reads as initial values and overwrites with what the user
        /// typed.
        /// </summary>
        [DllImport("credui.dll", CharSet = CharSet.Unicode)]
        public static extern CredUIPromptReturnCode CredUIPromptForCredentials(
            CREDUI_INFO pUiInfo,
            string pszTargetName,
            IntPtr Reserved,
            int dwAuthError,
            IntPtr pszUserName,
            int ulUserNameMaxChars,
            IntPtr pszPassword,
            int ulPasswordMaxChars,
            ref bool pfSave,
            CREDUI_FLAGS dwFlags);

        #region Class Methods

        /// <summary>
        /// Returns null when the user cancels and throws Win32Exception for any other non-success
        /// code. Otherwise it returns a PromptCredentialsResult that the caller must dispose. A
        /// null userName or password starts that field empty.
        /// </summary>
        public static PromptCredentialsResult PromptForCredentials(PromptForCredentialsOptions options, string userName,
                                                                   System.Security.SecureString password)
        {
            var credInfo = new CREDUI_INFO
            {
                pszCaptionText = options.Caption,
                pszMessageText = options.Message,
                hwndParent = options.HwndParent,
                hbmBanner = options.HbmBanner,
            };

            // Both pointers start at zero so the finally block can tell which buffers were
            // allocated if an allocation throws part-way.
            IntPtr userNamePtr = IntPtr.Zero, passwordPtr = IntPtr.Zero;
            bool saveChecked = options.IsSaveChecked;

            try
            {
                if (userName == null)
                {
                    // The buffer is 513 × 2 + 2 = 1028 bytes, room for the longest name plus a
                    // null. Its first character is zeroed so the dialog starts with an empty name.
                    userNamePtr = Marshal.AllocCoTaskMem(CREDUI_MAX_USERNAME_LENGTH*2 + 2);
                    Marshal.WriteInt16(userNamePtr, 0, 0);
                }
                else
                {
                    // The marshalled copy is only as long as the name, so it is grown to the full
                    // 1028-byte buffer the native call may write into, with the name and its null
                    // kept at the start.
                    userNamePtr = Marshal.StringToCoTaskMemUni(userName);
                    userNamePtr = Marshal.ReAllocCoTaskMem(userNamePtr, CREDUI_MAX_USERNAME_LENGTH*2 + 2);
                }

                if (password == null)
                {
                    passwordPtr = Marshal.AllocCoTaskMem(CREDUI_MAX_PASSWORD_LENGTH*2 + 2);
                    Marshal.WriteInt16(passwordPtr, 0, 0);
                }
                else
                {
                    // The SecureString is decrypted into a temporary buffer only for the copy, and
                    // the finally below zeroes and frees that buffer even if the copy fails.
                    IntPtr plainPtr = Marshal.SecureStringToCoTaskMemUnicode(password);
                    try
                    {
                        // The buffer is 256 × 2 + 2 = 514 bytes. At most 256 characters are
                        // copied, so a longer password is cut to its first 256. For example, a
                        // 10-character password fills bytes 0–19 and gets its null at byte 20.
                        passwordPtr = Marshal.AllocCoTaskMem(CREDUI_MAX_PASSWORD_LENGTH*2 + 2);
                        int count = Math.Min(password.Length, CREDUI_MAX_PASSWORD_LENGTH);
                        for (int i = 0; i < count; i++)
                            Marshal.WriteInt16(passwordPtr, i*2, Marshal.ReadInt16(plainPtr, i*2));
                        Marshal.WriteInt16(passwordPtr, count*2, 0);
                    }
                    finally
                    {
                        Marshal.ZeroFreeCoTaskMemUnicode(plainPtr);
                    }
                }

                // A null in the last slot of each buffer, at byte 1026 and byte 512, bounds the
                // later reads of the returned text even if the native side fills the whole buffer.
                Marshal.WriteInt16(userNamePtr, CREDUI_MAX_USERNAME_LENGTH*2, 0);
                Marshal.WriteInt16(passwordPtr, CREDUI_MAX_PASSWORD_LENGTH*2, 0);

                // saveChecked goes in as the initial state of the save box, taken from
                // options.IsSaveChecked, and comes back holding the user's choice.
                CredUIPromptReturnCode status = CredUIPromptForCredentials(credInfo, options.TargetName,
                                                                           IntPtr.Zero,
                                                                           options.AuthErrorCode, userNamePtr,
                                                                           CRED_MAX_USERNAME_LENGTH,
                                                                           passwordPtr,
                                                                           CREDUI_MAX_PASSWORD_LENGTH, ref saveChecked,
                                                                           options.Flags);

                // Success is listed after default, but a C# switch matches by value and not by
                // order, so a success code still reaches its case.
                switch (status)
                {
                    case CredUIPromptReturnCode.Cancelled:
                        return null;
                    case CredUIPromptReturnCode.InvalidParameter:
                        throw new System.ComponentModel.Win32Exception((int) status);
                    case CredUIPromptReturnCode.InvalidFlags:
                        throw new System.ComponentModel.Win32Exception((int) status);
                    default:
                        throw new System.ComponentModel.Win32Exception((int) status);
                    case CredUIPromptReturnCode.Success:
                        // Both values are read from the buffers before the finally block zeroes
                        // them. The password goes straight into a SecureString without passing
                        // through a managed string.
                        return new PromptCredentialsResult(Marshal.PtrToStringUni(userNamePtr),
                                                           PtrToSecureString(passwordPtr), saveChecked);
                }
            }
            finally
            {
                // ZeroFreeCoTaskMemUnicode wipes the text up to its null before freeing, so the
                // typed credentials do not stay in freed memory.
                if (userNamePtr != IntPtr.Zero)
                    Marshal.ZeroFreeCoTaskMemUnicode(userNamePtr);

                if (passwordPtr != IntPtr.Zero)
                    Marshal.ZeroFreeCoTaskMemUnicode(passwordPtr);
            }
        }

        /// <summary>
        /// Reads UTF-16 characters from offset 0 until a null character, so the buffer must contain
        /// one. An empty string gives an empty, read-only SecureString.
        /// </summary>
        public static System.Security.SecureString PtrToSecureString(IntPtr p)
        {
            var sec = new System.Security.SecureString();
            int offset = 0;
            // Read characters until the terminating null.
            while (true)
            {
                var c = (char) Marshal.ReadInt16(p, offset++ * 2);
                if (c == '\0') break;
                sec.AppendChar(c);
            }

            sec.MakeReadOnly();

            return sec;
        }

        /// <summary>
        /// Reads exactly length characters with no null check, so embedded nulls are kept and the
        /// buffer must hold at least length × 2 bytes.
        /// </summary>
        public static System.Security.SecureString PtrToSecureString(IntPtr p, int length)
        {
            var sec = new System.Security.SecureString();

            for (int i = 0; i < length; i++)
                sec.AppendChar((char) Marshal.ReadInt16(p, i*2));

            sec.MakeReadOnly();

            return sec;
        }


        /// <summary>
        /// Decrypts into unmanaged memory, copies out a managed string and wipes the unmanaged copy
        /// in finally. The returned string itself is plain text in managed memory.
        /// </summary>
        public static string SecureStringToString(System.Security.SecureString value)
        {
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        /// <summary>
        /// Null maps to null and not to an empty SecureString. The result is read-only, so callers
        /// cannot append to it.
        /// </summary>
        public static System.Security.SecureString StringToSecureString(string value)
        {
            if (value == null) return null;

            var ss = new System.Security.SecureString();
            foreach (char c in value) ss.AppendChar(c);
            ss.MakeReadOnly();
            return ss;
        }

        #endregion
    }
}
