/*
 * MVC controller for listing, viewing, creating, editing and deleting AsistenciasCelula records,
 * which can be filtered by Celula and by expositor (a Persona). Index builds one query from the
 * filter, sort and page arguments and hands the rows, dropdown lists and pagination entries to the
 * view through ViewBag. Each POST action opens a unit of work, changes data through the
 * repository, calls Save, queues a success message with MostrarMensaje and redirects to Index.
 * When the model state is invalid, the GET form action is called again so that its dropdown lists
 * are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
namespace SYTAREX.Evdenia.Web.Controllers
{
	public class AsistenciasCelulasController : EvdeniaController
	{
		private IUnitOfWorkFactory uowFactory;
		private IRepository<AsistenciasCelula> repository;
		private IRepository<Celula> CelulaRepository;
		private IRepository<Persona> PersonaRepository;
		
		public AsistenciasCelulasController()
		{
			// One context instance is passed to the unit-of-work factory and to all three
			// repositories, so they all work against the same context.
			var context = new EvdeNiaDlloEntities();
			uowFactory = new EntityFrameworkUnitOfWorkFactory(context);
			repository = new EntityFrameworkRepository<AsistenciasCelula>(context);
			CelulaRepository = new EntityFrameworkRepository<Celula>(context);
			PersonaRepository = new EntityFrameworkRepository<Persona>(context);
		}
		
		/// <summary>
		/// Takes the factory and repositories from the caller instead of building them.
		/// </summary>
		public AsistenciasCelulasController(
			IUnitOfWorkFactory uowFactory, IRepository<AsistenciasCelula> repository, 
			IRepository<Celula> CelulaRepository, IRepository<Persona> PersonaRepository)
		{
			this.uowFactory = uowFactory;
			this.repository = repository;
			this.CelulaRepository = CelulaRepository;
			this.PersonaRepository = PersonaRepository;
		}
        
        public ViewResult Index(int? page, int? pageSize, string sortBy, bool? sortDesc, int? CelulaCelulaId, int? PersonaPersonaId)
		{
			// Only null is replaced here; a page of 0 or less is kept, and it still skips no rows
			// because Skip runs only when page > 1.
			if(page == null) page = 1;
            if(pageSize == null || pageSize < 1) pageSize = 10;

			// A fixed order by id keeps Skip/Take stable when no sortBy is given; an ordering
			// chosen from sortBy later takes precedence over it.
			IQueryable<AsistenciasCelula> entities = repository.GetAll().OrderBy(x => x.AsistenciasCelulaId);
			if(CelulaCelulaId != null) 
			{
				entities = entities.Where(x => x.CelulaId == CelulaCelulaId);
				ViewBag.CelulaCelulaId = CelulaCelulaId;
			}
			
			var  itemsCelula = new List<SelectListItem>();
			// The blank first item is selected when no Celula filter is given, so SelectedCelula
			// then ends up null.
			itemsCelula.Add(new SelectListItem { Text = null, Value = null, Selected = CelulaCelulaId == null });
			// All Celula rows are loaded into memory; the id is used both as the shown text and as
			// the value.
			itemsCelula.AddRange(CelulaRepository.GetAll().ToList().Select((x) => new SelectListItem { Text = x.CelulaId.ToString(), Value = x.CelulaId.ToString(), Selected = CelulaCelulaId == x.CelulaId }));
			ViewBag.Celulas = itemsCelula;
			ViewBag.SelectedCelula = itemsCelula.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();
			if(PersonaPersonaId != null) 
			{
				// The Persona filter applies to ExpositorId, not to any Persona column of the
				// record.
				entities = entities.Where(x => x.ExpositorId == PersonaPersonaId);
				ViewBag.PersonaPersonaId = PersonaPersonaId;
			}
			
			var  itemsPersona = new List<SelectListItem>();
			itemsPersona.Add(new SelectListItem { Text = null, Value = null, Selected = PersonaPersonaId == null });
			itemsPersona.AddRange(PersonaRepository.GetAll().ToList().Select((x) => new SelectListItem { Text = x.PersonaId.ToString(), Value = x.PersonaId.ToString(), Selected = PersonaPersonaId == x.PersonaId }));
			ViewBag.Personas = itemsPersona;
			ViewBag.SelectedPersona = itemsPersona.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();
			// A sortBy name that matches none of the cases below leaves the id order in place but
			// is still stored in ViewBag.SortBy.
			if(!string.IsNullOrEmpty(sortBy))
            {
                // Sorting is ascending unless sortDesc is explicitly true.
                bool ascending = !sortDesc.HasValue || !sortDesc.Value;
                if(sortBy == "AsistenciasCelulaId") entities = OrderBy(entities, x => x.AsistenciasCelulaId, ascending);
                if(sortBy == "CelulaId") entities = OrderBy(entities, x => x.CelulaId, ascending);
                if(sortBy == "Fecha") entities = OrderBy(entities, x => x.Fecha, ascending);
                if(sortBy == "Tema") entities = OrderBy(entities, x => x.Tema, ascending);
                if(sortBy == "ExpositorId") entities = OrderBy(entities, x => x.ExpositorId, ascending);
                ViewBag.SortBy = sortBy;
                // SortDesc is only put in the ViewBag when it is true.
                if(sortDesc.HasValue && sortDesc.Value) ViewBag.SortDesc = sortDesc.Value;
            }

			// Ceiling division, run on the filtered rows: 23 rows with pageSize 10 gives (23 + 9)
			// / 10 = 3 pages, and 0 rows gives 0 pages.
			int pageCount = (entities.Count() + (int)pageSize - 1) / (int)pageSize;
			// For page 3 with pageSize 10, the first 20 rows are skipped.
			if(page > 1) entities = entities.Skip(((int)page -1) * (int)pageSize);
			entities = entities.Take((int)pageSize);

			// Page and PageSize reach the view only when they differ from the defaults 1 and 10.
			if(page > 1) ViewBag.Page = page;
			if(pageSize != 10) ViewBag.PageSize = pageSize;
            // Each tuple is (label, enabled, target page). No pager is built for a single page.
            // Prev is disabled on page 1.
            if(pageCount > 1)
            {
                int currentPage = (int)page;
                var pagingData = new List<Tuple<string, bool, int>>();
                pagingData.Add(new Tuple<string, bool, int>("Prev", currentPage > 1, currentPage - 1));
                // Up to 10 pages, every page number is listed.
                if(pageCount <= 10)
                {
                    for(int i = 1; i <= pageCount; i++) pagingData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                }
                else if(currentPage < 5)
                {
                    // Near the start, for example page 3 of 20: 1 2 3 4 5 … 20.
                    for(int i = 1; i <= 5; i++) pagingData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                    pagingData.Add(new Tuple<string, bool, int>("...", false, -1));
                    pagingData.Add(new Tuple<string, bool, int>(pageCount.ToString(), true, pageCount));
                }
                else if(currentPage > pageCount - 4)
                {
                    // Near the end (page greater than pageCount - 4), for example page 18 of 20: 1
                    // … 16 17 18 19 20.
                    pagingData.Add(new Tuple<string, bool, int>("1", true, 1));
                    pagingData.Add(new Tuple<string, bool, int>("...", false, -1));
                    for(int i = pageCount - 4; i <= pageCount; i++) pagingData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                }
                else
                {
                    // In the middle, for example page 10 of 20: 1 … 8 9 10 11 12 … 20. The "…"
                    // entries are disabled and point to -1.
                    pagingData.Add(new Tuple<string, bool, int>("1", true, 1));
                    pagingData.Add(new Tuple<string, bool, int>("...", false, -1));
                    for(int i = currentPage - 2; i <= currentPage + 2; i++) pagingData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                    pagingData.Add(new Tuple<string, bool, int>("...", false, -1));
                    pagingData.Add(new Tuple<string, bool, int>(pageCount.ToString(), true, pageCount));
                }
                // Next is disabled on the last page.
                pagingData.Add(new Tuple<string, bool, int>("Next", currentPage < pageCount, currentPage + 1));
                ViewBag.PaginationData = pagingData;
            }

			// ToList runs the query; everything built on entities above stays deferred until this
			// point.
			ViewBag.Entities = entities.ToList();
			return View();
		}

        public ActionResult Create()
        {
            // The Celula list has no blank entry, so the form always offers a Celula. The Persona
            // list below starts with a selected blank entry, so the expositor can be left empty.
            // Note that the keys Celula and Persona differ from the Celulas and Personas keys used
            // by Index.
            var  itemsCelula = new List<SelectListItem>();
			itemsCelula.AddRange(CelulaRepository.GetAll().ToList().Select(x => new SelectListItem {
				 Text = x.CelulaId.ToString(),
				 Value = x.CelulaId.ToString(),
				 Selected = false
			}));
			ViewBag.Celula = itemsCelula;
			
            var  itemsPersona = new List<SelectListItem>();
			itemsPersona.Add(new SelectListItem {
				 Text = null,
				 Value = null,
				 Selected = true
			});
			itemsPersona.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem {
				 Text = x.PersonaId.ToString(),
				 Value = x.PersonaId.ToString(),
				 Selected = false
			}));
			ViewBag.Persona = itemsPersona;
			
            return View();
        } 

        [HttpPost]
        public ActionResult Create(AsistenciasCelula entity)
        {
            ActionResult action;
            if(ModelState.IsValid) {
                using (var uow = uowFactory.Create())
                {
                    // Add only registers the entity; nothing is written until uow.Save.
                    repository.Add(entity);
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", SYTAREX.Evdenia.Web.Util.TipoMensaje.Success, true);
                    action = RedirectToAction("Index");
                }
            } else {
                 // Re-renders the form through the GET action, which rebuilds the dropdown lists.
                 return Create();
            }

            return action;
        }

        public ViewResult Details(int AsistenciasCelulaId)
        {
            // Single throws when no record has this id.
            var entity = repository.GetAll().Single(x => x.AsistenciasCelulaId == AsistenciasCelulaId);
            return View(entity);
        }

        public ActionResult Edit(int AsistenciasCelulaId)
        {
            var entity = repository.GetAll().Single(x => x.AsistenciasCelulaId == AsistenciasCelulaId);
            
            // The current CelulaId of the record is preselected.
            var  itemsCelula = new List<SelectListItem>();
			itemsCelula.AddRange(CelulaRepository.GetAll().ToList().Select(x => new SelectListItem {
				 Text = x.CelulaId.ToString(),
				 Value = x.CelulaId.ToString(),
				 Selected = entity.CelulaId == x.CelulaId
			}));
			ViewBag.Celula = itemsCelula;
			
            var  itemsPersona = new List<SelectListItem>();
			// The blank entry is selected when the stored record has no ExpositorId.
			itemsPersona.Add(new SelectListItem {
				 Text = null,
				 Value = null,
				 Selected = !entity.ExpositorId.HasValue
			});
			itemsPersona.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem {
				 Text = x.PersonaId.ToString(),
				 Value = x.PersonaId.ToString()
				 ,Selected = (entity.ExpositorId == x.PersonaId) ? true : false
			}));
			ViewBag.Persona = itemsPersona;
			
            return View(entity);
        } 

        [HttpPost]
        public ActionResult Edit(AsistenciasCelula entity)
        {
            ActionResult action;
            if(ModelState.IsValid) { 
                using (var uow = uowFactory.Create())
                {
                    // The stored record is loaded, and the posted values are copied onto it field
                    // by field, so Save updates that existing row instead of inserting the posted
                    // object.
                    var dbEntity = repository.GetAll().Single(x => x.AsistenciasCelulaId == entity.AsistenciasCelulaId);
                    dbEntity.AsistenciasCelulaId = entity.AsistenciasCelulaId;
                    dbEntity.CelulaId = entity.CelulaId;
                    dbEntity.Fecha = entity.Fecha;
                    dbEntity.Tema = entity.Tema;
                    dbEntity.ExpositorId = entity.ExpositorId;
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", SYTAREX.Evdenia.Web.Util.TipoMensaje.Success, true);
                    action = RedirectToAction("Index");
                }
            } else {
                // On invalid input, the form is rebuilt from the stored record, so the preselected
                // dropdown entries reflect the database values, not the posted ones.
                return Edit(entity.AsistenciasCelulaId);
            }
            
            return action;
        }

        public ActionResult Delete(int AsistenciasCelulaId)
        {
            var model = repository.GetAll().Single(x => x.AsistenciasCelulaId == AsistenciasCelulaId);
            return View(model);
        }
        /// <summary>
        /// ActionName maps this POST to the same "Delete" action name as the GET confirmation page,
        /// while the C# method keeps a different name.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int AsistenciasCelulaId)
        {
            using (var uow = uowFactory.Create())
            {
                // Single throws when the record no longer exists, so nothing is removed or saved
                // in that case.
                repository.Remove(repository.GetAll().Single(x => x.AsistenciasCelulaId == AsistenciasCelulaId));
                uow.Save();
                // Deleting shows the same success text as saving.
                MostrarMensaje("Registro guardado satisfactoriamente.", SYTAREX.Evdenia.Web.Util.TipoMensaje.Success, true);
                return RedirectToAction("Index");
            }
        }

		/// <summary>
		/// Chooses OrderBy or OrderByDescending from a flag. The result stays an IQueryable, so
		/// Index can still apply Skip/Take before the query runs.
		/// </summary>
		private static IOrderedQueryable<TSource> OrderBy<TSource, TKey>(IQueryable<TSource> source, System.Linq.Expressions.Expression<Func<TSource, TKey>> keySelector, bool ascending)
        {
            if(!ascending) return source.OrderByDescending(keySelector);
			return source.OrderBy(keySelector);
        }
	}
}
