/*
 * Serves the finance movements page and two GET endpoints that return JSON. Each endpoint opens
 * its own EvdeNiaDlloEntities context for the request: one returns all finance concepts, the other
 * returns every person reduced to a full name and an identification.
 */
using System.Linq;
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Util;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class MovimientosFinanzasController : EvdeniaController
    {
        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public JsonResult getConceptosFinanzas()
        {
            using (var context = new EvdeNiaDlloEntities())
            {
                var result = context.ConceptosFinanzas.ToList();

                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpGet]
        public JsonResult getPersonas()
        {
            using (var context = new EvdeNiaDlloEntities())
            {
                // The query is turned into a list before the using block disposes the context, so
                // JSON serialization never reads from a closed context. A Nombre of "Ana" and
                // Apellidos of "Ruiz" produce NombreCompleto "Ana Ruiz".
                var result = context.Personas.Select(p => new { NombreCompleto = p.Nombre + " " + p.Apellidos, Identificacion = p.Identificacion});

                return Json(result.ToList(), JsonRequestBehavior.AllowGet);
            }
        }
    }
}
