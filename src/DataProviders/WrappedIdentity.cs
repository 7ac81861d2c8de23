/*
 * Logs a Windows account on through LogonUser and wraps the returned token in a WindowsIdentity,
 * which callers read through Identity. The constructor splits the account name and picks the logon
 * type, and Enter performs the logon. Calling Enter again while an identity exists does nothing.
 * Dispose and the finalizer both go through Dispose(bool), which calls Leave at most once.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;

namespace evrilix.Reporting.DataProviders
{
    /// <summary>
    /// This class can be used to impersonate UNC accounts.
    /// Permissions for the impersonated account must be assigned in the OS or the NTFS permissions.
    /// </summary>
    internal sealed partial class WrappedIdentity : IDisposable
    {
        private readonly string _domain;
        private readonly string _username;
        private readonly SecureString _password;

        private IntPtr _token;
        private WindowsIdentity _identity;
        private bool _disposed;

        private readonly NativeMethods.LogonType _logonType;

        public WrappedIdentity(string username, SecureString password, bool isUnc = true)
        {
            _username = username;
            _password = password;

            var separatorIndex = _username.IndexOf('\\');
            if (separatorIndex != -1)
            {
                _domain = _username.Substring(0, separatorIndex);
                _username = _username.Substring(separatorIndex + 1);
            }
            else
            {
                _domain = ".";
            }

            // With NEW_CREDENTIALS the given account is used only for outbound network access,
            // such as UNC shares, while local access keeps the caller's own identity.
            _logonType = isUnc ? NativeMethods.LogonType.LOGON32_LOGON_NEW_CREDENTIALS : NativeMethods.LogonType.LOGON32_LOGON_INTERACTIVE;
        }

        private bool IsInContext
        {
            get { return _identity != null; }
        }

        public void Enter()
        {
            if (IsInContext)
                return;

            // A null or empty username skips logon entirely, so Identity stays null.
            if (string.IsNullOrEmpty(_username))
                return;

            _token = IntPtr.Zero;
            // NetworkCredential turns the SecureString into a plain string only for this call.
            // LogonUser writes the token into _token by ref.
            var success = NativeMethods.LogonUser(_username, _domain, new NetworkCredential("", _password).Password, _logonType, NativeMethods.LogonProvider.WinNT50, ref _token);
            if (!success)
            {
                var errorCode = Marshal.GetLastWin32Error();
                throw new Win32Exception(errorCode, GetWin32ErrorMessage(errorCode));
            }

            _identity = new WindowsIdentity(_token);
        }

        public WindowsIdentity Identity
        {
            get { return _identity; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Leave runs whether this is reached from Dispose or the finalizer, and _disposed
                // stops a second run.
                Leave();
                _disposed = true;
            }
        }

        ~WrappedIdentity()
        {
            Dispose(false);
        }
        private static string GetWin32ErrorMessage(int errorCode)
        {
            switch (errorCode)
            {
                // A bad password, a failed logon and a bad username all get the same generic
                // unauthorized-access message. Any other code gets the system's own text for that
                // code.
                case 86:   // ERROR_INVALID_PASSWORD
                case 1326: // ERROR_LOGON_FAILURE
                case 2202: // NERR_BadUsername
                    return new UnauthorizedAccessException().Message;
                default:
                    return new Win32Exception(errorCode).Message;
            }
        }
    }
}
