/*
 * Handles creating, editing, viewing and deleting person records, and serves JSON and Kendo grid
 * data for person reports and charts. While a person is being created or edited, their follow-ups
 * and ministries live in session lists keyed by a generated TempId. Small actions add, edit and
 * remove items in those lists, and the Create and Edit POST actions pass both lists to the person
 * service together with the person. A second pair of session values holds the filtered set of
 * persons for reports and the filters the user has chosen. SetFilter narrows that set, ClearFilter
 * rebuilds it, and most chart endpoints read from it.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.DAL.Miembros;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using SYTAREX.Evdenia.Modelo.Util;
using SYTAREX.Evdenia.Web.Util;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Controllers
{
    public class PersonasController : EvdeniaController
    {
        private readonly IPersonasService _PersonaService;

        private readonly IDepartamentoService _departamentoService;

        /// <summary>
        /// Repository for the follow-up catalog; it fills the follow-up drop-downs and resolves
        /// SeguimientoId to its entity.
        /// </summary>
        private readonly ISeguimientoRepository seguimientoRepository;

        private readonly Modelo.DAL.Contracts.Ministerios.IMinisteriosRepository ministeriosRepository;

        /// <summary>
        /// Repository for the follow-ups assigned to persons; the pending and report queries read
        /// from it.
        /// </summary>
        private readonly ISeguimientosPersonaRepository seguimientosPersonaRepository;

        /// <summary>
        /// Context created by the default constructor and shared by the three repositories, so they
        /// all work in one unit of work; Dispose releases it.
        /// </summary>
        private EvdeNiaDlloEntities db;

        /// <summary>
        /// Follow-ups of the person being created or edited, stored per user session. The getter
        /// creates an empty list on first access, so callers never get null unless the setter
        /// stored null.
        /// </summary>
        public List<SeguimientosPersona> Seguimientos
        {
            get
            {
                if (Session["Seguimientos"] == null)
                {
                    Session["Seguimientos"] = new List<SeguimientosPersona>();
                }

                return (List<SeguimientosPersona>)Session["Seguimientos"];
            }

            set
            {
                Session["Seguimientos"] = value;
            }
        }

        /// <summary>
        /// Resultado de la aplicación de los filtros para el gráfico de todas las personas.
        /// </summary>
        public IQueryable<Persona> PersonasReportes
        {
            // Lazily stores an empty queryable, so report endpoints run against an empty set until
            // SetFilter or ClearFilter fills it.
            get
            {
                if(Session[nameof(PersonasReportes)] == null)
                {
                    Session[nameof(PersonasReportes)] = new List<Persona>().AsQueryable();
                }

                return (IQueryable<Persona>)Session[nameof(PersonasReportes)];
            }

            set
            {
                Session[nameof(PersonasReportes)] = value;
            }
        }

        /// <summary>
        /// Filtros que se han aplicado seleccionados por el usuario.
        /// </summary>
        public Dictionary<string, string> FiltrosReportes
        {
            // Keys are chart field names such as "Edad" or "Genero", and values are the selected
            // values. Each field can appear only once, because SetFilter ignores a field that is
            // already present.
            get
            {
                if(Session[nameof(FiltrosReportes)] == null)
                {
                    Session[nameof(FiltrosReportes)] = new Dictionary<string, string>();
                }

                return (Dictionary<string, string>)Session[nameof(FiltrosReportes)];
            }

            set
            {
                Session[nameof(FiltrosReportes)] = value;
            }
        }

        /// <summary>
        /// Ministries of the person being edited, kept in session like Seguimientos and matched by
        /// TempId.
        /// </summary>
        public List<LideresMinisterios> Ministerios
        {
            get
            {
                if (Session["Ministerios"] == null)
                {
                    Session["Ministerios"] = new List<LideresMinisterios>();
                }

                return (List<LideresMinisterios>)Session["Ministerios"];
            }

            set
            {
                Session["Ministerios"] = value;
            }
        }

        /// <summary>
        /// Builds the shared context first, because each repository receives that same instance.
        /// </summary>
        public PersonasController()
        {
            _PersonaService = new PersonasService();
            _departamentoService = new DepartamentoService();
            db = new EvdeNiaDlloEntities();
            seguimientoRepository = new SeguimientoRepository(db);
            ministeriosRepository = new Modelo.DAL.Ministerios.MinisteriosRepository(db);
            seguimientosPersonaRepository = new SeguimientosPersonaRepository(db);
        }
        public PersonasController(IPersonasService PersonaService)
        {
            _PersonaService = PersonaService;
        }

        public ViewResult Index()
        {
            return View();
        }

        /// <summary>
        /// The drop-down uses SeguimientoId as the value and Nombre as the text of each catalog
        /// entry.
        /// </summary>
        public ViewResult AgregarSeguimientos()
        {
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre");
            return View();
        }

        public ViewResult AgregarMinisterio()
        {
            ViewBag.MinisterioId = new SelectList(ministeriosRepository.GetAll(), "MinisterioId", "Nombre");
            return View();
        }

        /// <summary>
        /// First throws InvalidOperationException when no session item has this TempId.
        /// </summary>
        public ViewResult EditarMinisterio(Guid ministerioPersonaId)
        {
            // Items are looked up by TempId rather than a database key, because items added in
            // this session have not been saved yet.
            var ministerio = Ministerios.First(p => p.TempId == ministerioPersonaId);
            ViewBag.MinisterioId = new SelectList(ministeriosRepository.GetAll(), "MinisterioId", "Nombre", ministerio.MinisterioId);
            return View(ministerio);
        }
        /// <summary>
        /// Works like EditarMinisterio: it finds the session item by TempId and preselects its
        /// current follow-up type in the drop-down.
        /// </summary>
        public ViewResult EditarSeguimiento(Guid seguimientoPersonaId)
        {
            var seguimiento = Seguimientos.First(p => p.TempId == seguimientoPersonaId);
            ViewBag.SeguimientoId = new SelectList(seguimientoRepository.GetAll(), "SeguimientoId", "Nombre", seguimiento.SeguimientoId);
            return View(seguimiento);
        }

        [HttpPost]
        public ActionResult AgregarMinisterio(LideresMinisterios ministerio)
        {
            // Loads the related entity so the session item can show the ministry's name in the
            // grid before it is saved.
            ministerio.Ministerio = ministeriosRepository.GetByKey(ministerio.MinisterioId);
            // A new Guid becomes the item's key in the session list; later edit and delete calls
            // match on it.
            ministerio.TempId = Guid.NewGuid();
            Ministerios.Add(ministerio);
            // Redirecting to the GET action reloads the blank form, so a further ministry can be
            // added.
            return RedirectToAction("AgregarMinisterio");
        }

        [HttpPost]
        public ActionResult AgregarSeguimiento(SeguimientosPersona seguimiento)
        {
            // Resolves both references from their ids so the grid can show the follow-up name and
            // the person in charge.
            seguimiento.Seguimiento = seguimientoRepository.GetByKey(seguimiento.SeguimientoId);
            seguimiento.Encargado = _PersonaService.GetByKey(seguimiento.EncargadoId);
            seguimiento.TempId = Guid.NewGuid();
            Seguimientos.Add(seguimiento);
            return RedirectToAction("AgregarSeguimientos");
        }

        [HttpPost]
        public ActionResult EditarMinisterio(LideresMinisterios ministerio)
        {
            // Updates the session item in place; nothing reaches the database until Create or Edit
            // is posted.
            var ministerioEditar = Ministerios.FirstOrDefault(p => p.TempId == ministerio.TempId);
            if (ministerioEditar == null)
            {
                return InicioOnNotFound();
            }
            ministerioEditar.LiderGeneral = ministerio.LiderGeneral;
            ministerioEditar.MinisterioId = ministerio.MinisterioId;
            // Navigation properties are loaded again, so the grid shows the new ministry and
            // person and not the previous ones.
            ministerioEditar.Ministerio = ministeriosRepository.GetByKey(ministerio.MinisterioId);
            ministerioEditar.Persona = _PersonaService.GetByKey(ministerio.PersonaId);
            return RedirectToAction("AgregarMinisterio");
        }

        [HttpPost]
        public ActionResult EditarSeguimiento(SeguimientosPersona seguimiento)
        {
            // When the TempId is not in the session list, for example after the session has
            // expired, the user is sent to the start page.
            var seguimientoEditar = Seguimientos.FirstOrDefault(p => p.TempId == seguimiento.TempId);
            if (seguimientoEditar == null)
            {
                return InicioOnNotFound();
            }
            seguimientoEditar.SeguimientoId = seguimiento.SeguimientoId;
            seguimientoEditar.Observaciones = seguimiento.Observaciones;
            seguimientoEditar.EncargadoId = seguimiento.EncargadoId;
            // Reloads the navigation properties from the new ids, so the related entities stay in
            // step with SeguimientoId and EncargadoId.
            seguimientoEditar.Seguimiento = seguimientoRepository.GetByKey(seguimiento.SeguimientoId);
            seguimientoEditar.Encargado = _PersonaService.GetByKey(seguimiento.EncargadoId);
            seguimientoEditar.FechaSeguimiento = seguimiento.FechaSeguimiento;
            seguimientoEditar.Estado = seguimiento.Estado;
            return RedirectToAction("AgregarSeguimientos");
        }

        /// <summary>
        /// Método para devolver al cliente el archivo exportado por Kendo en base 64.
        /// </summary>
        /// <returns>Archivo generado.</returns>
        [HttpPost]
        public ActionResult Excel_Export_Save(string contentType, string base64, string fileName)
        {
            // Convert.FromBase64String throws FormatException when the posted content is not valid
            // Base64.
            var fileContents = Convert.FromBase64String(base64);

            // Tells the browser not to guess a content type other than the one the client sent.
            Response.AppendHeader("X-Content-Type-Options", "nosniff");

            if (string.IsNullOrEmpty(fileName))
            {
                // Without a file name, the response is still marked as a download, but it has no
                // suggested name.
                Response.AppendHeader("Content-Disposition", "attachment");
                return File(fileContents, contentType);
            }

            return File(fileContents, contentType, fileName);
        }

        [HttpPost]
        public void EliminarMinisterio(Guid ministerioPersonaId)
        {
            // Removes the first item with this TempId. List.Remove returns false when no item
            // matches and no ministry has a null entry.
            Ministerios.Remove(Ministerios.FirstOrDefault(s => s.TempId == ministerioPersonaId));
        }
        [HttpPost]
        public void EliminarSeguimiento(Guid seguimientoPersonaId)
        {
            Seguimientos.Remove(Seguimientos.FirstOrDefault(s => s.TempId == seguimientoPersonaId));
        }
        public ActionResult Dashboard()
        {
            return RedirectToAction("DashboardPersonas", "Dashboards");
        }
        /// <summary>
        /// Rebuilds the report set from all persons, then reapplies every filter except the removed
        /// one. For example, with filters {Edad:30, Genero:Masculino}, clearing Genero resets the
        /// set to all persons and applies only Edad = 30.
        /// </summary>
        public void ClearFilter(string field)
        {
            PersonasReportes = _PersonaService.GetAll();

            // auxFilters refers to the same dictionary object as the session value. Setting the
            // session value to null makes the getter create a new dictionary, so SetFilter below
            // does not see the old entries as already applied.
            var auxFilters = this.FiltrosReportes;
            auxFilters.Remove(field);
            this.FiltrosReportes = null;

            foreach(var filtro in auxFilters)
            {
                SetFilter(filtro.Key, filtro.Value);
            }
        }
        /// <summary>
        /// Adds one filter and narrows PersonasReportes by it. Filters stack, so each call filters
        /// the set left by the earlier ones, never the full list of persons.
        /// </summary>
        public void SetFilter(string field, string value)
        {
            var filtros = this.FiltrosReportes ?? new Dictionary<string, string>();

            // A field that is already filtered is ignored, and its value is not replaced. To
            // change a value, ClearFilter has to run first.
            if (filtros.ContainsKey(field))
            {
                return;
            }

            filtros.Add(field, value);

            // The filter is recorded before it is applied, so a value that fails to parse below,
            // such as a non-numeric Edad, stays in FiltrosReportes.
            FiltrosReportes = filtros;
            switch (field)
            {
                case "Edad":
                    int edad = Convert.ToInt32(value);
                    // ToList runs the stored query and filters in memory; the result is wrapped
                    // again with AsQueryable so the session keeps holding an IQueryable.
                    this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.Edad == edad).AsQueryable();
                    break;
                case "Perfil":
                    // Maps the chart labels to the enum names stored in Perfil. For example,
                    // "Líderes" becomes PerfilesMiembros.Lider.ToString(). Any other label is
                    // compared as it stands.
                    switch (value)
                    {
                        case "Líderes":
                            value = PerfilesMiembros.Lider.ToString();
                            break;
                        case "Nuevos":
                            value = PerfilesMiembros.Nuevo.ToString();
                            break;
                        case "Asistentes":
                            value = PerfilesMiembros.Asistente.ToString();
                            break;
                        default:
                            break;
                    }
                    this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.Perfil == value).AsQueryable();
                    break;
                case "Historico":
                    // Keeps persons who joined in the same year and month as the selected date;
                    // the day and time are ignored. Persons with no FechaIngreso are dropped.
                    DateTime date = DateTime.Parse(value);
                    this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.FechaIngreso.HasValue && p.FechaIngreso.Value.Year == date.Year && p.FechaIngreso.Value.Month == date.Month).AsQueryable();
                    break;
                case "Genero":
                    // Any value other than exactly "Masculino" selects women.
                    if (value == "Masculino")
                        this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.Masculino == true).AsQueryable();
                    else
                        this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.Masculino == false).AsQueryable();
                    break;
                // Two chart names lead to the same neighbourhood filter, which compares Barrio
                // exactly.
                case "Distribución Barrio":
                case "Cantidad por Barrio":
                    this.PersonasReportes = this.PersonasReportes.ToList().Where(p => p.Barrio == value).AsQueryable();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Obtiene el listado de todos los miembros para mostrar en el grid.
        /// </summary>
        /// <returns>Lista de personas</returns>
        public ActionResult GetPersonas([DataSourceRequest] DataSourceRequest request)
        {
            // Reads every person from the service, not the filtered report set. The grid request
            // then applies its own paging, sorting and filtering.
            return _PersonaService.GetAll().ToContentResult(request);
        }

        /// <summary>
        /// Obtiene el listado de cumpleaños de las personas.
        /// </summary>
        /// <returns>Lista de miembros</returns>
        public ActionResult GetPersonasCumpleanios([DataSourceRequest] DataSourceRequest request)
        {
            // Takes the current month and the next one. For example, in May inicio = 5 and hasta =
            // 6, so birthdays in May or June match.
            var fecha = DateTime.Now;
            var inicio = fecha.Month;
            fecha = DateTime.Now;
            fecha = fecha.AddMonths(1);
            int hasta = fecha.Month;

            // In December inicio = 12 and hasta = 1. The first test then fails, so the second
            // branch handles the year wrap and matches months ≥ 12 or ≤ 1.
            return PersonasReportes.Where(p => (p.FechaNacimiento.Month >= inicio && p.FechaNacimiento.Month <= hasta)
                    || (hasta < inicio && (p.FechaNacimiento.Month >= inicio || p.FechaNacimiento.Month <= hasta))).ToList()
                .OrderBy(p => p.EdadToCumple).AsQueryable().ToContentResult(request);
        }

        /// <summary>
        /// Returns the pending follow-ups of persons in the current report set who are still
        /// flagged EnSeguimiento, with the nearest FechaSeguimiento first.
        /// </summary>
        private IQueryable<SeguimientosPersona> GetPendientes()
        {
            var estado = EstadosSeguimientos.Pendiente.ToString();

            // The report set may be an in-memory sequence, so its ids are gathered into a list
            // first. The Contains call below can then be sent to the database query.
            List<int> idsPersonas = PersonasReportes.Select(p => p.PersonaId).ToList();

            // Include loads the person in charge, the person and the follow-up type in the same
            // query, so the grid has their data.
            return seguimientosPersonaRepository.GetAll()
                .Include(s => s.Encargado)
                .Include(s => s.Persona)
                .Include(s => s.Seguimiento)
                .Where(p => p.Estado == estado && p.Persona.EnSeguimiento && idsPersonas.Contains(p.PersonaId))
                .OrderBy(p => p.FechaSeguimiento);
        }

        /// <summary>
        /// Obtiene los seguimientos pendientes
        /// </summary>
        public ActionResult GetSeguimientosPendientes([DataSourceRequest] DataSourceRequest request)
        {
            return GetPendientes().ToContentResult(request);
        }

        /// <summary>
        /// Obtiene el listado de todos los miembros para mostrar en el Json.
        /// </summary>
        /// <returns>Lista de personas</returns>
        public async Task<ActionResult> GetPersonasJson()
        {
            // Loads all persons asynchronously, then projects them into new Persona objects with
            // only their id, names and identification, which keeps the JSON small.
            var lista = await _PersonaService.GetAll().ToListAsync();

            var personas = lista.Select(p => new Persona()
            {
                PersonaId = p.PersonaId,
                Apellidos = p.Apellidos,
                Nombre = p.Nombre,
                Identificacion = p.Identificacion
            });
            return Json(personas, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Obtiene los departamentos del país
        /// </summary>
        /// <returns>Lista de departamentos</returns>
        public ActionResult GetDepartamentos()
        {
            return Json(_departamentoService.GetAll(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Obtiene los lideres asignados en la iglesia.
        /// </summary>
        /// <returns>Lista de líderes</returns>
        public ActionResult GetLideres()
        {
            var perfil = PerfilesMiembros.Lider.ToString();
            // Filters all persons on the enum name of the leader profile, not the filtered report
            // set.
            return Json(_PersonaService.GetAll().Where(p => p.Perfil == perfil), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPersonasByPerfil(string perfil)
        {
            // Ignoring reference loops lets Newtonsoft serialize entities whose navigation
            // properties point back to each other.
            var serializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
            // Filters the current report set, not all persons, and returns the JSON as plain
            // content.
            var json = JsonConvert.SerializeObject(this.PersonasReportes.Where(p => p.Perfil == perfil), serializerSettings);

            return Content(json);
        }

        public ActionResult GetSeguimientosByPersona([DataSourceRequest] DataSourceRequest request, int personaId)
        {
            // Returns the session list of follow-ups being edited; personaId is not used by the
            // query.
            return Seguimientos.AsQueryable().ToContentResult(request);
        }

        public ActionResult GetMinisteriosByPersona([DataSourceRequest] DataSourceRequest request, int personaId)
        {
            return Ministerios.AsQueryable().ToContentResult(request);
        }

        public ActionResult GetHistoricoIngresoPersonas()
        {
            // Covers entries from eleven months ago until now. Groups are keyed by the full
            // FechaIngreso value and Perfil, so entries on different days of one month form
            // separate groups.
            var date = DateTime.Now.AddMonths(-11);

            var query = (PersonasReportes.Where(p => p.FechaIngreso >= date).GroupBy(n => new { n.FechaIngreso, n.Perfil }).Select(g => new { date = g.Key.FechaIngreso, perfil = g.Key.Perfil, value = g.Count() }));
            return Json(query, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPersonasBarrios()
        {
            // The count is taken once and used as the denominator for every group. For example, 10
            // of 40 persons in one barrio gives percentage 25.0, total 40 and count 10.
            int count = PersonasReportes.Count();
            // Empty or null neighbourhood names are labelled "Sin asignar".
            var query = (PersonasReportes.GroupBy(n => n.Barrio).Select(g => new { barrio = string.IsNullOrEmpty(g.Key) ? "Sin asignar" : g.Key, percentage = ((double)g.Count() / count) * 100.0, total = count, count = g.Count() }));
            return Json(query, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Obtiene los barrios para un texto determinado.
        /// </summary>
        /// <param name="text">Texto a buscar.</param>
        /// <returns>Nombre de los barrios encontrados.</returns>
        public ActionResult GetBarrios(string text)
        {
            // Searches neighbourhood names across all persons for the given text and returns at
            // most 100 distinct names, for an autocomplete.
            return Json(_PersonaService.GetAll().Where(b => b.Barrio.Contains(text)).Select(p => p.Barrio).Distinct().Take(100).ToList(), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPersonasSeguimientoReport()
        {
            var estado = EstadosSeguimientos.Pendiente.ToString();
            // Counts pending follow-ups for each follow-up type, named after the first item of
            // each group. It reads the repository directly, so the report filters do not apply.
            var query = (seguimientosPersonaRepository.GetAll("Seguimiento").Where(s => s.Estado == estado).GroupBy(s => s.SeguimientoId).Select(g => new { seguimiento = g.FirstOrDefault().Seguimiento.Nombre, count = g.Count() }));
            return Json(query, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPersonasEdades()
        {
            // The set is loaded into memory with ToList before grouping by Edad.
            var query = PersonasReportes.ToList().GroupBy(p => p.Edad).Select(g => new { edad = g.Key, cantidad = g.Count() });
            return Json(query, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetDistribucionPersonasGeneros()
        {
            int total = PersonasReportes.Count();
            // Gives each gender as a share of the report set. For example, 3 men out of 4 gives
            // Masculino = 75.0 and Femenino = 25.0.
            var query = (PersonasReportes.GroupBy(n => n.Masculino).Select(g => new { genero = g.Key ? "Masculino" : "Femenino", value = ((double)g.Count() / total) * 100.0 }));
            return Json(query, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Enum.TryParse checks that the requested profile exists; on failure the user is sent back
        /// to Index with an error message.
        /// </summary>
        public ActionResult Create(string Perfil)
        {

            PerfilesMiembros parsed;
            bool parseResult = (Enum.TryParse(Perfil, out parsed));
            if (!parseResult)
            {
                MostrarMensaje("Tipo de perfil no válido", TipoMensaje.Error);
                return RedirectToAction("Index");
            }

            var esLider = Perfil == PerfilesMiembros.Lider.ToString();

            // Clears the session lists, so follow-ups or ministries left over from an earlier form
            // are not saved with the new person.
            Seguimientos = new List<SeguimientosPersona>();
            Ministerios = new List<LideresMinisterios>();
            // Leaders start as converted, only the new-member profile starts in follow-up, and the
            // birth date starts thirty years back as a default the user can edit.
            return View(new Persona()
            {
                Perfil = Perfil,
                Convertido = esLider,
                EnSeguimiento = Perfil == PerfilesMiembros.Nuevo.ToString(),
                FechaIngreso = DateTime.Now,
                FechaRegistro = DateTime.Now,
                FechaNacimiento = DateTime.Now.AddYears(-30)
            });
        }

        public PartialViewResult SeleccionarPerfil()
        {
            return PartialView();
        }

        [HttpPost]
        public ActionResult Create(Persona entity)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return View(entity);
                }

                // The person and both session lists are passed in a single call. On success the
                // user is redirected; on an exception the message is shown and the form is
                // returned with the posted data.
                _PersonaService.Create(entity, Seguimientos, Ministerios);
                MostrarMensaje("Se insertó el registro correctamente.", TipoMensaje.Success);
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                MostrarMensaje($"Error: {ex.Message}", TipoMensaje.Error);
            }

            return View(entity);
        }

        public ViewResult Details(int PersonaId)
        {

            return View(_PersonaService.GetByKey(PersonaId));
        }

        /// <summary>
        /// Loads the person and their stored follow-ups and ministries into the session lists, so
        /// the same add, edit and delete actions used by Create work here too.
        /// </summary>
        public ActionResult Edit(int PersonaId)
        {
            var persona = _PersonaService.GetByKey(PersonaId);

            if (persona == null)
            {
                return InicioOnNotFound();
            }

            // Despite its name, seguimientosConsultados holds the person's ministries, not
            // follow-ups.
            var seguimientos = _PersonaService.GetSeguimientos(PersonaId).ToList();
            var seguimientosConsultados = _PersonaService.GetMinisterios(PersonaId).ToList();

            if (seguimientos.Any())
            {
                // Stored rows get new TempIds because the session actions find items only by
                // TempId.
                foreach (var seguimiento in seguimientos)
                {
                    seguimiento.TempId = Guid.NewGuid();
                }
            }

            if(seguimientosConsultados.Any())
            {
                foreach (var seguimiento in seguimientosConsultados)
                {
                    seguimiento.TempId = Guid.NewGuid();
                }
            }

            // The "on" strings mirror the value an HTML checkbox posts, so the view shows these
            // flags as checked.
            if(persona.Convertido)
            {
                persona.ConvertidoStr = "on";
            }

            if (persona.EnSeguimiento)
            {
                persona.EnSeguimientoStr = "on";
            }

            if(persona.Masculino)
            {
                persona.MasculinoStr = "on";
            }

            if(persona.Bautizado)
            {
                persona.BautizadoStr = "on";
            }

            // The session lists are replaced only after a successful load, so Edit POST saves
            // these lists together with the person.
            Seguimientos = seguimientos;
            Ministerios = seguimientosConsultados;
            return View(persona);
        }

        [HttpPost]
        public ActionResult Edit(Persona entity)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // When the model is invalid, the session lists stay untouched and the form is
                    // shown again with the posted person.
                    _PersonaService.Edit(entity, Seguimientos, Ministerios);
                    MostrarMensaje("El registro se guardó correctamente.", TipoMensaje.Success);
                    return RedirectToAction("Index");
                }
                catch (Exception ex)
                {
                    MostrarMensaje($"Error: {ex.Message}", TipoMensaje.Error);
                }
            }

            return View(entity);
        }

        public ActionResult Delete(int PersonaId)
        {
            var persona = _PersonaService.GetByKey(PersonaId);
            if (persona == null)
            {
                return InicioOnNotFound();
            }

            return View(persona);
        }

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int PersonaId)
        {
            try
            {
                // On failure the exception is shown and the user returns to the confirmation page
                // for the same PersonaId, not to Index.
                _PersonaService.Delete(PersonaId);
                MostrarMensaje("Registro eliminado correctamente.", TipoMensaje.Success);
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                MostrarMensaje(ex);
                return RedirectToAction("Delete", new { PersonaId = PersonaId });
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the context also ends the repositories built on it, so they must not be
            // used after the controller is disposed.
            if (disposing && db != null)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
