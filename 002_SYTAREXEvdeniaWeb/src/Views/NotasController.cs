/*
 * Serves grade-related pages. It feeds a Kendo grid with the groups available for grading and a
 * second grid with the students enrolled in a chosen group, and offers create, detail, edit and
 * delete actions. The detail, create and delete actions work on Nota records directly through the
 * context, while the edit page loads a Grupo through its repository. A group's students are found
 * through GruposMatricula link rows: group, then enrollment, then student id. Every repository
 * shares the one context created as a field, and writes call SaveChangesAsync on it directly.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.DAL.IBPS;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Net;

namespace SYTAREX.Evdenia.Web.Views
{


    public class NotasController : EvdeniaController
    {
        private IGrupoRepository gruposRepository;
        private IEstudiantesRepository estudianteRepository;
        private IMatriculaRepository matriculaRepository;
        private IGruposMatriculaRepository gruposMatriculasRepository;

        /// <summary>
        /// Field initializers run before the constructor body, so the context already exists when
        /// the repositories are built over it.
        /// </summary>
        private EvdeNiaDlloEntities db = new EvdeNiaDlloEntities();

        public NotasController()
        {
            gruposRepository = new GrupoRepository(db);
            estudianteRepository = new EstudiantesRepository(db);
            matriculaRepository = new MatriculaRepository(db);
            gruposMatriculasRepository = new GruposMatriculaRepository(db);
        }

        public async Task<ActionResult> Index()
        {
            return View();
        }

        public ActionResult GetGruposCalificables([DataSourceRequest]DataSourceRequest request)
        {
            // Returns all groups with no filter, eagerly loading each group's period and program,
            // its subject, and its tutor's person for the grid.
            var grupos = gruposRepository
                .GetAll("Periodo.Programa")
                .Include("Materia")
                .Include("Tutor.Persona")
                .ToContentResult(request);
            return grupos;
        }

        public ActionResult GetEstudiantesByGrupo([DataSourceRequest]DataSourceRequest request, int grupoId)
        {
            // Only builds a query of student ids for link rows whose GrupoId matches; nothing runs
            // until the student query below is evaluated.
            var EstudianteIds = gruposMatriculasRepository.GetAll("Matricula.Estudiante.Persona")
                .Where(g => g.GrupoId == grupoId)
                .Select(g=>g.Matricula.EstudianteId);

            // Filtering by membership means a student linked to the group several times appears
            // once: if group 3 has link rows for students 7, 7 and 9, the result holds students 7
            // and 9.
            var estudiantes = estudianteRepository.GetAll("Persona")
                .Where(e => EstudianteIds.Contains(e.EstudianteId))
                .ToContentResult(request);
            return estudiantes;
        }

        // GET: /Nota/Details/5
        public async Task<ActionResult> Details(int? id)
        {
            // A missing id gives 400; an unknown id gives a plain 404, not the InicioOnNotFound
            // redirect used by the group actions.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Nota nota = await db.Notas.FindAsync(id);
            if (nota == null)
            {
                return HttpNotFound();
            }
            return View(nota);
        }

        // GET: /Nota/Create
        public ActionResult Create()
        {
            // The dropdown uses MateriasMatriculaId as both the value and the shown text.
            ViewBag.GruposMatriculaId = new SelectList(db.GruposMatriculas, "MateriasMatriculaId", "MateriasMatriculaId");
            return View();
        }

        // POST: /Nota/Create
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para 
        // obtener más información, vea http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Create([Bind(Include = "NotaId,GruposMatriculaId,Valor,Porcetaje")] Nota nota)
        {
            // On success it saves and goes to Index; otherwise it rebuilds the dropdown with the
            // posted choice selected and redisplays the form with the entered values.
            if (ModelState.IsValid)
            {
                db.Notas.Add(nota);
                await db.SaveChangesAsync();
                return RedirectToAction("Index");
            }

            ViewBag.GruposMatriculaId = new SelectList(db.GruposMatriculas, "MateriasMatriculaId", "MateriasMatriculaId", nota.GruposMatriculaId);
            return View(nota);
        }

        // GET: /Nota/Edit/5
        public async Task<ActionResult> Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            // After the null check, id??0 only unwraps the value; the page loads the Grupo with
            // that key, and an unknown one goes to InicioOnNotFound.
            Grupo Grupo = await gruposRepository.GetByKeyAsync(id??0);
            if (Grupo == null)
            {
                return InicioOnNotFound();
            }
            return View(Grupo);
        }

        // POST: /Nota/Edit/5
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para 
        // obtener más información, vea http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Edit([Bind(Include = "NotaId,GruposMatriculaId,Valor,Porcetaje")] Nota nota)
        {
            if (ModelState.IsValid)
            {
                // Attaching the bound Nota as Modified updates its row by NotaId with every mapped
                // property, so columns absent from the Bind list are written with their default
                // values.
                db.Entry(nota).State = EntityState.Modified;
                await db.SaveChangesAsync();
                return RedirectToAction("Index");
            }
            ViewBag.GruposMatriculaId = new SelectList(db.GruposMatriculas, "MateriasMatriculaId", "MateriasMatriculaId", nota.GruposMatriculaId);
            // Invalid input is redisplayed with the Create view, not a separate edit view.
            return View("Create", nota);
        }

        // GET: /Nota/Delete/5
        public async Task<ActionResult> Delete(int? id)
        {
            // Confirmation page; same 400 and 404 rules as Details.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Nota nota = await db.Notas.FindAsync(id);
            if (nota == null)
            {
                return HttpNotFound();
            }
            return View(nota);
        }

        // POST: /Nota/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteConfirmed(int id)
        {
            // If the grade was already removed, 404 is returned instead of failing on Remove.
            Nota nota = await db.Notas.FindAsync(id);
            if (nota == null)
            {
                return HttpNotFound();
            }
            db.Notas.Remove(nota);
            await db.SaveChangesAsync();
            return RedirectToAction("Index");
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
