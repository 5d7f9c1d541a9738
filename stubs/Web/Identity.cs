// Stand-in for ASP.NET Identity (not served here): the sign-in is forms authentication with its
// users in Web.config, and a user's id is the user name that signed in.
using System.Security.Principal;

namespace Microsoft.AspNet.Identity
{
    public static class IdentityExtensions
    {
        /// <summary>The id of the signed-in user, as UsuariosIglesias.UsuarioId holds it.</summary>
        public static string GetUserId(this IIdentity identity)
        {
            return identity != null && identity.IsAuthenticated ? identity.Name : null;
        }
    }
}
