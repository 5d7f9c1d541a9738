/*
 * Controller for department records: the index grid pulls rows from GetDepartamentos as a Kendo
 * data source, two JSON endpoints supply the country list and a country's departments, and create,
 * edit and delete each pair a GET page with a POST that saves and redirects to Index. The services
 * are either built in the parameterless constructor or passed in.
 */
using System;
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using Kendo.Mvc.UI;
using SYTAREX.Evdenia.Modelo.Services;
using SYTAREX.Evdenia.Web.Util;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class DepartamentosController : EvdeniaController
    {
        private readonly IDepartamentoService _departamentoService;
        private readonly IPaiseService _paiseService;

        /// <summary>
        /// Builds concrete services itself, so no container is needed.
        /// </summary>
        public DepartamentosController()
        {
            this._departamentoService = new DepartamentoService();
            this._paiseService = new PaiseService();
        }
        /// <summary>
        /// Takes the department service from the caller instead of creating it.
        /// </summary>
        public DepartamentosController(IDepartamentoService departamentoService)
        {
            this._departamentoService = departamentoService;
        }

        //
        // GET: /Departamentos/

        public ViewResult Index()
        {
            return View();
        }

        public ActionResult GetDepartamentos([DataSourceRequest]  DataSourceRequest request)
        {
            // The DataSourceRequest binder reads the Kendo grid's paging, sorting and filtering
            // parameters; GetAllWithInclude("Paise") loads each department's related country, and
            // the set plus request go to ToContentResult to build the response.
            var categorias = _departamentoService.GetAllWithInclude("Paise");
            return categorias.ToContentResult(request);
        }   

        public ActionResult GetPaises()
        {
            // AllowGet is needed because MVC's JsonResult rejects GET requests by default.
            return Json(_paiseService.GetAll(), JsonRequestBehavior.AllowGet);            
        }
        
        public ActionResult GetDepartamentosByPais(int paisId)
        {
            // Returns the departments whose country key is paisId.
            return Json(_departamentoService.GetByPaise(paisId), JsonRequestBehavior.AllowGet);
        }

        //
        // GET: /Departamentos/Create

        public ActionResult Create()
        {
            return View();
        }

        //
        // POST: /Departamentos/Create

        [HttpPost]
        public ActionResult Create(Departamento entity)
        {
            // Invalid input redisplays the form, whose fields MVC refills from ModelState's posted
            // values, and nothing is saved.
            if (ModelState.IsValid)
            {
                _departamentoService.Create(entity);
                // Redirecting after the save means a browser refresh reloads Index rather than
                // reposting the form.
                return RedirectToAction("Index");
            }

            return View();
        }

        //
        // GET: /Departamentos/Details/5

        public ViewResult Details(int DepartamentoId)
        {
            Departamento entity = _departamentoService.GetByKey(DepartamentoId);
            return View(entity);
        }

        //
        // GET: /Departamentos/Edit/5

        public ActionResult Edit(int DepartamentoId)
        {
            Departamento entity = _departamentoService.GetByKey(DepartamentoId);
            return View(entity);
        }

        //
        // POST: /Departamentos/Edit/5

        [HttpPost]
        public ActionResult Edit(Departamento entity)
        {
            if (ModelState.IsValid)
            {
                _departamentoService.Edit(entity);
                return RedirectToAction("Index");
            }
            return View();
        }

        //
        // GET: /Departamentos/Delete/5

        public ActionResult Delete(int DepartamentoId)
        {
            // Loads the entity only for the confirmation page; nothing is deleted on GET.
            Departamento entity = _departamentoService.GetByKey(DepartamentoId);
            return View(entity);
        }

        //
        // POST: /Departamentos/Delete/5

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int DepartamentoId)
        {
			// ActionName maps this method to the Delete URL for POST, since C# cannot overload two
			// Delete methods that both take one int.
			_departamentoService.Delete(DepartamentoId);
			return RedirectToAction("Index");
        }		
    }
}
