/*
 * Renders the home page view and inherits the message helpers of EvdeniaController.
 */
using SYTAREX.Evdenia.Web.Util;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class HomeController : EvdeniaController
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
