/*
 * MVC controller that lists, shows, creates, edits and deletes Nivel records, and returns a
 * program's Niveles as JSON. Index filters by program, sorts, pages, and builds the pager data for
 * the view. The GET form actions fill a Programa dropdown through ViewBag. Each POST action opens
 * a unit of work, changes data through the repository, calls uow.Save(), queues a success message
 * with MostrarMensaje and redirects to Index.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class NivelesController : Util.EvdeniaController
    {

        IUnitOfWorkFactory uowFactory;
        IRepository<Nivel> repository;
        IRepository<Programa> ProgramaRepository;


        /// <summary>
        /// Creates a single EvdeNiaDlloEntities context and passes that same instance to the
        /// unit-of-work factory and both repositories, so they all work against one context.
        /// </summary>
        public NivelesController()
        {

            EvdeNiaDlloEntities dbContext = new EvdeNiaDlloEntities();
            uowFactory = new EntityFrameworkUnitOfWorkFactory(dbContext);
            repository = new EntityFrameworkRepository<Nivel>(dbContext);
            ProgramaRepository = new EntityFrameworkRepository<Programa>(dbContext);

        }

        /// <summary>
        /// Uses the given collaborators as they are. The POST actions expect the factory's unit of
        /// work to save what the repository changed.
        /// </summary>
        public NivelesController(IUnitOfWorkFactory uowFactory, IRepository<Nivel> repository, IRepository<Programa> ProgramaRepository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
            this.ProgramaRepository = ProgramaRepository;
        }

        /// <summary>
        /// Returns every Nivel whose ProgramaId matches. AllowGet is needed because MVC otherwise
        /// refuses to send JSON in answer to a GET.
        /// </summary>
        public ActionResult GetNivelesByPrograma(int ProgramaId)
        {
            return Json(repository.GetAll().Where(n => n.ProgramaId == ProgramaId), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Every argument is optional. page defaults to 1, and pageSize defaults to 10 when missing
        /// or below 1.
        /// </summary>
        public ViewResult Index(int? page, int? pageSize, string sortBy, bool? sortDesc, int? ProgramaProgramaId)
        {
            if (!page.HasValue)
            { page = 1; }
            if (!pageSize.HasValue || pageSize < 1)
            { pageSize = 10; }

            var result = repository.GetAll();
            // Gives the query a default order by NivelId, because LINQ to Entities needs an
            // ordered query before the later Skip can run.
            result = result.OrderBy(x => x.NivelId);
            if (ProgramaProgramaId.HasValue)
            {
                result = result.Where(x => x.ProgramaId == ProgramaProgramaId);
                ViewBag.ProgramaProgramaId = ProgramaProgramaId;
            }

            var Programas = new List<SelectListItem>();
            // A blank first option stands for "no filter" and is selected only when no
            // ProgramaProgramaId was given.
            Programas.Add(new SelectListItem { Text = null, Value = null, Selected = !ProgramaProgramaId.HasValue });
            Programas.AddRange(ProgramaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.ProgramaId.ToString(),
                Value = x.ProgramaId.ToString(),
                Selected = (ProgramaProgramaId.HasValue && ProgramaProgramaId.Value == x.ProgramaId ? true : false)
            }));

            ViewBag.Programas = Programas;

            // Text of the selected option. It is null when the blank option is the one selected.
            ViewBag.SelectedPrograma = Programas.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();




            if (!string.IsNullOrEmpty(sortBy))
            {
                // Sorting is ascending unless sortDesc is explicitly true. An unknown sortBy
                // leaves the default NivelId order in place.
                var sortAsc = !(sortDesc.HasValue && sortDesc.Value);
                if (sortBy == "NivelId")
                {
                    // OrderBy replaces the earlier ordering rather than adding to it, so only the
                    // chosen key decides the order.
                    result = OrderBy(result, x => x.NivelId, sortAsc);
                }

                if (sortBy == "Nombre")
                {
                    result = OrderBy(result, x => x.Nombre, sortAsc);
                }

                if (sortBy == "ProgramaId")
                {
                    result = OrderBy(result, x => x.ProgramaId, sortAsc);
                }


                ViewBag.SortBy = sortBy;
                // SortDesc goes into ViewBag only when sorting descending, so the view sees it
                // missing for ascending sorts.
                if (sortDesc.HasValue && sortDesc.Value)
                {
                    ViewBag.SortDesc = sortDesc.Value;
                }
            }

            // Counts after filtering but before paging, so the total covers every matching row.
            int count = result.Count();
            // Ceiling division. For example, a count of 23 with pageSize 10 gives (23+9)/10 = 3
            // pages, and a count of 0 gives 0 pages.
            var totalPages = ((count + pageSize - 1) / pageSize).Value;

            int skip = 0;
            if (page > 1)
            {
                skip = (page.Value - 1) * pageSize.Value;
                result = result.Skip(skip);
            }

            result = result.Take(pageSize.Value);
            // Page and PageSize go into ViewBag only when they differ from the defaults 1 and 10.
            if (page > 1)
            { ViewBag.Page = page.Value; }

            if (pageSize != 10)
            { ViewBag.PageSize = pageSize.Value; }


            // Pager entries are tuples of (label, enabled, target page), and ellipsis entries use
            // -1 as the target. No pager is built for a single page.
            if (totalPages > 1)
            {
                var current = page.Value;
                var pages = new List<Tuple<string, bool, int>>();
                pages.Add(new Tuple<string, bool, int>("Prev", current > 1 ? true : false, current - 1));

                // With 10 pages or fewer, every page number is listed.
                if (totalPages <= 10)
                {
                    for (int i = 1; i <= totalPages; i++)
                    {
                        pages.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                    }
                }
                else
                {
                    // Near the start: with 20 pages and current page 3, the entries are Prev, 1–5,
                    // ..., 20, Next.
                    if (current < 5)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            pages.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                        }
                        pages.Add(new Tuple<string, bool, int>("...", false, -1));
                        pages.Add(new Tuple<string, bool, int>(totalPages.ToString(), true, totalPages));
                    }
                    else if (current > totalPages - 4)
                    {
                        // Near the end: with 20 pages and current page 18, the entries are Prev,
                        // 1, ..., 16–20, Next.
                        pages.Add(new Tuple<string, bool, int>("1", true, 1));
                        pages.Add(new Tuple<string, bool, int>("...", false, -1));
                        for (int i = totalPages - 4; i <= totalPages; i++)
                        {
                            pages.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                        }
                    }
                    else
                    {
                        // In the middle: with 20 pages and current page 10, the entries are Prev,
                        // 1, ..., 8–12, ..., 20, Next.
                        pages.Add(new Tuple<string, bool, int>("1", true, 1));
                        pages.Add(new Tuple<string, bool, int>("...", false, -1));

                        for (int i = current - 2; i <= current + 2; i++)
                        {
                            pages.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                        }

                        pages.Add(new Tuple<string, bool, int>("...", false, -1));
                        pages.Add(new Tuple<string, bool, int>(totalPages.ToString(), true, totalPages));
                    }
                }


                // Next is disabled on the last page, but its target is still current + 1.
                pages.Add(new Tuple<string, bool, int>("Next", current < totalPages ? true : false, current + 1));
                ViewBag.PaginationData = pages;
            }

            // ToList runs the filtered, sorted and paged query here.
            ViewBag.Entities = result.ToList();
            return View();
        }

        /// <summary>
        /// Chooses OrderBy or OrderByDescending for one key expression, so the query can still be
        /// translated and run in the database.
        /// </summary>
        static IOrderedQueryable<TSource> OrderBy<TSource, TKey>(
        IQueryable<TSource> source,
        Expression<Func<TSource, TKey>> keySelector,
        bool ascending)
        {
            if (!ascending)
            { return source.OrderByDescending(keySelector); }

            return source.OrderBy(keySelector);
        }



        /// <summary>
        /// Lists every program, using ProgramaId as both text and value, with nothing preselected
        /// and no blank option.
        /// </summary>
        public ActionResult Create()
        {
            var Programa = new List<SelectListItem>();
            Programa.AddRange(ProgramaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.ProgramaId.ToString(),
                Value = x.ProgramaId.ToString(),
                Selected = false,
            }));

            ViewBag.Programa = Programa;



            return View();

        }

        [HttpPost]
        public ActionResult Create(Nivel entity)
        {

            // When validation fails, nothing is saved and the form is shown again.
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    repository.Add(entity);
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", Util.TipoMensaje.Success, true);
                    return RedirectToAction("Index");

                }


            }

            // Calls the GET action to rebuild the dropdown. The view is resolved from the route's
            // action name, so the Create view renders with the posted values still in ModelState.
            return Create();
        }

        public ViewResult Details(int NivelId)
        {

            // Single throws when no record, or more than one record, has this NivelId.
            var entity = repository.GetAll().Single(x => x.NivelId == NivelId);
            return View(entity);
        }

        public ActionResult Edit(int NivelId)
        {

            var entity = repository.GetAll().Single(x => x.NivelId == NivelId);

            var Programa = new List<SelectListItem>();
            Programa.AddRange(ProgramaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.ProgramaId.ToString(),
                Value = x.ProgramaId.ToString(),
                Selected = (entity.ProgramaId == x.ProgramaId)

            }));

            ViewBag.Programa = Programa;

            return View(entity);

        }

        [HttpPost]
        public ActionResult Edit(Nivel entity)
        {

            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {

                    // Loads the stored record and copies the posted fields onto it, so uow.Save()
                    // works on the loaded entity instead of attaching the posted one.
                    var local = repository.GetAll().Single(x => x.NivelId == entity.NivelId);

                    local.NivelId = entity.NivelId;
                    local.Nombre = entity.Nombre;
                    local.ProgramaId = entity.ProgramaId;
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", Util.TipoMensaje.Success, true);

                    return RedirectToAction("Index");

                }


            }

            // Re-runs the GET Edit action, which reloads the record and the dropdown. Form helpers
            // still prefer the posted values kept in ModelState.
            return Edit(entity.NivelId);
        }

        public ActionResult Delete(int NivelId)
        {


            return View(repository.GetAll().Single(x => x.NivelId == NivelId));

        }

        /// <summary>
        /// ActionName lets this POST handler answer to "Delete", since a GET method with the same
        /// signature already has the name Delete.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int NivelId)
        {
            using (var uow = uowFactory.Create())
            {
                // Looks the record up again by key before removing it, and Single throws if it is
                // gone.
                repository.Remove(repository.GetAll().Single(x => x.NivelId == NivelId));
                uow.Save();
                MostrarMensaje("Registro guardado satisfactoriamente.", Util.TipoMensaje.Success, true);
                return RedirectToAction("Index");

            }

        }

    }
}
