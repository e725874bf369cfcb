/*
 * Holds the host, user name and password from a login dialog; the base is constructed with false.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Login2
{
    public class LoginViewDialogResult : ViewDialogResult
    {
        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public LoginViewDialogResult() : base(false)
        {

        }
    }
}
