/*
 * Serves list, detail, create, edit and delete pages for attendance detail records, each linking a
 * person to a cell attendance with a first-time flag. The parameterless constructor builds a
 * single context shared by the unit-of-work factory and all three repositories, so entities
 * changed through a repository are written when a unit of work calls Save. Index filters by
 * attendance and person, sorts, pages and builds pagination links through ViewBag. The write
 * actions save, queue a success message and redirect back to Index.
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
    public class DetallesAsistenciasCelulasController : Util.EvdeniaController
    {
        private IUnitOfWorkFactory uowFactory;
        private IRepository<DetallesAsistenciasCelula> repository;
        private IRepository<AsistenciasCelula> AsistenciasCelulaRepository;
        private IRepository<Persona> PersonaRepository;
        /// <summary>
        /// Set only by the parameterless constructor; stays null when the test constructor is used,
        /// which is why Dispose checks it.
        /// </summary>
        private EvdeNiaDlloEntities ctx;
        public DetallesAsistenciasCelulasController()
        {
            // This one context is passed to the factory and every repository below, so they all
            // track the same entities.
            ctx = new EvdeNiaDlloEntities();
            uowFactory = new EntityFrameworkUnitOfWorkFactory(ctx);
            repository = new EntityFrameworkRepository<DetallesAsistenciasCelula>(ctx);
            AsistenciasCelulaRepository = new EntityFrameworkRepository<AsistenciasCelula>(ctx);
            PersonaRepository = new EntityFrameworkRepository<Persona>(ctx);
        }

        // constructor for IoC in Unit Test
        public DetallesAsistenciasCelulasController(IUnitOfWorkFactory uowFactory,
                                IRepository<DetallesAsistenciasCelula> repository, IRepository<AsistenciasCelula> AsistenciasCelulaRepository, IRepository<Persona> PersonaRepository)
        {
            this.uowFactory = uowFactory;
            this.repository = repository;
            this.AsistenciasCelulaRepository = AsistenciasCelulaRepository;
            this.PersonaRepository = PersonaRepository;
        }

        /// <summary>
        /// Builds the filtered, sorted, paged list and the drop-down and pagination data the view
        /// reads from ViewBag; every parameter may be absent.
        /// </summary>
        public ViewResult Index(int? page, int? pageSize, string sortBy, bool? sortDesc, int? AsistenciasCelulaAsistenciasCelulaId, int? PersonaPersonaId)
        {
            if (!page.HasValue)
                page = 1;
            // A missing, zero or negative page size falls back to 10.
            if (!pageSize.HasValue || pageSize < 1)
                pageSize = 10;
            var query = repository.GetAll();
            // A default order by key gives Skip and Take a stable sequence; a later sort through
            // the helper makes its own key the primary order.
            query = query.OrderBy(x => x.DetallesAsistenciasCelulaId);
            if (AsistenciasCelulaAsistenciasCelulaId.HasValue)
            {
                query = query.Where(x => x.AsistenciasCelulaId == AsistenciasCelulaAsistenciasCelulaId);
                ViewBag.AsistenciasCelulaAsistenciasCelulaId = AsistenciasCelulaAsistenciasCelulaId;
            }

            var queryAsistenciasCelula = new List<SelectListItem>();
            // A blank first entry stands for "no filter" and is selected only when no attendance
            // id was given, so SelectedAsistenciasCelula is then null.
            queryAsistenciasCelula.Add(new SelectListItem
            {
                Text = null,
                Value = null,
                Selected = !AsistenciasCelulaAsistenciasCelulaId.HasValue
            });
            // ToList loads every attendance row first, so the ToString projection runs in memory
            // rather than in the store query.
            queryAsistenciasCelula.AddRange(AsistenciasCelulaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.AsistenciasCelulaId.ToString(),
                Value = x.AsistenciasCelulaId.ToString(),
                Selected = AsistenciasCelulaAsistenciasCelulaId.HasValue && AsistenciasCelulaAsistenciasCelulaId == x.AsistenciasCelulaId
            }));
            ViewBag.AsistenciasCelulas = queryAsistenciasCelula;
            // Text of the selected entry, or null when the blank entry is the selected one.
            ViewBag.SelectedAsistenciasCelula = queryAsistenciasCelula.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();

            if (PersonaPersonaId.HasValue)
            {
                query = query.Where(x => x.PersonaId == PersonaPersonaId);
                ViewBag.PersonaPersonaId = PersonaPersonaId;
            }

            var queryPersona = new List<SelectListItem>();
            // Same blank "no filter" entry as for attendances, selected when no person id was
            // given.
            queryPersona.Add(new SelectListItem
            {
                Text = null,
                Value = null,
                Selected = !PersonaPersonaId.HasValue
            });
            queryPersona.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.PersonaId.ToString(),
                Value = x.PersonaId.ToString(),
                Selected = PersonaPersonaId.HasValue && PersonaPersonaId == x.PersonaId
            }));
            ViewBag.Personas = queryPersona;
            ViewBag.SelectedPersona = queryPersona.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();

            // A sortBy that matches none of the four column names keeps the default key order, but
            // it is still echoed to the view.
            if (!String.IsNullOrEmpty(sortBy))
            {
                // Ascending unless sortDesc is explicitly true.
                bool asc = !sortDesc.HasValue || !sortDesc.Value;
                if (sortBy == "DetallesAsistenciasCelulaId")
                    query = OrderBy(query, x => x.DetallesAsistenciasCelulaId, asc);
                if (sortBy == "PersonaId")
                    query = OrderBy(query, x => x.PersonaId, asc);
                if (sortBy == "PrimeraVez")
                    query = OrderBy(query, x => x.PrimeraVez, asc);
                if (sortBy == "AsistenciasCelulaId")
                    query = OrderBy(query, x => x.AsistenciasCelulaId, asc);
                ViewBag.SortBy = sortBy; // to know it is sorted
                if (sortDesc.HasValue && sortDesc.Value)
                    ViewBag.SortDesc = sortDesc.Value; // to know the order
            }

            // Ceiling division: 23 rows at 10 per page gives (23 + 9) / 10 = 3 pages; Value
            // unwraps the nullable result of the int? arithmetic.
            int count = query.Count(), 
                totalPages = ((count + pageSize - 1) / pageSize).Value;

            // Page 3 with size 10 skips 20 rows; page 1 or lower skips nothing.
            if (page > 1)
                query = query.Skip((page.Value - 1) * pageSize.Value);
            query = query.Take(pageSize.Value);

            // send page data to the view
            if (page > 1)
                ViewBag.Page = page.Value;
            // Page and page size are sent only when they differ from the defaults 1 and 10.
            if (pageSize != 10) // default page size
                ViewBag.PageSize = pageSize.Value;
            // Each tuple is (label, enabled, target page); links are built only when there is more
            // than one page.
            if (totalPages > 1)
            {
                int currPage = page.Value;
                var pagination =
                    new List<Tuple<string, bool, int>>();

                // Prev is disabled on page 1 and otherwise points one page back.
                pagination.Add(new Tuple<string, bool, int>("Prev",
                                        currPage > 1, currPage - 1));

                // Up to 10 pages are all listed.
                if (totalPages <= 10)
                {
                    for (int i = 1; i <= totalPages; i++)
                        pagination.Add(new Tuple<string, bool, int>(
                                                i.ToString(), true, i));
                }
                else if (currPage < 5)
                {
                    for (int i = 1; i <= 5; i++)
                        pagination.Add(new Tuple<string, bool, int>(
                                            i.ToString(), true, i));

                    // Ellipsis entries are disabled and carry -1 as their page.
                    pagination.Add(new Tuple<string, bool, int>("...", false, -1));

                    pagination.Add(new Tuple<string, bool, int>(
                                    totalPages.ToString(), true, totalPages));
                }
                else if (currPage > totalPages - 4)
                {
                    pagination.Add(new Tuple<string, bool, int>("1", true, 1));

                    pagination.Add(new Tuple<string, bool, int>("...", false, -1));

                    for (int i = totalPages - 4; i <= totalPages; i++)
                        pagination.Add(new Tuple<string, bool, int>(
                                                i.ToString(), true, i));
                }
                else
                {
                    pagination.Add(new Tuple<string, bool, int>("1", true, 1));

                    pagination.Add(new Tuple<string, bool, int>("...", false, -1));

                    for (int i = currPage - 2; i <= currPage + 2; i++)
                        pagination.Add(new Tuple<string, bool, int>(
                                                i.ToString(), true, i));

                    pagination.Add(new Tuple<string, bool, int>("...", false, -1));

                    pagination.Add(new Tuple<string, bool, int>(
                                    totalPages.ToString(), true, totalPages));
                }

                // Next is disabled on the last page.
                pagination.Add(new Tuple<string, bool, int>("Next",
                                        currPage < totalPages, currPage + 1));

                ViewBag.PaginationData = pagination;
            }

            // The query runs here, after filters, sort, Skip and Take are all applied.
            ViewBag.Entities = query.ToList();

            return View();
        }

        /// <summary>
        /// Lists have no blank entry and nothing preselected; ViewBag keys here are singular,
        /// unlike the plural ones Index uses.
        /// </summary>
        public ActionResult Create()
        {
            var queryAsistenciasCelula = new List<SelectListItem>();
            queryAsistenciasCelula.AddRange(AsistenciasCelulaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.AsistenciasCelulaId.ToString(),
                Value = x.AsistenciasCelulaId.ToString(),
                Selected = false
            }));
            ViewBag.AsistenciasCelula = queryAsistenciasCelula;
            var queryPersona = new List<SelectListItem>();
            queryPersona.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text = x.PersonaId.ToString(),
                Value = x.PersonaId.ToString(),
                Selected = false
            }));
            ViewBag.Persona = queryPersona;
            return View();
        }

        [HttpPost]
        public ActionResult Create(DetallesAsistenciasCelula entity)
        {
            // When the posted model fails validation, Create() rebuilds the drop-down lists and
            // returns the form view; ModelState still holds the errors.
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    // Add only tracks the entity; nothing is written until Save.
                    repository.Add(entity);
                    uow.Save();
                    // Queues the success message before the redirect.
                    MostrarMensaje("Registro guardado satisfactoriamente.", Evdenia.Web.Util.TipoMensaje.Success, true);
                   return RedirectToAction("Index");
                }
            }
            else return Create();
        }

        public ViewResult Details(int DetallesAsistenciasCelulaId)
        {
            // Single throws when no record, or more than one, has this id.
            return View(repository.GetAll().Single(x => x.DetallesAsistenciasCelulaId == DetallesAsistenciasCelulaId));
        }

        public ActionResult Edit(int DetallesAsistenciasCelulaId)
        {
            // The loaded entity's foreign keys decide which list entries are preselected.
            var entity = repository.GetAll().Single(x => x.DetallesAsistenciasCelulaId == DetallesAsistenciasCelulaId);
            var queryAsistenciasCelula = new List<SelectListItem>();
            queryAsistenciasCelula.AddRange(AsistenciasCelulaRepository.GetAll().ToList().Select(x => new SelectListItem
                {
                    Text = x.AsistenciasCelulaId.ToString(),
                    Value = x.AsistenciasCelulaId.ToString(),
                    Selected = entity.AsistenciasCelulaId == x.AsistenciasCelulaId
                }));
            ViewBag.AsistenciasCelula = queryAsistenciasCelula;
            var queryPersona = new List<SelectListItem>();
            queryPersona.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
                {
                    Text = x.PersonaId.ToString(),
                    Value = x.PersonaId.ToString(),
                    Selected = entity.PersonaId == x.PersonaId
                }));
            ViewBag.Persona = queryPersona;
            return View(entity);
        }

        [HttpPost]
        public ActionResult Edit(DetallesAsistenciasCelula entity)
        {
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    // Reloads the stored entity and copies the posted values onto it, so Save
                    // writes through the context that is tracking it.
                    var entityToEdit = repository.GetAll().Single(x => x.DetallesAsistenciasCelulaId == entity.DetallesAsistenciasCelulaId);
                    // Assigns the same id used to find the record, so the key stays unchanged.
                    entityToEdit.DetallesAsistenciasCelulaId = entity.DetallesAsistenciasCelulaId;
                    entityToEdit.PersonaId = entity.PersonaId;
                    entityToEdit.PrimeraVez = entity.PrimeraVez;
                    entityToEdit.AsistenciasCelulaId = entity.AsistenciasCelulaId;
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", Evdenia.Web.Util.TipoMensaje.Success, true);
                   return RedirectToAction("Index");
                }
            }
            else return Edit(entity.DetallesAsistenciasCelulaId);
        }

        /// <summary>
        /// Shows the record for confirmation; nothing is removed by this GET.
        /// </summary>
        public ActionResult Delete(int DetallesAsistenciasCelulaId)
        {
            return View(repository.GetAll().Single(x => x.DetallesAsistenciasCelulaId == DetallesAsistenciasCelulaId));
        }

        /// <summary>
        /// ActionName lets this POST share the Delete route, while the different method name avoids
        /// clashing with the GET overload that has the same parameters.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int DetallesAsistenciasCelulaId)
        {
            using (var uow = uowFactory.Create())
            {
                // Single throws if the record no longer exists, so Remove and Save are not
                // reached.
                repository.Remove(repository.GetAll().Single(x => x.DetallesAsistenciasCelulaId == DetallesAsistenciasCelulaId));
                uow.Save();
                // The same "saved" message text is shown after a delete.
                MostrarMensaje("Registro guardado satisfactoriamente.", Evdenia.Web.Util.TipoMensaje.Success, true);
                return RedirectToAction("Index");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The context exists only when the parameterless constructor ran; injected
            // dependencies are not disposed here.
            if (disposing && ctx != null)
            {
                ctx.Dispose();
            }
            base.Dispose(disposing);
        }

         /// <summary>
         /// Chooses OrderBy or OrderByDescending from the flag, so each sort column in Index needs
         /// just one call.
         /// </summary>
         static IOrderedQueryable<TSource> OrderBy<TSource, TKey>
            (IQueryable<TSource> source, Expression<Func<TSource, TKey>> keySelector, bool ascending)
        {
            return ascending ? source.OrderBy(keySelector) 
                            : source.OrderByDescending(keySelector);
        }
    }
}
