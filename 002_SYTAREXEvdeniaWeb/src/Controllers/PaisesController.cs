using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using SYTAREX.Evdenia.Modelo.Util;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.UI;

namespace SYTAREX.Evdenia.Web.Controllers
{
    /// <summary>
    /// Country maintenance. All data access goes through IPaiseService, and records are not
    /// filtered by the session's church.
    /// </summary>
    public class PaisesController : EvdeniaController
    {
        private readonly IPaiseService _paiseService;


        public PaisesController()
        {
            // The MVC default controller factory needs a parameterless constructor, so this one
            // creates its own service.
            _paiseService = new PaiseService();
        }

        /// <summary>
        /// Lets the service be supplied from outside instead of constructed here.
        /// </summary>
        public PaisesController(IPaiseService paiseService)
        {
            _paiseService = paiseService;
        }

        //Esta es la página principal del controlador que muestra un grid con los paises
        //
        // GET: /Paises/

        public ViewResult Index()
        {
            return View();
        }

        public ActionResult GetPaises([DataSourceRequest] DataSourceRequest request)
        {
            return _paiseService.GetAll().ToContentResult(request);
        }

        //Forma de llamar al formulario de los países para crear un nuevo pais
        //
        // GET: /Paises/Create

        public ActionResult Create()
        {
            return View();
        }

        //Esta es una petición tipo Post, el cual crear un nuevo registro de país utilizando el 
        //paiseservice
        //
        // POST: /Paises/Create

        [HttpPost]
        public ActionResult Create(Paise entity)
        {
            if (ModelState.IsValid)
            {
                _paiseService.Create(entity);
                return RedirectToAction("Index");
            }

            // The form is rendered without a model. The HTML helpers still refill fields from the
            // posted values kept in ModelState, and validation messages are shown.
            return View();
        }

        //Verifica el detalle del registro de país seleccionado desde el grid.
        //
        // GET: /Paises/Details/5

        public ViewResult Details(int PaisId)
        {
            return View(_paiseService.GetByKey(PaisId));
        }

        //Este recibe como parámetro el PaisId del registro que será 
        //editado.
        //
        // GET: /Paises/Edit/5

        public ActionResult Edit(int PaisId)
        {
            var pais = _paiseService.GetByKey(PaisId);

            return View(pais);
        }

        //Esta solicitud tipo Post edita el registro del país en caso de que el modelstate sea válido.
        //
        // POST: /Paises/Edit/5

        [HttpPost]
        public ActionResult Edit(Paise entity)
        {
            if (ModelState.IsValid)
            {
                _paiseService.Edit(entity);
                return RedirectToAction("Index");
            }

            // As in Create, the posted values and errors come back through ModelState rather than
            // through a model.
            return View();
        }

        //Recibe como parámetro el PaisId del registro que será eliminado.
        //
        // GET: /Paises/Delete/5

        public ActionResult Delete(int PaisId)
        {
            return View(_paiseService.GetByKey(PaisId));
        }

        //
        // POST: /Paises/Delete/5

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int PaisId)
        {
            _paiseService.Delete(PaisId);
            return RedirectToAction("Index");
        }
    }
}
