/*
 * Lists, creates, shows, edits and deletes ResponsablesCelula records for an MVC web front end.
 * The default constructor builds one EvdeNiaDlloEntities context and hands that same object to the
 * unit-of-work factory and to both repositories. Write actions rely on that sharing: they change
 * data through a repository, then call Save on a unit of work from the factory. Index filters by
 * PersonaId, sorts, pages and builds pagination data in ViewBag. Create and Edit fill a Persona
 * dropdown for their forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Web.Util;


namespace SYTAREX.Evdenia.Web.Controllers
{
    public class ResponsablesCelulasController : EvdeniaController
    {
        private IUnitOfWorkFactory uowFactory;
        private IRepository<ResponsablesCelula> repository;
        private IRepository<Persona> PersonaRepository;

        /// <summary>
        /// Passing a single context to all three collaborators lets Save on a unit of work act on
        /// the same object the repositories changed.
        /// </summary>
        public ResponsablesCelulasController()
        {
            var db = new EvdeNiaDlloEntities();

            this.uowFactory         = new EntityFrameworkUnitOfWorkFactory(db);
            this.repository         = new EntityFrameworkRepository<ResponsablesCelula>(db);
            this.PersonaRepository   = new EntityFrameworkRepository<Persona>(db);
        }

        /// <summary>
        /// Lets callers supply their own factory and repositories instead of the context built by
        /// the default constructor.
        /// </summary>
        public ResponsablesCelulasController(IUnitOfWorkFactory uowFactory,IRepository<ResponsablesCelula> repository,IRepository<Persona> PersonaRepository)
        {
            this.uowFactory        = uowFactory;
            this.repository        = repository;
            this.PersonaRepository  = PersonaRepository;
            }

        /// <summary>
        /// A missing page becomes 1, and a missing or non-positive pageSize becomes 10. Filtering
        /// happens before counting, so the page count reflects only matching records.
        /// </summary>
        public ViewResult Index(int? page, int? pageSize, string sortBy, bool? sortDesc, int? PersonaPersonaId)
        {
            
            if(!page.HasValue)
                page = 1;

            if(!pageSize.HasValue || pageSize < 1)
                pageSize = 10;

                // A base order by id gives Skip and Take a stable sequence when no sortBy is
                // given. A later OrderBy call from the sort step becomes the primary order.
                IQueryable<ResponsablesCelula> entities =repository.GetAll().OrderBy(x => x.ResponsablesCelulaId);

            if (PersonaPersonaId.HasValue)
                {
                    // The filter value is echoed back to the view only when a filter was applied.
                    entities = entities.Where(x => x.PersonaId == PersonaPersonaId);
                    ViewBag.PersonaPersonaId = PersonaPersonaId;
                }

               // The first dropdown item is empty and is selected only when no filter is active.
               // Each persona is shown and posted by its id.
               var Personas = new List<SelectListItem>();
            Personas.Add(new SelectListItem
            {
                Text     =null,
                Value    =null,
                Selected = !PersonaPersonaId.HasValue
            });
            Personas.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text     = x.PersonaId.ToString(),
                Value    = x.PersonaId.ToString(),
                Selected = (PersonaPersonaId.HasValue) ? PersonaPersonaId == x.PersonaId : false
            }));

                ViewBag.Personas = Personas;
                // With no filter, this is the empty item's null Text. If the filter matches no
                // persona, FirstOrDefault also yields null.
                ViewBag.SelectedPersona = Personas.Where(x => x.Selected).Select(x => x.Text).FirstOrDefault();
      
            if(!string.IsNullOrEmpty(sortBy))
            {
                // The sort is ascending unless sortDesc is explicitly true. A sortBy that matches
                // none of the three names keeps the id order, but it is still stored in
                // ViewBag.SortBy.
                bool ascending = !sortDesc.HasValue || !sortDesc.Value;
                    if(sortBy == "ResponsablesCelulaId")
            {
                entities = OrderBy(entities,x => x.ResponsablesCelulaId,ascending);
            }
                    if(sortBy == "PersonaId")
            {
                entities = OrderBy(entities,x => x.PersonaId,ascending);
            }
                    if(sortBy == "Encargado")
            {
                entities = OrderBy(entities,x => x.Encargado,ascending);
            }

                ViewBag.SortBy = sortBy;

                if(sortDesc.HasValue && sortDesc.Value)
                {
                        ViewBag.SortDesc = sortDesc.Value;
                }
            }

            // Ceiling division gives the page count: for 23 records and pageSize 10, (23 + 9) / 10
            // = 3. With no records the result is 0.
            int lastPage = ((entities.Count() + pageSize - 1) / pageSize).Value;
            if (page > 1)
            {
                // For page 3 with pageSize 10, the first 20 records are skipped.
                entities = entities.Skip((page.Value - 1) * pageSize.Value);
            }

            entities = entities.Take(pageSize.Value);

            // Only values that differ from the defaults are put into ViewBag.
            if(page > 1)
                ViewBag.Page = page.Value;

            if (pageSize != 10)
                ViewBag.PageSize = pageSize.Value;

            // Each tuple holds a label, whether the link is enabled, and its target page. A "..."
            // gap is disabled and carries -1. Pagination data is produced only when there is more
            // than one page.
            if(lastPage > 1)
            {
                int iPage = page.Value;
                var paginateList = new List<Tuple<string,bool,int>>();

                paginateList.Add(new Tuple<string, bool, int> ("Prev",(iPage > 1),iPage- 1));

                // Up to 10 pages are all listed individually.
                if(lastPage <= 10)
                {
                    for(var i = 1; i <= lastPage; i++)
                        paginateList.Add(new Tuple<string, bool, int> (i.ToString(),true,i));
                }
                else if(iPage < 5)
                {
                    // This branch covers pages 1 to 4. For lastPage 20 and page 3, the links are
                    // Prev, 1–5, ..., 20, Next.
                    for(var i = 1;i<= 5;i++)
                        paginateList.Add(new Tuple<string, bool, int> (i.ToString(),true, i));

                    paginateList.Add(new Tuple<string, bool, int> ("...",false,-1));
                    paginateList.Add(new Tuple<string, bool, int> (lastPage.ToString(),true, lastPage));

                }
                else if (iPage > lastPage - 4)
                {
                    // This branch covers the last four pages and any page beyond lastPage. For
                    // lastPage 20 and page 18, the links are 1, ..., 16–20.
                    paginateList.Add(new Tuple<string, bool, int> ("1",true, 1));
                    paginateList.Add(new Tuple<string, bool, int> ("...",false,-1));
                    for(var i = lastPage - 4;i<=lastPage;i++)
                        paginateList.Add(new Tuple<string, bool, int> (i.ToString(),true, i));
                }
                else
                {
                    // For middle pages, the current page shows with two neighbours on each side.
                    // For page 10 of 20, the links are 1, ..., 8–12, ..., 20.
                    paginateList.Add(new Tuple<string, bool, int> ("1",true, 1));
                    paginateList.Add(new Tuple<string, bool, int> ("...",false,-1));
                    for(var i = iPage - 2; i <= iPage + 2; i++)
                        paginateList.Add(new Tuple<string, bool, int> (i.ToString(),true, i));
                    paginateList.Add(new Tuple<string, bool, int> ("...",false,-1));
                    paginateList.Add(new Tuple<string, bool, int> (lastPage.ToString(),true, lastPage));
                }

                // Next is disabled on the last page. Its target would be lastPage + 1.
                paginateList.Add(new Tuple<string, bool, int> ("Next",(iPage < lastPage),iPage+1));

                ViewBag.PaginationData = paginateList;
            }
     
            // ToList runs the filtered, sorted and paged query.
            ViewBag.Entities = entities.ToList();
            return View();
        }
  
        /// <summary>
        /// This dropdown has no empty entry and nothing preselected.
        /// </summary>
        public ActionResult Create()
        {
            var PersonaList = new List<SelectListItem>();
            PersonaList.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text     = x.PersonaId.ToString(),
                Value    = x.PersonaId.ToString(),
                Selected = false
            }));            
            ViewBag.Persona = PersonaList;
            
            return View();
        }
        
        [HttpPost]
        public ActionResult Create(ResponsablesCelula entity)
        {
            // When validation fails, the GET action runs again so the dropdown is rebuilt before
            // the form is shown.
            if (ModelState.IsValid)
            {
                using(var uow = uowFactory.Create())
                {
                    // The entity is added and then saved inside the unit-of-work scope. The
                    // redirect only happens after Save returns.
                    repository.Add(entity);
                    uow.Save();

                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            return Create();
        }

        public ViewResult Details(int ResponsablesCelulaId)
        {
            // Single throws if no record, or more than one record, has this id.
            return View(repository.GetAll().Single(x => x.ResponsablesCelulaId == ResponsablesCelulaId));
        }

        public ActionResult Edit(int ResponsablesCelulaId)
        {
            // This dropdown preselects the persona currently stored on the record.
            var entity = repository.GetAll().Single(x => x.ResponsablesCelulaId == ResponsablesCelulaId);

            
            var PersonaList = new List<SelectListItem>();
            PersonaList.AddRange(PersonaRepository.GetAll().ToList().Select(x => new SelectListItem
            {
                Text     = x.PersonaId.ToString(),
                Value    = x.PersonaId.ToString(),
                Selected = entity.PersonaId == x.PersonaId
            }));
            ViewBag.Persona = PersonaList;
            
            return View(entity);
        }
        
        [HttpPost]
        public ActionResult Edit(ResponsablesCelula entity)
        {
            if (ModelState.IsValid)
            {
                using (var uow = uowFactory.Create())
                {

                    // The stored record is loaded and exactly these four fields are copied onto it
                    // from the posted entity. Single throws if the id no longer exists.
                    var entityToUpdate = repository.GetAll().Single(x => x.ResponsablesCelulaId == entity.ResponsablesCelulaId);
                    entityToUpdate.ResponsablesCelulaId     = entity.ResponsablesCelulaId;
                    entityToUpdate.PersonaId     = entity.PersonaId;
                    entityToUpdate.CelulaId     = entity.CelulaId;
                    entityToUpdate.Encargado     = entity.Encargado;

                    uow.Save();
                    MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                    return RedirectToAction("Index");
                }
            }
            // After a validation failure, the form is rebuilt from the stored record and its
            // dropdown.
            return Edit(entity.ResponsablesCelulaId);
        }

        public ActionResult Delete(int ResponsablesCelulaId)
        {
            return View(repository.GetAll().Single(x => x.ResponsablesCelulaId == ResponsablesCelulaId));
        }

        /// <summary>
        /// The GET and POST delete actions would have the same signature, so the POST gets its own
        /// method name and ActionName maps it back to the Delete URL.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int ResponsablesCelulaId)
        {
         
            using (var uow = uowFactory.Create())
            {
                // The record is looked up by id, removed, then saved. Single throws if the record
                // is missing.
                repository.Remove(repository.GetAll().Single(x => x.ResponsablesCelulaId == ResponsablesCelulaId));
                uow.Save();
                MostrarMensaje("Registro guardado satisfactoriamente.", TipoMensaje.Success, true);
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// Picks ascending or descending order. Because the result is an IOrderedQueryable, callers
        /// can chain further ThenBy clauses.
        /// </summary>
        private static IOrderedQueryable<TSource> OrderBy<TSource,TKey>(IQueryable<TSource> source, System.Linq.Expressions.Expression<Func<TSource,TKey>> keySelector,bool ascending)
        {
            if (!ascending)
                return source.OrderByDescending(keySelector);

            return source.OrderBy(keySelector);
        }
    }
}
