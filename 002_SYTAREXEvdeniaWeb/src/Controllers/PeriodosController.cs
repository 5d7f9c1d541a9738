/*
 * Lists all Periodo records. ToList runs the query while the context is open, because the using
 * block disposes the context before the view renders.
 */
using SYTAREX.Evdenia.Modelo.DAL.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Util;
using System.Linq;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class PeriodosController : EvdeniaController
    {
        public ActionResult Index()
        {
            using (var db = new EvdeNiaDlloEntities())
                return View(new PeriodoRepository(db).GetAll().ToList());
        }
    }
}
