/*
 * Runs the create, view, edit and delete pages for Municipio records, passing every data operation
 * to an IMunicipioService. The parameterless constructor builds a MunicipioService, and the other
 * constructor accepts a service supplied from outside. GetMunicipios returns the whole set shaped
 * for a Kendo DataSourceRequest through ToContentResult, while GetMunicipiosByDpto returns a plain
 * JSON list for one department. Create and Edit each pair a GET form with a POST save that
 * redirects to Index on success. Delete shows a confirmation view before the POST removes the
 * record.
 */
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.UI;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class MunicipiosController : EvdeniaController
    {
        private readonly IMunicipioService _municipioService;

        public MunicipiosController()
        {
            _municipioService = new MunicipioService();
        }

        public MunicipiosController(IMunicipioService municipioService)
        {
            _municipioService = municipioService;
        }

        public ViewResult Index()
        {
            return View();
        }

        public ActionResult GetMunicipios([DataSourceRequest] DataSourceRequest request)
        {
            var municipios = _municipioService.GetAll();
            return municipios.ToContentResult(request);
        }

        /// <summary>
        /// If the request carries no DepartamentoId, the default of 1 is used, so the call returns
        /// department 1's municipalities instead of failing model binding.
        /// </summary>
        public ActionResult GetMunicipiosByDpto(int DepartamentoId = 1)
        {
            var municipios = _municipioService.GetByDepartamento(DepartamentoId);
            return Json(municipios, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(Municipio entity)
        {
            if (ModelState.IsValid)
            {
                _municipioService.Create(entity);
                return RedirectToAction("Index");
            }

            return View();
        }

        public ViewResult Details(int MunicipioId)
        {
            var Municipio = _municipioService.GetByKey(MunicipioId);
            return View(Municipio);
        }

        public ActionResult Edit(int MunicipioId)
        {
            var Municipio = _municipioService.GetByKey(MunicipioId);
            return View(Municipio);
        }

        [HttpPost]
        public ActionResult Edit(Municipio entity)
        {
            if (ModelState.IsValid)
            {
                _municipioService.Edit(entity);
                return RedirectToAction("Index");
            }

            return View();
        }

        public ActionResult Delete(int MunicipioId)
        {
            var Municipio = _municipioService.GetByKey(MunicipioId);
            return View(Municipio);
        }

        /// <summary>
        /// ActionName maps this POST to the Delete URL, since C# cannot declare a second Delete
        /// method with the same single int parameter.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int MunicipioId)
        {
            _municipioService.Delete(MunicipioId);
            return RedirectToAction("Index");
        }
    }
}
