/*
 * Manages follow-up records that link a person to a follow-up type and a responsible pastor. It
 * lists pending records for the session's church, feeds Kendo grids, and runs create, edit and
 * delete through the follow-up service. The controller creates and owns one database context,
 * hands it to the follow-up repository, and disposes it at the end of the request. The Create view
 * has two modes set by ViewBag.HasPersona: Create lets the user pick a person, while
 * AgregarSeguimiento presets one. Taking a person out of follow-up only clears a flag on the
 * person and deletes no records.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using Kendo.Mvc.UI;
using SYTAREX.Evdenia.Web.Util;
using SYTAREX.Evdenia.Modelo.Util;
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using System.Net;
using System.Threading.Tasks;
using System.Data.Entity;
using SYTAREX.Evdenia.Modelo.DAL.Miembros;

namespace SYTAREX.Evdenia.Web.Views
{
    public class SeguimientosPersonasController : EvdeniaController
    {
        /// <summary>
        /// Used for person lookups, the pastor list behind the responsible-person dropdown, and
        /// clearing a person's follow-up flag.
        /// </summary>
        private IPersonasService personasService;
        /// <summary>
        /// Does the main reads and writes of follow-up records, by key or as a queryable for the
        /// pending list.
        /// </summary>
        private ISeguimientosPersonasService service;
        /// <summary>
        /// Supplies the follow-up types for the SeguimientoId dropdowns, reading through the
        /// context held in db.
        /// </summary>
        private ISeguimientoRepository seguimientoRepository;
        /// <summary>
        /// Owned by this controller: built in the constructor, shared with seguimientoRepository,
        /// and released in Dispose.
        /// </summary>
        private EvdeNiaDlloEntities db;
        
        public SeguimientosPersonasController()
        {
            personasService = new PersonasService();
            service = new SeguimientosPersonasService();
            db = new EvdeNiaDlloEntities();
            // The repository gets this same context, so it must not be used after Dispose has run.
            seguimientoRepository = new SeguimientoRepository(db);
        }
        //
        // GET: /SeguimientosPersonas/
        
        public async Task<ActionResult> Index()
        {
            // The query runs here, asynchronously, once the includes, filters and ordering have
            // been added.
            var seguimientosPersonas = await GetPendientes().ToListAsync();
            return View(seguimientosPersonas);
        }

        /// <summary>
        /// Returns an unexecuted query, so Index can materialize it and the grid endpoint can hand
        /// it on with its request. A row qualifies only if its Estado equals the Pendiente name,
        /// its person still has EnSeguimiento set, and the person belongs to the church in the
        /// session. Rows come ordered by FechaSeguimiento, earliest first.
        /// </summary>
        private IQueryable<SeguimientosPersona> GetPendientes() 
        {
            // Converted to a string in a local first, so the query compares the stored Estado text
            // against a plain value.
            string estado = EstadosSeguimientos.Pendiente.ToString();

            // The includes load the responsible person, the person and the follow-up type in the
            // same query, so the view can show their data.
            var pendientes = service.GetAll()
                .Include(s => s.Encargado)
                .Include(s => s.Persona)
                .Include(s => s.Seguimiento)
                .Where(p => p.Estado == estado && p.Persona.EnSeguimiento
                    && p.Persona.IglesiaId == SessionManager.IglesiaId)
                .OrderBy(p => p.FechaSeguimiento);

            return pendientes;
        }

        public ActionResult GetSeguimientosPendientes([DataSourceRequest]DataSourceRequest request)
        {
            // Grid endpoint that passes the same pending query, still unexecuted, to
            // ToContentResult together with the grid request.
            return GetPendientes().ToContentResult(request);
        }

        public ActionResult GetPersonasEnSeguimiento([DataSourceRequest]DataSourceRequest request)
        {
            // Grid endpoint for persons in follow-up, fed by the persons service query and the
            // grid request.
            return personasService.GetPersonasEnSeguimiento().ToContentResult(request);
        }
        //
        // GET: /SeguimientosPersonas/Details/5

        public async Task<ActionResult> Details(int? id)
        {
            // A missing id returns 400, and an id with no matching record returns 404.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            SeguimientosPersona seguimientosPersona = service.GetByKey(id.Value);
            if (seguimientosPersona == null)
            {
                return HttpNotFound();
            }
            return View(seguimientosPersona);
        }

        //
        // GET: /SeguimientosPersonas/Create

        public ActionResult Create()
        {
            
            // The responsible-person list only offers people whose profile is Pastor, as picked by
            // GetEncargados.
            ViewBag.EncargadoId = new SelectList(GetEncargados(), "PersonaId", "Nombre");
            ViewBag.PersonaId = new SelectList(personasService.GetAll(), "PersonaId", "Nombre");
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre");
            ViewBag.HasPersona = false; // para que no carguen la persona, sino que la seleccionen
            return View();
        }

        //
        // POST: /SeguimientosPersonas/Create

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Create([Bind(Include="SeguimientosPersonaId,SeguimientoId,PersonaId,EncargadoId,Estado,Observaciones,FechaSeguimiento")] SeguimientosPersona seguimientosPersona)
        {
            // If the service throws, its message is shown and the form is redisplayed with the
            // posted values, not redirected.
            try 
            {
                // When validation fails, control falls through to the dropdown rebuild below and
                // the form comes back with its errors.
                if (ModelState.IsValid) {
                    service.Create(seguimientosPersona);
                    MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                } 
            } catch (Exception ex) {
                MostrarMensaje(ex.Message, TipoMensaje.Error, true);
            }

            // The dropdowns are rebuilt on every redisplay because ViewBag does not carry over
            // from the GET, and each list preselects the posted value.
            ViewBag.EncargadoId = new SelectList(GetEncargados(), "PersonaId", "Nombre", seguimientosPersona.EncargadoId);
            ViewBag.PersonaId = new SelectList(personasService.GetAll(), "PersonaId", "Nombre", seguimientosPersona.PersonaId);
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre", seguimientosPersona.SeguimientoId);
            return View(seguimientosPersona);
        }
        
        //
        // GET: /SeguimientosPersonas/Edit/5

        public async Task<ActionResult> Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            // Same 400/404 guard as Details before the edit form is built.
            SeguimientosPersona seguimientosPersona = service.GetByKey(id.Value);
            if (seguimientosPersona == null)
            {
                return HttpNotFound();
            }
            ViewBag.EncargadoId = new SelectList(GetEncargados(), "PersonaId", "NombreCompleto", seguimientosPersona.EncargadoId);
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre", seguimientosPersona.SeguimientoId);
            return View(seguimientosPersona);
        }

        //
        // POST: /SeguimientosPersonas/Edit/5

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Edit([Bind(Include="SeguimientosPersonaId,PersonaId,SeguimientoId,EncargadoId,Estado,Observaciones,FechaSeguimiento")] SeguimientosPersona seguimientosPersona)
        {
            // Same success and failure flow as Create POST: redirect on save, otherwise an error
            // message and the form again.
            try 
            {
                if (ModelState.IsValid) {
                    service.Edit(seguimientosPersona);
                    MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            } catch (Exception ex) {
                MostrarMensaje(ex.Message, TipoMensaje.Error, true);
            }

            // Rebuilt with the posted selections so a failed save shows the user's choices.
            ViewBag.EncargadoId = new SelectList(GetEncargados(), "PersonaId", "Nombre", seguimientosPersona.EncargadoId);
            ViewBag.PersonaId = new SelectList(personasService.GetAll(), "PersonaId", "Nombre", seguimientosPersona.PersonaId);
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre", seguimientosPersona.SeguimientoId);
            return View(seguimientosPersona);
        }

        //
        // GET: /SeguimientosPersonas/Delete/5

        public async Task<ActionResult> Delete(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            SeguimientosPersona seguimientosPersona = service.GetByKey(id.Value);
            if (seguimientosPersona == null)
            {
                return HttpNotFound();
            }
            return View(seguimientosPersona);
        }

        //
        // POST: /SeguimientosPersonas/Delete/5

        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteConfirmed(int id)
        {
            try 
            {
                service.Delete(id);
                MostrarMensaje("El registro se eliminó satiscatoriamente.", TipoMensaje.Success, true);
            } catch (Exception ex) 
            {
                MostrarMensaje(ex.Message, TipoMensaje.Error, true);
            }

            return RedirectToAction("Index");
        }


        /// <summary>
        /// The context is disposed only when disposing is true, then base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Muestra un form para gestiona el seguimiento de una persona. Deshabilita la selección de la persona.
        /// </summary>
        /// <param name="personaId"></param>
        /// <returns></returns>
        public async Task<ActionResult> GestionarPersona(int personaId) 
        {
            // The view gets the Persona entity itself, not a follow-up record.
            var persona = personasService.GetByKey(personaId);
            return View(persona);
        }

        /// <summary>
        /// Deletes no follow-up rows. Clearing EnSeguimiento makes the person's pending records
        /// drop out of GetPendientes, which needs that flag, and the person is reactivated from
        /// Personas.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteSeguimientoPersona(int personaId) 
        {
            try 
            {
                var persona = personasService.GetByKey(personaId);
                persona.EnSeguimiento = false;
                personasService.Edit(persona);
                MostrarMensaje("La persona dejó de estar en seguimiento, para reactivar el seguimiento vaya a Personas y habilite la opcion 'En seguimiento'.", TipoMensaje.Success, true);
            } catch (Exception ex) 
            {
                MostrarMensaje(ex.Message, TipoMensaje.Error, true);
            }

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Reuses the Create view for a known person. PersonaId and Persona are preset and
        /// HasPersona is true, so the form shows that person instead of a picker, and submitting it
        /// goes to the Create POST.
        /// </summary>
        public async Task<ActionResult> AgregarSeguimiento(int PersonaId) 
        {
            ViewBag.EncargadoId = new SelectList(GetEncargados(), "PersonaId", "Nombre");
            ViewBag.PersonaId = new SelectList(personasService.GetAll(), "PersonaId", "Nombre");
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre");
            SeguimientosPersona seguimientosPersona = new SeguimientosPersona();
            seguimientosPersona.PersonaId = PersonaId;
            seguimientosPersona.Persona = personasService.GetByKey(PersonaId); // para mostrarlo en el form.
            ViewBag.HasPersona = true;
            return View("Create", seguimientosPersona);
        }

        public ActionResult GetSeguimientosByPersona([DataSourceRequest]DataSourceRequest request, int personaId) 
        {
            // Grid data for every follow-up of one person, supplied by the persons service.
            return personasService.GetSeguimientos(personaId).ToContentResult(request);
        }

        /// <summary>
        /// Obtiene los pastores encargados del seguimiento de personas.
        /// </summary>
        /// <returns></returns>
        private IQueryable<Persona> GetEncargados()
        {
            // Perfil is stored as text, so the Pastor enum name is compared as a string, and the
            // result stays an unexecuted query for SelectList.
            string perfil = PerfilesMiembros.Pastor.ToString();
            return personasService.GetAll().Where(p => p.Perfil == perfil);
        }
	}
}
