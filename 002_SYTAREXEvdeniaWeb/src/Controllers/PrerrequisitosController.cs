/*
 * Lists, creates, shows, edits and deletes Prerrequisito records, each of which links a MateriaId
 * to a MateriaPrerrequisitoId. Index builds one query over the repository, narrows it by the
 * optional Materia filters, sorts and pages it, and passes the page, the dropdown items and the
 * pagination links to the view through ViewBag. The write actions open a unit of work from the
 * factory, change entities through the repository, call Save, post a message with MostrarMensaje
 * and redirect to Index. The parameterless constructor passes one context instance to the factory
 * and to every repository.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Web.Models;
using SYTAREX.Evdenia.Web.Util;
using Microsoft.AspNet.Identity;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class PrerrequisitosController : EvdeniaController
    {
        //
        // Global Variables
        private IUnitOfWorkFactory uowFactory;
        /// <summary>
        /// Both Materia repositories read the same entity type: the first feeds the
        /// MateriaPrerrequisitoId filter and dropdowns, the second the MateriaId ones.
        /// </summary>
        private IRepository<Prerrequisito> repository;
        private IRepository<Materia> Materia_MateriaPrerrequisitoIdRepository;
        private IRepository<Materia> Materia_MateriaIdRepository;

        //
        // Constructor
        public PrerrequisitosController()
        {
            // A single context is created here and passed to the unit-of-work factory and all
            // three repositories, so they all work on the same instance.
            var dbContext      = new EvdeNiaDlloEntities();
            uowFactory         = new EntityFrameworkUnitOfWorkFactory(dbContext);
            repository         = new EntityFrameworkRepository<Prerrequisito>(dbContext);
            Materia_MateriaPrerrequisitoIdRepository = new EntityFrameworkRepository<Materia>(dbContext);
            Materia_MateriaIdRepository = new EntityFrameworkRepository<Materia>(dbContext);
        }

        /// <summary>
        /// Lets callers supply the factory and repositories; the two Materia repositories may be
        /// the same instance or different ones.
        /// </summary>
        public PrerrequisitosController(IUnitOfWorkFactory uowFactory, IRepository<Prerrequisito> repository, IRepository<Materia> Materia_MateriaPrerrequisitoIdRepository, IRepository<Materia> Materia_MateriaIdRepository)
        {
            this.uowFactory         = uowFactory;
            this.repository         = repository;
            this.Materia_MateriaPrerrequisitoIdRepository = Materia_MateriaPrerrequisitoIdRepository;
            this.Materia_MateriaIdRepository = Materia_MateriaIdRepository;
        }

        //
        // GET: /Prerrequisitos/
        
        public ViewResult Index(int? page, int? pageSize, string sortBy, bool? sortDesc, int? Materia_MateriaPrerrequisitoIdMateriaId, int? Materia_MateriaIdMateriaId)
        {
            // initialize the parameters
            if (!page.HasValue) page = 1;
            // A page size below 1 falls back to 10. The page number is not range-checked, and any
            // value of 1 or less skips no rows below.
            if (!pageSize.HasValue || pageSize < 1) pageSize = 10;
            
            // query
            var allEntities = repository.GetAll();
            // Gives the query a default order by id. A later sort choice calls OrderBy again,
            // which replaces this order instead of adding to it.
            allEntities = allEntities.OrderBy(x=>x.PrerrequisitoId);
            if (Materia_MateriaPrerrequisitoIdMateriaId.HasValue)
            {
                // Only applied when the filter has a value, so a missing filter keeps every row.
                allEntities = allEntities.Where(x => x.MateriaPrerrequisitoId == Materia_MateriaPrerrequisitoIdMateriaId);
                ViewBag.Materia_MateriaPrerrequisitoIdMateriaId = Materia_MateriaPrerrequisitoIdMateriaId;
            }
                    
            //
            // Dropdown: Materia_MateriaPrerrequisitoId
            var itemsMateria_MateriaPrerrequisitoId = new List<SelectListItem>();
            // The blank first item is selected when no filter is set, so the dropdown shows no
            // choice.
            itemsMateria_MateriaPrerrequisitoId.Add(new SelectListItem { Text = null, Value = null, Selected = !Materia_MateriaPrerrequisitoIdMateriaId.HasValue});
            // Loads every Materia row; both the text and the value of each item are the id as a
            // string.
            itemsMateria_MateriaPrerrequisitoId.AddRange(Materia_MateriaPrerrequisitoIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = Materia_MateriaPrerrequisitoIdMateriaId.HasValue? Materia_MateriaPrerrequisitoIdMateriaId == x.MateriaId : false
                }));
            ViewBag.Materia_MateriaPrerrequisitoIds = itemsMateria_MateriaPrerrequisitoId;
            // Null when no filter is set, because the selected blank item has a null Text.
            ViewBag.SelectedMateria_MateriaPrerrequisitoId = itemsMateria_MateriaPrerrequisitoId.Where(x=>x.Selected).Select(x=>x.Text).FirstOrDefault();
            
            // apply MateriaId
            if (Materia_MateriaIdMateriaId.HasValue)
            {
                allEntities = allEntities.Where(x => x.MateriaId == Materia_MateriaIdMateriaId);
                ViewBag.Materia_MateriaIdMateriaId = Materia_MateriaIdMateriaId;
            }
                    
            //
            // Dropdown: Materia_MateriaIdId
            var itemsMateria_MateriaIdId = new List<SelectListItem>();
            itemsMateria_MateriaIdId.Add(new SelectListItem { Text = null, Value = null, Selected = !Materia_MateriaIdMateriaId.HasValue});
            itemsMateria_MateriaIdId.AddRange(Materia_MateriaIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = Materia_MateriaIdMateriaId.HasValue? Materia_MateriaIdMateriaId == x.MateriaId : false
                }));
            ViewBag.Materia_MateriaIds = itemsMateria_MateriaIdId;
            ViewBag.SelectedMateria_MateriaId = itemsMateria_MateriaIdId.Where(x=>x.Selected).Select(x=>x.Text).FirstOrDefault();
            // Sorting data
            if (!string.IsNullOrEmpty(sortBy))
            {
                // Ascending unless sortDesc is true; a missing sortDesc or false both sort
                // ascending.
                bool ascending = !sortDesc.HasValue ? true : !sortDesc.Value;
                // An unrecognised sortBy matches none of these lines, so the default id order
                // stays, but the value is still put into ViewBag.
                if (sortBy == "PrerrequisitoId") allEntities = OrderBy(allEntities, x => x.PrerrequisitoId, ascending);
                if (sortBy == "MateriaId") allEntities = OrderBy(allEntities, x => x.MateriaId, ascending);
                if (sortBy == "MateriaPrerrequisitoId") allEntities = OrderBy(allEntities, x => x.MateriaPrerrequisitoId, ascending);
                ViewBag.SortBy = sortBy;
                // SortDesc is only stored when it is true, so the view sees it only for descending
                // sorts.
                if (sortDesc.HasValue && sortDesc.Value) ViewBag.SortDesc = sortDesc.Value;
            }

            // Counted after the filters and before paging, so the totals describe the whole
            // filtered set rather than one page.
            var totalCount = allEntities.Count();
            // Ceiling division: 23 rows at size 10 give (23 + 9) / 10 = 3 pages, and 0 rows give 0
            // pages.
            var totalPages = (int)((totalCount + pageSize - 1) / pageSize);
            
            // paging
            if (page > 1) allEntities = allEntities.Skip((page.Value - 1) * pageSize.Value);
            // With page 3 and size 10, the line above skips 20 rows and this one takes rows 21–30.
            // Skip follows the ordering, so the order set earlier decides which rows land on each
            // page.
            allEntities = allEntities.Take(pageSize.Value);
            // Page and page size reach ViewBag only when they differ from the defaults 1 and 10.
            if (page > 1) ViewBag.Page = page.Value;
            if (pageSize != 10) ViewBag.PageSize = pageSize.Value;
            
            // Pagination data
            if (totalPages > 1)
            {
                var currentPage = page.Value;
                var paginationData = new List<Tuple<string, bool, int>>();
                // Each tuple holds the label, whether the link is enabled and the target page.
                // Prev is disabled on page 1.
                paginationData.Add(new Tuple<string, bool, int>("Prev", currentPage > 1, currentPage - 1));
                // With 10 pages or fewer, every page number is listed.
                if (totalPages <= 10)
                {
                    for (int i = 1; i <= totalPages; i++) paginationData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                }
                else if (currentPage < 5)
                {
                    // Near the start: on page 3 of 20 this gives 1 2 3 4 5 … 20.
                    for (int i = 1; i <= 5; i++) paginationData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                    paginationData.Add(new Tuple<string, bool, int>("...", false, -1));
                    paginationData.Add(new Tuple<string, bool, int>(totalPages.ToString(), true, totalPages));
                }
                else if (currentPage > totalPages - 4)
                {
                    // Near the end: on page 18 of 20, 18 > 16, so this gives 1 … 16 17 18 19 20.
                    paginationData.Add(new Tuple<string, bool, int>("1", true, 1));
                    paginationData.Add(new Tuple<string, bool, int>("...", false, -1));
                    for (int i = totalPages - 4; i <= totalPages; i++) paginationData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                }
                else 
                {
                    // In the middle: on page 10 of 20 this gives 1 … 8 9 10 11 12 … 20. The
                    // ellipsis entries are disabled and point to page -1.
                    paginationData.Add(new Tuple<string, bool, int>("1", true, 1));
                    paginationData.Add(new Tuple<string, bool, int>("...", false, -1));
                    for (int i = currentPage -2; i <= currentPage + 2; i++) paginationData.Add(new Tuple<string, bool, int>(i.ToString(), true, i));
                    paginationData.Add(new Tuple<string, bool, int>("...", false, -1));
                    paginationData.Add(new Tuple<string, bool, int>(totalPages.ToString(), true, totalPages));
                }
                // Next is disabled on the last page.
                paginationData.Add(new Tuple<string, bool, int>("Next", currentPage < totalPages, currentPage + 1));
                ViewBag.PaginationData = paginationData;
            }

            // The query runs here, and only the rows of the current page are read.
            ViewBag.Entities = allEntities.ToList();

            return View();
        }
        

        //
        // GET: /Prerrequisitos/Create
        public ActionResult Create()
        {
            // Unlike Index, there is no blank item here, so the form's dropdowns start on a
            // Materia id.
            var itemsMateria_MateriaPrerrequisitoId = new List<SelectListItem>();
            itemsMateria_MateriaPrerrequisitoId.AddRange(Materia_MateriaPrerrequisitoIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = false
                }));
            ViewBag.Materia_MateriaPrerrequisitoId = itemsMateria_MateriaPrerrequisitoId;
            var itemsMateria_MateriaIdId = new List<SelectListItem>();
            itemsMateria_MateriaIdId.AddRange(Materia_MateriaIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = false
                }));
            ViewBag.Materia_MateriaId = itemsMateria_MateriaIdId;
            return View();
        }
        
        //
        // POST: /Prerrequisitos/Create
        
        [HttpPost]
        public ActionResult Create(Prerrequisito entity)
        {
            // ModelState reflects the binding and validation of the posted Prerrequisito.
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                    // The entity is added through the repository, and uow.Save is called inside
                    // the same unit-of-work scope before redirecting.
                    repository.Add(entity);
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            else
                return View();
        }
        //
        // GET: /Prerrequisitos/Details/5
        
        public ViewResult Details(int PrerrequisitoId)
        {
            // Single throws when no record, or more than one record, has this id.
            return View(repository.GetAll().Single(x=>x.PrerrequisitoId == PrerrequisitoId));
        }
        
    
        //
        // GET: /Prerrequisitos/Edit/5
        
        public ActionResult Edit(int PrerrequisitoId)
        {
             // Loads the record to edit; each dropdown below preselects the Materia id the record
             // currently holds.
             Prerrequisito entity = repository.GetAll().Single(x => x.PrerrequisitoId == PrerrequisitoId);
            var itemsMateria_MateriaPrerrequisitoId = new List<SelectListItem>();
            itemsMateria_MateriaPrerrequisitoId.AddRange(Materia_MateriaPrerrequisitoIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = entity.MateriaPrerrequisitoId==x .MateriaId
                }));
            ViewBag.Materia_MateriaPrerrequisitoId = itemsMateria_MateriaPrerrequisitoId;
            var itemsMateria_MateriaIdId = new List<SelectListItem>();
            itemsMateria_MateriaIdId.AddRange(Materia_MateriaIdRepository
                .GetAll().ToList()                .Select(x=> new SelectListItem 
                {
                    Text = x.MateriaId.ToString(), 
                    Value = x.MateriaId.ToString(), 
                    Selected = entity.MateriaId==x .MateriaId
                }));
            ViewBag.Materia_MateriaId = itemsMateria_MateriaIdId;
            return View(entity);
        }
        
        //
        // POST: /Prerrequisitos/Edit/5
        
        [HttpPost]
        public ActionResult Edit(Prerrequisito entity)
        {
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {
                                // Re-reads the stored record and copies the posted fields onto it
                                // before Save. The id assignment writes back the same value that
                                // was used to find the record.
                                var editedEntity = repository.GetAll().Single(x=> x.PrerrequisitoId == entity.PrerrequisitoId);
                                editedEntity.PrerrequisitoId = entity.PrerrequisitoId;
                editedEntity.MateriaId = entity.MateriaId;
                editedEntity.MateriaPrerrequisitoId = entity.MateriaPrerrequisitoId;
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            else
                return View();
        }
        
        //
        // GET: /Prerrequisitos/Delete/5
        
        public ActionResult Delete(int PrerrequisitoId)
        {
            return View(repository.GetAll().Single(x => x.PrerrequisitoId == PrerrequisitoId));
        }
        
        
        
    //
        // POST: /Prerrequisitos/Delete/5

        [HttpPost]
        [ActionName("Delete")]
        public ActionResult DeleteConfirmed(int PrerrequisitoId)
        {
            using (var uow = uowFactory.Create())
            {
                            // The record is looked up before it is removed, so an unknown id makes
                            // Single throw before anything is saved.
                            repository.Remove(repository.GetAll().Single(x => x.PrerrequisitoId == PrerrequisitoId));
                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                return RedirectToAction("Index");
            }
        }
           
        /// <summary>
        /// Chooses OrderBy or OrderByDescending for the key and returns an IQueryable, so the sort
        /// stays part of the query that Count, Skip and Take run against.
        /// </summary>
        private static IOrderedQueryable<TSource> OrderBy<TSource, TKey>(IQueryable<TSource> source, System.Linq.Expressions.Expression<Func<TSource, TKey>> keySelector, bool ascending)
        {
            return ascending ? source.OrderBy(keySelector) : source.OrderByDescending(keySelector);
        }
    }
}
