/*
 * MVC actions list, create, show, edit and delete Ocupacion records; Create stamps the session's
 * IglesiaId on new records, and the Details, Edit and Delete actions only act on records whose
 * IglesiaId matches SessionManager.IglesiaId. Both constructors set a unit-of-work factory and a
 * repository. Each write opens a unit of work, checks or sets IglesiaId, calls the repository,
 * then Save. It then reports through MostrarMensaje and redirects to Index. Exceptions are caught
 * and reported the same way.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Util;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.UI;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class OcupacionesController : EvdeniaController
    {
        private IUnitOfWorkFactory uowFactory;
        private IRepository<Ocupacion> repository;

        public OcupacionesController()
        {
            // One context instance is passed to both the factory and the repository, so both work
            // over the same EvdeNiaDlloEntities object.
            var evdeNiaDlloEntities = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(evdeNiaDlloEntities);
            this.repository = new OcupacioneRepository(evdeNiaDlloEntities);
        }

        /// <summary>
        /// Lets callers supply both collaborators instead of building them over
        /// EvdeNiaDlloEntities; neither argument is checked for null.
        /// </summary>
        public OcupacionesController(IUnitOfWorkFactory uowFactory, IRepository<Ocupacion> repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        //
        // GET: /Ocupaciones/

        public ViewResult Index()
        {
            return View();
        }

        public ActionResult GetOcupaciones([DataSourceRequest] DataSourceRequest request)
        {
            // Passes the full GetAll() result, together with the grid's DataSourceRequest, to
            // ToContentResult.
            return repository.GetAll().ToContentResult(request);
        }

        //
        // GET: /Ocupaciones/Create

        public ActionResult Create()
        {
            return View();
        }

        public ActionResult GetOcupacionesJson()
        {
            // AllowGet is required because ASP.NET MVC otherwise refuses to return JSON to a GET
            // request.
            return Json(repository.GetAll(), JsonRequestBehavior.AllowGet);
        }

        //
        // POST: /Ocupaciones/Create

        [HttpPost]
        public ActionResult Create(Ocupacion entity)
        {
            try
            {
                // With invalid model state nothing is saved and the form is shown again with the
                // posted entity.
                if (ModelState.IsValid)
                {
                    using (var uow = uowFactory.Create())
                    {
                        // IglesiaId comes from the session, replacing any value posted with the
                        // form.
                        entity.IglesiaId = SessionManager.IglesiaId;

                        repository.Add(entity);
                        // Nothing is persisted until Save; if it throws, control jumps to the
                        // catch and skips the success message and redirect.
                        uow.Save();
                        MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success);
                        return RedirectToAction("Index");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user and the form is redisplayed with the
                // posted values.
                MostrarMensaje("Error mientras se creaba: " + ex.Message, TipoMensaje.Error);
            }

            return View(entity);
        }

        //
        // GET: /Ocupaciones/Details/5

        public ActionResult Details(int OcupacionId)
        {
            Ocupacion ocupaciones = repository.GetByKey(OcupacionId);
            // A missing record and one under another IglesiaId are handled alike, both going to
            // InicioOnNotFound.
            if (ocupaciones == null || ocupaciones.IglesiaId != SessionManager.IglesiaId)
            {
                return InicioOnNotFound();
            }
            return View(ocupaciones);
        }

        //
        // GET: /Ocupaciones/Edit/5

        public ActionResult Edit(int OcupacionId)
        {
            Ocupacion ocupaciones = repository.GetByKey(OcupacionId);
            if (ocupaciones == null || ocupaciones.IglesiaId != SessionManager.IglesiaId)
            {
                return InicioOnNotFound();
            }

            return View(ocupaciones);
        }

        //
        // POST: /Ocupaciones/Edit/5

        [HttpPost]
        public ActionResult Edit(Ocupacion entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    using (var uow = uowFactory.Create())
                    {
                        var iglesiaId = SessionManager.IglesiaId;
                        // Checks the store rather than the posted data, so an OcupacionId posted
                        // from the form is only updated if it exists under the session IglesiaId.
                        if (!repository.GetAll().Any(x => x.OcupacionId == entity.OcupacionId && x.IglesiaId == iglesiaId))
                        {
                            return InicioOnNotFound();
                        }
                        // Replaces the posted IglesiaId with the session value before Update, so
                        // the record stays under the same IglesiaId.
                        entity.IglesiaId = iglesiaId;
                        repository.Update(entity);
                        uow.Save();
                        MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success);
                        return RedirectToAction("Index");
                    }
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje("Error mientras se editaba: " + ex.Message, TipoMensaje.Error);
            }
            // Reached on invalid model state or after a caught exception; the posted entity is
            // redisplayed.
            return View(entity);
        }

        //
        // GET: /Ocupaciones/Delete/5

        public ActionResult Delete(int OcupacionId)
        {
            Ocupacion ocupaciones = repository.GetByKey(OcupacionId);
            // Same IglesiaId check as Details, so the confirmation page only shows records of the
            // session IglesiaId.
            if (ocupaciones == null || ocupaciones.IglesiaId != SessionManager.IglesiaId)
            {
                return InicioOnNotFound();
            }
            return View(ocupaciones);
        }

        //
        // POST: /Ocupaciones/Delete/5

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int OcupacionId)
        {
            try
            {
                using (var uow = uowFactory.Create())
                {
                    var iglesiaId = SessionManager.IglesiaId;
                    // SingleOrDefault gives null when nothing matches the id under the session
                    // IglesiaId. It throws if several records match, and that exception lands in
                    // the catch.
                    Ocupacion ocupaciones = repository.GetAll().SingleOrDefault(x => x.OcupacionId == OcupacionId && x.IglesiaId == iglesiaId);

                    if (ocupaciones == null)
                    {
                        return InicioOnNotFound();
                    }
                    repository.Remove(ocupaciones);
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success);
                    return RedirectToAction("Index");
                }
            }
            catch (Exception ex)
            {
                MostrarMensaje(ex);
                // After reporting the exception, the user returns to the Delete confirmation page
                // for the same OcupacionId instead of Index.
                return RedirectToAction("Delete", new { OcupacionId = OcupacionId });
            }
        }
    }
}
