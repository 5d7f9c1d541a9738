/*
 * Signs users in and out with forms authentication. On a good name and password the POST clears
 * the session and issues the cookie, and logout removes both.
 */
using System.Web.Mvc;
using System.Web.Security;

namespace SYTAREX.Evdenia.Web.Controllers
{
    /// <summary>
    /// Sign-in stand-in for ASP.NET Identity: forms authentication with its users in Web.config.
    /// </summary>
    [AllowAnonymous]
    public class AccountController : Controller
    {
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Login(string usuario, string clave, string returnUrl)
        {
            if (!FormsAuthentication.Authenticate(usuario, clave))
            {
                ViewBag.ReturnUrl = returnUrl;
                ViewBag.Error = "Usuario o clave incorrectos.";
                return View();
            }
            Session.Clear();
            // Passing false makes the cookie last only for the browser session.
            FormsAuthentication.SetAuthCookie(usuario, false);
            // A returnUrl that is null, empty or off-site fails IsLocalUrl, so the user goes to
            // Home/Index instead.
            return Url.IsLocalUrl(returnUrl) ? (ActionResult)Redirect(returnUrl) : RedirectToAction("Index", "Home");
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            Session.Clear();
            return RedirectToAction("Login");
        }
    }
}
