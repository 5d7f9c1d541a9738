/*
 * Serves the MVC pages and JSON endpoints for managing Programa records, each of which owns levels
 * (Nivel) that in turn own subjects (Materia). The parameterless constructor builds one
 * EvdeNiaDlloEntities context and hands it to the unit-of-work factory and every repository, so
 * actions change entities through the repositories and then commit them with a Save on a unit of
 * work from that factory. Create and Edit take the level and subject layout from the columns and
 * tasks that BoardRepository returns, mapping a column's Id and a task's Id to the Orden of the
 * level and subject. Index calls BoardRepository.ClearCoumns before showing the list.
 */
using System;

namespace SYTAREX.Evdenia.Web.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Data.Entity;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using SYTAREX.Evdenia.Web.Models;
    using SYTAREX.Evdenia.Web.Util;
    using SYTAREX.Evdenia.Modelo.Entities;
    using SYTAREX.Evdenia.Modelo.DAL;
    using SYTAREX.Evdenia.Modelo.DAL.Contracts;
    using SYTAREX.Evdenia.Modelo.DAL.IBPS;
    using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using KanbanBoardWithSignalRAngularJSSol.Models;
    using System.Threading.Tasks;

    public class ProgramasController : EvdeniaController
    {
        #region Fields

        private IUnitOfWorkFactory uowFactory;
        private IRepository<Programa> repository;
        private IRepository<Coordinador> _coordinadorRepository;
        private INiveleRepository nivelRepository;
        private IMateriaRepository materiaRepository;

        #endregion

        #region Constructors

        public ProgramasController()
        {
            var dbContext = new EvdeNiaDlloEntities();
            this.uowFactory = new EntityFrameworkUnitOfWorkFactory(dbContext);
            this.repository = new ProgramaRepository(dbContext);
            _coordinadorRepository = new EntityFrameworkRepository<Coordinador>(dbContext);
            nivelRepository = new NiveleRepository(dbContext);
            materiaRepository = new MateriaRepository(dbContext);
        }

        /// <summary>
        /// Sets only the factory and the program repository; the coordinator, level and subject
        /// repositories are assigned only by the parameterless constructor.
        /// </summary>
        public ProgramasController(IUnitOfWorkFactory uowFactory, IRepository<Programa> repository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
        }

        public ActionResult GetCoordinadores()
        {
            // Returns all coordinators as JSON, passing "Persona" to GetAll; AllowGet lets a plain
            // GET request receive the JSON, which MVC otherwise refuses.
            return Json(this._coordinadorRepository.GetAll("Persona"), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetProgramasJson()
        {
            return Json(repository.GetAll(), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetProgramas([DataSourceRequest] DataSourceRequest request)
        {
            IQueryable<Programa> models = this.repository.GetAll();
            // The query is passed unexecuted, together with the grid's DataSourceRequest, to
            // ToContentResult, which builds the response.
            return models.ToContentResult(request);
        }

        #endregion

        #region Actions

        public ViewResult Index()
        {
            BoardRepository.ClearCoumns();
            return View();
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(Programa entity)
        {
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    // Every board column becomes a new Nivel with one Materia per task; for
                    // example a column with Id 2 holding tasks with Ids 5 and 7 yields a level
                    // with Orden 2 and subjects with Orden 5 and 7. GetColumns is called with 0
                    // here, while Edit passes the program's ProgramaId.
                    var columns = ((new BoardRepository()).GetColumns(0)).Select(n => new Nivel
                    {
                        Materias = n.Tasks.Select(t => new Materia
                        {
                            Descripcion = t.Description,
                            Nombre = t.Name,
                            Orden = t.Id
                        }).ToList(),
                        Nombre = n.Name,
                        Orden = n.Id
                    });
                    // The Select is deferred, so ToList runs the mapping here; the levels travel
                    // on the program's Niveles collection into Add and the one Save.
                    entity.Niveles = columns.ToList();
                    repository.Add(entity);
                    uow.Save();
                    this.MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            else
            {
                return View();
            }
        }

        public ActionResult Details(int ProgramaId)
        {
            // A missing id goes to InicioOnNotFound, as in Edit.
            Programa programa = repository.GetAll().SingleOrDefault(x => x.ProgramaId == ProgramaId);
            if (programa == null)
            {
                return InicioOnNotFound();
            }
            return View(programa);
        }

        public async Task<ActionResult> Edit(int ProgramaId)
        {
            // Looks the program up by key asynchronously; an unknown id redirects through
            // InicioOnNotFound instead of rendering the form.
            Programa entity = await repository.GetByKeyAsync(ProgramaId);
            if (entity == null)
            {
                return InicioOnNotFound();
            }
            return View(entity);
        }

        [HttpPost]
        public async Task<ActionResult> Edit(Programa entity)
        {
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    // Columns are matched to stored levels by NivelId and tasks to stored subjects
                    // by MateriaId, where 0 marks an item that exists only on the board.
                    var columns = new BoardRepository().GetColumns(entity.ProgramaId);
                    foreach (var column in columns)
                    {
                        if (column.NivelId == 0)
                        {
                            // A new level is added with all its subjects at once and tied to the
                            // program by ProgramaId.
                            nivelRepository.Add(new Nivel
                            {
                                Nombre = column.Name,
                                Orden = column.Id,
                                ProgramaId = entity.ProgramaId,
                                Materias = column.Tasks.Select(t => new Materia
                                {
                                    Descripcion = t.Description,
                                    Nombre = t.Name,
                                    Orden = t.Id
                                }).ToList()
                            });
                        }
                        else
                        {
                            // The stored level is loaded by the column's NivelId, then renamed and
                            // given the column's Id as its Orden.
                            var nivel = nivelRepository.GetByKey(column.NivelId);
                            nivel.Nombre = column.Name;
                            nivel.Orden = column.Id;
                            foreach (var task in column.Tasks)
                            {
                                // A task with MateriaId 0 becomes a new subject under this level;
                                // a stored one is updated and its NivelId set to this column,
                                // which is how a subject dragged between columns changes level.
                                if (task.MateriaId == 0)
                                {
                                    materiaRepository.Add(new Materia
                                    {
                                        Nombre = task.Name,
                                        Descripcion = task.Description,
                                        NivelId = column.NivelId,
                                        Orden = task.Id
                                    });
                                }
                                else
                                {
                                    var materia = materiaRepository.GetByKey(task.MateriaId);
                                    materia.Nombre = task.Name;
                                    materia.Descripcion = task.Description;
                                    materia.Orden = task.Id;
                                    materia.NivelId = column.NivelId;
                                    materiaRepository.Update(materia);
                                }
                            }
                            nivelRepository.Update(nivel);
                        }
                    }


                    // Only stored levels take part in the removal pass, since new columns carry
                    // NivelId 0; the query is deferred and re-read from columns at each use.
                    var columnIds = columns.Where(c => c.NivelId > 0).Select(c => c.NivelId);
                    foreach (var oldNivel in nivelRepository.GetAll().Where(n => n.ProgramaId == entity.ProgramaId))
                    {
                        // Filtered again in memory: a stored subject moved to another level on the
                        // board already carries its new level, so it is not removed from the old one.
                        var materias = materiaRepository.GetAll().Where(n => n.NivelId == oldNivel.NivelId).ToList().Where(n => n.NivelId == oldNivel.NivelId).ToList();
                        // A stored level of this program that is absent from the board is removed
                        // together with the subjects still listed under it, subjects first.
                        if (!columnIds.Any(n => n == oldNivel.NivelId))
                        {
                            foreach (var materia in materias)
                            {
                                materiaRepository.Remove(materia);
                            }
                            nivelRepository.Remove(oldNivel);
                        }
                        else
                        {
                            // First always finds a match because this branch runs only when
                            // columnIds holds the level. Stored subjects whose MateriaId is not
                            // among that column's tasks are removed; e.g. stored subjects 10 and
                            // 11 under level 4, with column 4 holding task 10 and a new task (0),
                            // keep 10, remove 11 and add the new one.
                            var oldTasks = columns.First(n => n.NivelId == oldNivel.NivelId).Tasks.Where(m => m.MateriaId > 0).Select(m => m.MateriaId);
                            foreach (var materiaRemove in materias)
                            {
                                if (!oldTasks.Any(m => m == materiaRemove.MateriaId))
                                {
                                    materiaRepository.Remove(materiaRemove);
                                }
                            }
                        }
                    }

                    // All adds, updates and removals above are committed by the single SaveAsync,
                    // after the program's own fields are updated.
                    repository.Update(entity);
                    await uow.SaveAsync();
                    this.MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            else
            {
                // The posted values are shown again with their validation errors.
                return View(entity);
            }
        }

        public ActionResult Delete(int ProgramaId)
        {
            // Same lookup as Details; the confirmation view is shown only for an existing program.
            Programa programa = repository.GetAll().SingleOrDefault(x => x.ProgramaId == ProgramaId);
            if (programa == null)
            {
                return InicioOnNotFound();
            }
            return View(programa);
        }

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int ProgramaId)
        {
            using (var uow = uowFactory.Create())
            {
                // Single throws if no program has this id, unlike the GET action, which redirects
                // through InicioOnNotFound.
                repository.Remove(repository.GetAll().Single(x => x.ProgramaId == ProgramaId));
                uow.Save();
                MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// Chooses OrderBy or OrderByDescending from the flag and returns IOrderedQueryable so a
        /// caller can chain ThenBy.
        /// </summary>
        private static IOrderedQueryable<TSource> OrderBy<TSource, TKey>(IQueryable<TSource> source, Expression<Func<TSource, TKey>> keySelector, bool ascending)
        {
            if (!ascending)
            {
                return source.OrderByDescending(keySelector);
            }
            else
            {
                return source.OrderBy(keySelector);
            }
        }

        #endregion
    }
}
