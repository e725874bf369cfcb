/*
 * Carries the host, user name and password filled in by the login view model, on a base
 * constructed with false.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Login
{
    public class LoginViewDialogResult : ViewDialogResult
    {
        public LoginViewDialogResult()
            : base(false)
        {
        }

        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
