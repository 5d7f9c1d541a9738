/*
 * Lets a user build and save the set of course groups tied to one student's enrollment for a
 * period, plus generated-style create, edit, details and delete pages for single enrollment-group
 * rows. The schedule flow runs in order: the GET Horario action seeds two session lists from the
 * saved rows, GetGrupoById adds or removes groups in both lists as the user toggles them,
 * ReadHorario feeds the list of view models to a Kendo grid or scheduler, and the POST Horario
 * action replaces the saved rows with the ids held in session. All repositories and the
 * unit-of-work factory are built over the one context field `db`, which Dispose releases.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.DAL.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Models;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Views
{
    public class GruposMatriculasController : EvdeniaController
    {
        private IGruposMatriculaRepository repository;
        private IEstudiantesRepository estudianteRepository;
        private IPeriodoRepository periodoRepository;
        private IMatriculaRepository matriculaRepository;
        private IProgramaRepository programaRepository;
        private INiveleRepository nivelRepository;
        private IGrupoRepository grupoRepository;
        private EvdeNiaDlloEntities db = new EvdeNiaDlloEntities();
        private IUnitOfWorkFactory uowFactory;

        /// <summary>
        /// Each repository and the unit-of-work factory receive the same context instance, so rows
        /// staged through `repository` are the ones the unit of work saves.
        /// </summary>
        public GruposMatriculasController()
        {
            repository = new GruposMatriculaRepository(db);
            estudianteRepository = new EstudiantesRepository(db);
            periodoRepository = new PeriodoRepository(db);
            matriculaRepository = new MatriculaRepository(db);
            programaRepository = new ProgramaRepository(db);
            nivelRepository = new NiveleRepository(db);
            grupoRepository = new GrupoRepository(db);
            uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
        }

        // GET: GruposMatriculas
        public async Task<ActionResult> Index(int? periodoId)
        {
            // The incoming periodoId is not used; every request goes to the period list.
            return RedirectToAction("Index","Periodos");
        }

        public async Task<ActionResult> Estudiantes(int periodoId)
        {
            Periodo periodo = await periodoRepository.GetByKeyAsync(periodoId);
            
            return View("Index", periodo);
        }

        public async Task<ActionResult> Horario(int estudianteId, int periodoId, int programaId)
        {
            // Levels of the requested program that have at least one subject, with their subjects
            // and groups loaded, for the view to list as selectable groups.
            ViewBag.inline = await nivelRepository.GetAll("Materias.Grupos").Where(p=>p.ProgramaId == programaId && p.Materias.Count>0).ToListAsync();
            // Takes the first enrollment matching both program and student; if there is none, the
            // user is sent to the start page instead.
            Matricula matricula = matriculaRepository.GetAll().Where(m => m.ProgramaId == programaId && m.EstudianteId == estudianteId).FirstOrDefault();
            if (matricula == null)
            {
                return InicioOnNotFound();
            }
            // The schedule starts with the groups saved for this period, read untracked so they
            // carry no navigation cycles into the session.
            var guardados = repository.GetAll().AsNoTracking().Where(g => g.MatriculaId == matricula.MatriculaId && g.Grupo.PeriodoId == periodoId).Select(g => g.Grupo).ToList();
            // Both session lists are overwritten here, which discards any selection left over from
            // an earlier student or period; this action must run before GetGrupoById or the POST.
            HorariosId = guardados.Select(g => g.GrupoId).ToList();
            // Start and End are shifted five hours earlier; GetGrupoById applies the same shift,
            // so entries from both sources line up in the schedule.
            HorariosList = guardados.Select(g => new GrupoViewModel { Grupo = g, Start = g.StartDate.AddHours(-5), End = g.EndDate.AddHours(-5) }).ToList();
            return View(new MatriculaViewModel { EstudianteId = estudianteId, MatriculaId = matricula.MatriculaId, PeriodoId = periodoId });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Horario(MatriculaViewModel matricula)
        {
            // The unit of work is disposed when the action returns, whether saving succeeded,
            // validation failed or an exception was caught.
            using (var uow = uowFactory.Create())
            {
                try
                {
                    if (ModelState.IsValid)
                    {
                        // Deletes every saved row of this enrollment whose group belongs to the
                        // posted period, so the save replaces the period's schedule instead of
                        // adding to it. ToList runs the query first so removing rows does not
                        // disturb the enumeration.
                        foreach (var grupo in (repository.GetAll("Grupo.Periodo").Where(g => g.MatriculaId == matricula.MatriculaId && g.Grupo.Periodo.PeriodoId == matricula.PeriodoId)).ToList())
                            repository.Remove(grupo);

                        // The new rows come from the session, not from the posted form; an empty
                        // or missing session list leaves the period with no groups.
                        foreach (var grupo in HorariosId)
                        {
                            repository.Add(new GruposMatricula { GrupoId = grupo, MatriculaId = matricula.MatriculaId });
                        }
                        // Removals and additions are written in one save, so a failure leaves the
                        // stored schedule unchanged and lands in the catch below.
                        await uow.SaveAsync();
                        MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success, true);
                        return RedirectToAction("Index", new { periodoId = 1 });
                    }
                }
                catch (Exception ex)
                {
                    MostrarMensaje(ex);
                }
                // Reached when validation fails or saving throws; the form is shown again with the
                // posted values.
                return View(matricula);
            }
        }

        /// <summary>
        /// Selected group ids kept in session under "GruposId". When nothing is stored, the getter
        /// returns a fresh list that is not put in session, so changes to it persist only if the
        /// setter is called afterwards.
        /// </summary>
        public List<int> HorariosId
        {
            get
            {
                if (Session["GruposId"] == null)
                    return new List<int>();
                else
                    return Session["GruposId"] as List<int>;
            }
            set
            {
                Session["GruposId"] = value;
            }
        }

        /// <summary>
        /// Group view models kept in session under "HorariosList", parallel to HorariosId; the same
        /// rule applies that a fresh list is only stored through the setter.
        /// </summary>
        public List<GrupoViewModel> HorariosList
        {
            get
            {
                if (Session["HorariosList"] == null)
                    return new List<GrupoViewModel>();
                else
                    return Session["HorariosList"] as List<GrupoViewModel>;
            }
            set
            {
                Session["HorariosList"] = value;
            }
        }

        /// <summary>
        /// Called each time the user ticks or unticks a group. Both session lists are read, changed
        /// together and written back, so they stay in step.
        /// </summary>
        public JsonResult GetGrupoById(int grupoId, bool selected)
        {
            Grupo grupo = grupoRepository.GetByKey(grupoId);
            List<int> gruposId = HorariosId;
            List<GrupoViewModel> horariosList = HorariosList;
            if (selected)
            {
                // Nothing stops the same id being added twice; selecting group 7 twice stores [7,
                // 7], and the POST would then add two rows for it.
                gruposId.Add(grupoId);
                horariosList.Add(new GrupoViewModel { Grupo = grupo, Start = grupo.StartDate.AddHours(-5), End = grupo.EndDate.AddHours(-5) });
            }
            else
            {
                // List.Remove drops only the first matching id, so with [7, 7] one 7 remains after
                // an untick.
                gruposId.Remove(grupoId);
                GrupoViewModel horario = null;
                // The loop keeps the last view model whose group id matches; if none matches,
                // horario stays null and removing null leaves the list unchanged.
                foreach (var h in horariosList)
                {
                    if (h.Grupo.GrupoId == grupoId)
                        horario = h;
                }
                horariosList.Remove(horario);
            }
            HorariosId = gruposId;
            HorariosList = horariosList;

            // The reply text is the same whether a group was added or removed.
            return Json("Agregado", JsonRequestBehavior.AllowGet);
        }

        public virtual JsonResult ReadHorario([DataSourceRequest]DataSourceRequest request)
        {
            // Reads only the session list, so the grid shows the unsaved selection; the Kendo
            // request applies paging, sorting and filtering to it in memory.
            IQueryable<GrupoViewModel> horario = HorariosList.AsQueryable();
            DataSourceResult result = horario.ToDataSourceResult(request);
            return Json(result);
        }

        public ActionResult GetEstudiantes([DataSourceRequest]DataSourceRequest request, int periodoId)
        {
            Periodo periodo = periodoRepository.GetByKey(periodoId);
            // Ids of students enrolled in the period's program; kept as a query and used by
            // Contains in the next line to filter students, with their Persona loaded.
            var matriculas = matriculaRepository.GetAll().Where(m => m.ProgramaId == periodo.ProgramaId).Select(m => m.EstudianteId);
            var estudiantes = estudianteRepository.GetAll("Persona").Where(e => matriculas.Contains(e.EstudianteId));
            return estudiantes.ToContentResult(request);
        }

        // GET: GruposMatriculas/Details/5
        public async Task<ActionResult> Details(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            // FindAsync looks the row up by primary key.
            GruposMatricula gruposMatricula = await db.GruposMatriculas.FindAsync(id);
            if (gruposMatricula == null)
            {
                return HttpNotFound();
            }
            return View(gruposMatricula);
        }

        // GET: GruposMatriculas/Create
        public ActionResult Create()
        {
            // Groups are shown by their subject's name, so Materia is loaded with each group.
            ViewBag.GrupoId = new SelectList(db.Grupos.Include(p => p.Materia), "GrupoId", "Materia.Nombre");
            ViewBag.MatriculaId = new SelectList(db.Matriculas, "MatriculaId", "Estado");
            return View();
        }

        // POST: GruposMatriculas/Create
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Create([Bind(Include = "MateriasMatriculaId,MatriculaId,GrupoId")] GruposMatricula gruposMatricula)
        {
            // Bind limits model binding to the three listed properties.
            if (ModelState.IsValid)
            {
                db.GruposMatriculas.Add(gruposMatricula);
                await db.SaveChangesAsync();
                return RedirectToAction("Index");
            }

            // ViewBag does not survive the post, so the dropdowns are rebuilt before the form is
            // shown again; here groups are labelled by id, not by subject name.
            ViewBag.GrupoId = new SelectList(db.Grupos, "GrupoId", "GrupoId", gruposMatricula.GrupoId);
            ViewBag.MatriculaId = new SelectList(db.Matriculas, "MatriculaId", "Estado", gruposMatricula.MatriculaId);
            return View(gruposMatricula);
        }

        // GET: GruposMatriculas/Edit/5
        public async Task<ActionResult> Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            GruposMatricula gruposMatricula = await db.GruposMatriculas.FindAsync(id);
            if (gruposMatricula == null)
            {
                return HttpNotFound();
            }
            ViewBag.GrupoId = new SelectList(db.Grupos, "GrupoId", "GrupoId", gruposMatricula.GrupoId);
            ViewBag.MatriculaId = new SelectList(db.Matriculas, "MatriculaId", "Estado", gruposMatricula.MatriculaId);
            return View(gruposMatricula);
        }

        // POST: GruposMatriculas/Edit/5
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Edit([Bind(Include = "MateriasMatriculaId,MatriculaId,GrupoId")] GruposMatricula gruposMatricula)
        {
            if (ModelState.IsValid)
            {
                // The posted entity is not loaded first; marking it Modified attaches it and makes
                // the save issue an update for the row with its key.
                db.Entry(gruposMatricula).State = EntityState.Modified;
                await db.SaveChangesAsync();
                return RedirectToAction("Index");
            }
            ViewBag.GrupoId = new SelectList(db.Grupos, "GrupoId", "GrupoId", gruposMatricula.GrupoId);
            ViewBag.MatriculaId = new SelectList(db.Matriculas, "MatriculaId", "Estado", gruposMatricula.MatriculaId);
            return View(gruposMatricula);
        }

        // GET: GruposMatriculas/Delete/5
        public async Task<ActionResult> Delete(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            GruposMatricula gruposMatricula = await db.GruposMatriculas.FindAsync(id);
            if (gruposMatricula == null)
            {
                return HttpNotFound();
            }
            return View(gruposMatricula);
        }

        // POST: GruposMatriculas/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteConfirmed(int id)
        {
            GruposMatricula gruposMatricula = await db.GruposMatriculas.FindAsync(id);
            if (gruposMatricula == null)
            {
                return HttpNotFound();
            }
            db.GruposMatriculas.Remove(gruposMatricula);
            await db.SaveChangesAsync();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the shared context also ends the use of every repository and the
                // factory built over it.
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
