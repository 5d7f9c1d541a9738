/*
 * Serves the ConceptoFinanzas index page, rendering its default view with no model or data loaded.
 */
using System;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using SYTAREX.Evdenia.Web.Util;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class ConceptoFinanzasController : EvdeniaController
    {
        //
        // GET: /ConceptoFinanzas/

        public ActionResult Index()
        {
            return View();
        }
    }
}
