/*
 * Manages enrollment records that belong to a program. It shows a program's enrollment page, feeds
 * that program's enrollments to a Kendo grid, and creates and deletes enrollments. All
 * repositories and the unit-of-work factory are built over one EvdeNiaDlloEntities context created
 * per controller instance, so a repository Add or Remove is persisted by the unit of work's save
 * on that same context. A missing program or record leads to InicioOnNotFound. Write outcomes are
 * reported through MostrarMensaje before redirecting.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Views
{
    using SYTAREX.Evdenia.Modelo.DAL;
    using SYTAREX.Evdenia.Modelo.DAL.Contracts;
    using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
    using SYTAREX.Evdenia.Modelo.DAL.IBPS;
    using SYTAREX.Evdenia.Web.Util;
    using Kendo.Mvc.UI;
    using System.Threading.Tasks;
    public class MatriculasController : EvdeniaController
    {
        /// <summary>
        /// Single context shared by every repository and the unit-of-work factory below; released
        /// in Dispose.
        /// </summary>
        private EvdeNiaDlloEntities db;
        private IProgramaRepository programaRepository;
        private IMatriculaRepository repository;
        private IUnitOfWorkFactory uowFactory;
        private IPeriodoRepository periodoRepository;

        public MatriculasController()
        {
            db = new EvdeNiaDlloEntities();
            programaRepository = new ProgramaRepository(db);
            repository = new MatriculaRepository(db);
            periodoRepository = new PeriodoRepository(db);
            uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
        }

        /// <summary>
        /// Loads the program by key; an unknown id goes to InicioOnNotFound, otherwise the program
        /// itself is the view model.
        /// </summary>
        public async Task<ActionResult> Matricular(int ProgramaId)
        {
            Programa Programa = await programaRepository.GetByKeyAsync(ProgramaId);
            if (Programa == null)
            {
                return InicioOnNotFound();
            }
            return View(Programa);
        }

        public ActionResult GetMatriculas([DataSourceRequest]DataSourceRequest request, int programaId)
        {
            // Filters enrollments to the given program and hands that query, with the grid's
            // DataSourceRequest, to ToContentResult.
            return repository.GetByProgramaId(programaId).ToContentResult(request);
        }

        public async Task<ActionResult> Index()
        {
            // Enrollments have no standalone listing; this action redirects to the program index.
            return RedirectToAction("Index", "Programas");
        }

        public async Task<ActionResult> Create(int programaId)
        {
            // The program must exist before a form is offered for it.
            Programa Programa = await programaRepository.GetByKeyAsync(programaId);
            if (Programa == null)
            {
                return InicioOnNotFound();
            }
            // Prefills the new enrollment with the program id and the current local time as its
            // start date.
            Matricula matricula = new Matricula()
            {
                ProgramaId = programaId,
                FechaInicio = DateTime.Now
            };
            //Nombre completo del estudiante
            ViewBag.EstudianteId = new SelectList(db.Estudiantes.Include(p => p.Persona),
                "EstudianteId", "Persona.NombreCompleto");

            // ToList runs the period query here, so the dropdown holds every period, valued by
            // PeriodoId and labelled by Nombre.
            ViewBag.PeriodoId = new SelectList(periodoRepository.GetAll().ToList(),
                "PeriodoId", "Nombre");
            return View(matricula);
        }

        // POST: Matriculas/Create
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Create([Bind(Include = "MatriculaId,EstudianteId,PeriodoId,ProgramaId,FechaInicio,Estado")] Matricula matricula)
        {
            // The unit of work comes from the shared context, so it saves what the repository
            // added; it is disposed once the redirect result is built.
            using (IUnitOfWork uow = uowFactory.Create())
            {
                if (ModelState.IsValid)
                {
                    // Any save exception is caught and its message shown as an error, so the user
                    // is always sent back to the form rather than to an error page.
                    try
                    {
                        repository.Add(matricula);
                        await uow.SaveAsync();
                        MostrarMensaje("Matricula agregada satisfactoriamente", TipoMensaje.Success);
                    }
                    catch (Exception ex)
                    {
                        MostrarMensaje(ex.Message, TipoMensaje.Error);
                    }
                }
                else
                {
                    // Joins every model-state error message with single spaces into one error
                    // notice.
                    MostrarMensaje(string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), TipoMensaje.Error);
                }
                ViewBag.PeriodoId = new SelectList(periodoRepository.GetAll().ToList(), "PeriodoId", "Nombre", matricula.PeriodoId);
                ViewBag.EstudianteId = new SelectList(db.Estudiantes, "EstudianteId", "EstudianteId", matricula.EstudianteId);
                // Valid or not, the result redirects to the GET Create for the same program, which
                // rebuilds the form from scratch.
                return RedirectToAction("Create", new { programaId = matricula.ProgramaId });
            }
        }


        // GET: Matriculas/Delete/5
        public async Task<ActionResult> Delete(int id)
        {
            // Shows the confirmation page for an existing enrollment; unknown ids go to
            // InicioOnNotFound.
            Matricula Matricula = await repository.GetByKeyAsync(id);
            if (Matricula == null)
            {
                return InicioOnNotFound();
            }
            return View(Matricula);
        }

        // POST: Matriculas/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteConfirmed(int id)
        {
            using (IUnitOfWork uow = uowFactory.Create())
            {
                // Re-fetches inside the unit of work because a record deleted since the
                // confirmation page must not be removed twice.
                Matricula Matricula = await repository.GetByKeyAsync(id);
                if (Matricula == null)
                {
                    return InicioOnNotFound();
                }
                repository.Remove(Matricula);
                uow.Save();
                MostrarMensaje("Registro eliminado satisfactoriamente.", TipoMensaje.Success);
                // ProgramaId is read from the removed entity still held in memory, returning the
                // user to that program's enrollment page.
                return RedirectToAction("Matricular", new { programaId = Matricula.ProgramaId });
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The context is released only on managed disposal.
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
