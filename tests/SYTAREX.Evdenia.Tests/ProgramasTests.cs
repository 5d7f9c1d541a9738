/*
 * Integration tests for the church's training programmes, run against the real database. Crear
 * stores a programme with its coordinator, levels and subjects in one context, and Tablero reads
 * them back as a compact ordered string that several tests compare. The board tests follow a fixed
 * call order: ProgramasController.Index first, then the level and subject API controllers held in
 * fields (or the lists GetColumns returns), and finally Create or Edit, whose saved result is
 * checked. Other tests drive the level, prerequisite, person and programme API controllers through
 * create, list, edit and delete.
 */
using KanbanBoardWithSignalRAngularJSSol.Models;
using Newtonsoft.Json.Linq;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using SYTAREX.Evdenia.Web.Controllers.Capacitaciones;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Tests in the Database collection share one DatabaseFixture instance, and xUnit does not run
    /// them in parallel with each other, so they don't interleave on the shared database.
    /// </summary>
    [Collection("Database")]
    public class ProgramasTests
    {
        private readonly DatabaseFixture db;
        /// <summary>
        /// xUnit builds a new instance for each test, so these two API controllers start fresh
        /// every time and are shared only by that test's own AddNivel, AddMateria and edit calls.
        /// </summary>
        private readonly NivelApiController nivelApi = new NivelApiController { Request = new HttpRequestMessage() };
        private readonly MateriaApiController materiaApi = new MateriaApiController { Request = new HttpRequestMessage() };

        public ProgramasTests(DatabaseFixture db)
        {
            this.db = db;
            // Runs before every test because xUnit constructs the class for each one, so each test
            // starts signed in; db.IglesiaId is the church every row stored here belongs to.
            db.SignIn();
        }

        /// <summary>A programme of the church with a new coordinator and the given levels ("N1:M1,M2"), stored directly.</summary>
        private Programa Crear(params string[] niveles)
        {
            // Twelve hex characters from a new Guid serve as both the person's and the programme's
            // name.
            var nombre = Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var ctx = new EvdeNiaDlloEntities())
            {
                var persona = new Persona { Nombre = nombre, Apellidos = "Prueba", FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId };
                var programa = ctx.Programas.Add(new Programa { Nombre = nombre, IglesiaId = db.IglesiaId, Coordinador = new Coordinador { Persona = persona } });
                // Each argument has the form "level:subject,subject", and the colon is required
                // because Split(':')[1] is read. Orden counts from 1 in argument order, so
                // Crear("N1:M1,M2", "N2:M3") gives N1 order 1 with M1=1 and M2=2, and N2 order 2
                // with M3=1. With no arguments the programme has no levels.
                programa.Niveles = niveles.Select((n, i) => new Nivel
                {
                    Nombre = n.Split(':')[0], Orden = i + 1,
                    Materias = n.Split(':')[1].Split(',').Select((m, j) => new Materia { Nombre = m, Orden = j + 1 }).ToList()
                }).ToList();
                // One SaveChanges stores the person, coordinator, programme, levels and subjects.
                // The returned entity then carries the generated ids (ProgramaId, CoordinadorId,
                // each MateriaId), which tests read after this context is disposed.
                ctx.SaveChanges();
                return programa;
            }
        }

        /// <summary>The stored levels and subjects in their order, as "1N1:1M1,2M2|2N2:...".</summary>
        private static string Tablero(int programaId)
        {
            // ToList runs the query with the subjects included, so the ordering and string
            // building happen in memory. Each level becomes Orden+Nombre, then ':' and its
            // subjects as Orden+Nombre joined by commas, and levels are joined by '|'; the Crear
            // example above reads "1N1:1M1,2M2|2N2:1M3".
            using (var ctx = new EvdeNiaDlloEntities())
                return string.Join("|", ctx.Niveles.Include("Materias").Where(n => n.ProgramaId == programaId).ToList().OrderBy(n => n.Orden)
                    .Select(n => n.Orden + n.Nombre + ":" + string.Join(",", n.Materias.OrderBy(m => m.Orden).Select(m => m.Orden + m.Nombre))));
        }

        /// <summary>
        /// Sends orden 0 with the given programaId; the Create test passes 0 because its programme
        /// is only created after the board is filled.
        /// </summary>
        private void AddNivel(string nombre, int programaId)
        {
            nivelApi.AddNivel(JObject.FromObject(new { orden = 0, nombre, programaId }));
        }

        /// <summary>
        /// columnId picks the board column the subject is added to; the expected strings show
        /// columns 1 and 2 ending up as the first and second level, in the order they were added.
        /// </summary>
        private void AddMateria(int columnId, string nombre)
        {
            materiaApi.AddMateria(JObject.FromObject(new { ColumnId = columnId, Name = nombre }));
        }

        [Fact]
        public void Create_GuardaLosNivelesYMateriasDelTableroEnSuOrden()
        {
            // An empty programme is stored only to obtain a saved coordinator for the new one.
            var coordinadorId = Crear().CoordinadorId;
            var nombre = Guid.NewGuid().ToString("N");
            // Index comes first, and the level and subject calls after it build the board that
            // Create then saves. The expected string checks that levels and subjects come out
            // ordered 1, 2 in the order they were added.
            db.Controller(new ProgramasController()).Index();
            AddNivel("N1", 0); AddMateria(1, "M1"); AddMateria(1, "M2");
            AddNivel("N2", 0); AddMateria(2, "M3"); AddMateria(2, "M4");

            db.Controller(new ProgramasController()).Create(new Programa { Nombre = nombre, CoordinadorId = coordinadorId });

            using (var ctx = new EvdeNiaDlloEntities())
            {
                var programa = ctx.Programas.Single(p => p.Nombre == nombre);
                // The new programme is given no IglesiaId, so this expects Create to fill in the
                // signed-in church.
                Assert.Equal(db.IglesiaId, programa.IglesiaId);
                Assert.Equal("1N1:1M1,2M2|2N2:1M3,2M4", Tablero(programa.ProgramaId));
            }
        }

        [Fact]
        public async Task Edit_GuardaLoQueMuestraElTablero()
        {
            var programa = Crear("N1:M1,M2", "N2:M3");
            db.Controller(new ProgramasController()).Index();
            // The returned columns are not used here. After this call the edits below address the
            // stored levels as columns 1 (N1) and 2 (N2), and the subjects by their place: 1 for
            // M1 and 2 for M2.
            new BoardRepository().GetColumns(programa.ProgramaId);
            nivelApi.EditNivel(new Column { Id = 1, Name = "N1b" });
            materiaApi.EditMateria(new KanbanBoardWithSignalRAngularJSSol.Models.Task { ColumnId = 1, Id = 1, Name = "M1b" });
            // After these steps column 1 holds M1b, M5 is added third and M2 is removed, and N2
            // with M3 is gone. The expected "1N1b:1M1b,3M5" shows that M5 keeps order 3 rather
            // than being renumbered.
            AddMateria(1, "M5");
            materiaApi.RemoveMateria(JObject.FromObject(new { columnId = 1, materiaId = 2 }));
            nivelApi.RemoveNivel(JObject.FromObject(new { columnId = 2 }));

            await db.Controller(new ProgramasController()).Edit(new Programa { ProgramaId = programa.ProgramaId, Nombre = programa.Nombre + "b", CoordinadorId = programa.CoordinadorId });

            Assert.Equal("1N1b:1M1b,3M5", Tablero(programa.ProgramaId));
            using (var ctx = new EvdeNiaDlloEntities())
            {
                Assert.Equal(programa.Nombre + "b", ctx.Programas.Find(programa.ProgramaId).Nombre);
                // programa still holds the names from Crear, so this picks the ids of M2 and M3
                // but not of the renamed M1; those two rows must be gone from the database.
                var viejas = programa.Niveles.SelectMany(n => n.Materias).Where(m => m.Nombre != "M1").Select(m => m.MateriaId).ToList();
                Assert.False(ctx.Materias.Any(m => viejas.Contains(m.MateriaId)));
            }
        }

        [Fact]
        public async Task Edit_GuardaUnaMateriaMovidaDeNivel()
        {
            var programa = Crear("N1:M1,M2", "N2:M3");
            db.Controller(new ProgramasController()).Index();
            var columnas = new BoardRepository().GetColumns(programa.ProgramaId);
            // The lists returned by GetColumns are changed directly, with no API call, and the
            // assertion below expects Edit to save the move, so the test relies on Edit seeing
            // these same objects.
            var movida = columnas[0].Tasks.Single(t => t.Name == "M2");
            columnas[0].Tasks.Remove(movida);
            movida.ColumnId = 2;
            // Id 2 is the subject's new place in column 2, after M3; the stored result gives M2
            // order 2 under N2.
            movida.Id = 2;
            columnas[1].Tasks.Add(movida);

            await db.Controller(new ProgramasController()).Edit(new Programa { ProgramaId = programa.ProgramaId, Nombre = programa.Nombre, CoordinadorId = programa.CoordinadorId });

            Assert.Equal("1N1:1M1|2N2:1M3,2M2", Tablero(programa.ProgramaId));
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal("M2", ctx.Materias.Find(movida.MateriaId).Nombre);
        }

        [Fact]
        public void Personas_Delete_RechazaAlCoordinadorYElProgramaQueda()
        {
            var programa = Crear("N1:M1");
            var controller = db.Controller(new PersonasController());
            // Deleting the person who coordinates a programme is refused. The controller redirects
            // back to the Delete action with a message naming Coordinadores, and the programme's
            // board is unchanged.
            Assert.Equal("Delete", ((System.Web.Mvc.RedirectToRouteResult)controller.DeleteConfirmed(programa.Coordinador.PersonaId)).RouteValues["action"]);
            Assert.Contains("Coordinadores", DatabaseFixture.Mensaje(controller));
            Assert.Equal("1N1:1M1", Tablero(programa.ProgramaId));
        }

        [Fact]
        public void Niveles_SeCreanListanOrdenanPaginanEditanYEliminan()
        {
            var programaId = Crear().ProgramaId;
            foreach (var nombre in new[] { "B", "C", "A" })
                db.Controller(new NivelesController()).Create(new Nivel { Nombre = nombre, ProgramaId = programaId });

            // With one row per page, page 2 of the three names holds B whether they sort A,B,C or
            // C,B,A, and that row is the one edited and deleted below.
            var index = db.Controller(new NivelesController()).Index(2, 1, "Nombre", true, programaId);
            var nivel = Assert.Single((List<Nivel>)index.ViewBag.Entities);
            Assert.Equal("B", nivel.Nombre);
            Assert.Equal(5, ((List<Tuple<string, bool, int>>)index.ViewBag.PaginationData).Count);

            // Renaming B to D leaves three levels. Nombres sorts alphabetically, so "A,C,D" does
            // not depend on creation order.
            db.Controller(new NivelesController()).Edit(new Nivel { NivelId = nivel.NivelId, Nombre = "D", ProgramaId = programaId });
            Assert.Equal("A,C,D", Nombres(programaId));
            db.Controller(new NivelesController()).DeleteConfirmed(nivel.NivelId);
            Assert.Equal("A,C", Nombres(programaId));

            var rechazado = db.Controller(new NivelesController());
            // A model error makes Create show its form again, and the view must still get the
            // programme in ViewBag.Programa.
            rechazado.ModelState.AddModelError("Nombre", "El campo es requerido.");
            Assert.NotNull(((System.Web.Mvc.ViewResult)rechazado.Create(new Nivel { ProgramaId = programaId })).ViewBag.Programa);
        }

        private static string Nombres(int programaId)
        {
            using (var ctx = new EvdeNiaDlloEntities())
                return string.Join(",", ctx.Niveles.Where(n => n.ProgramaId == programaId).Select(n => n.Nombre).OrderBy(n => n));
        }

        [Fact]
        public void Prerrequisitos_SeCreanFiltranOrdenanEditanYEliminan()
        {
            // One level with M1, M2 and M3; the array keeps their ids in the order Crear added
            // them.
            var materias = Crear("N1:M1,M2,M3").Niveles.Single().Materias.Select(m => m.MateriaId).ToArray();
            db.Controller(new PrerrequisitosController()).Create(new Prerrequisito { MateriaId = materias[1], MateriaPrerrequisitoId = materias[0] });
            db.Controller(new PrerrequisitosController()).Create(new Prerrequisito { MateriaId = materias[2], MateriaPrerrequisitoId = materias[0] });

            // Two prerequisite rows share M1 as their requirement, and filtering by it matches
            // both. With one row per page, the test expects the first page, sorted on MateriaId,
            // to hold M3's row.
            var porPrevia = (List<Prerrequisito>)db.Controller(new PrerrequisitosController()).Index(1, 1, "MateriaId", true, materias[0], null).ViewBag.Entities;
            Assert.Equal(materias[2], Assert.Single(porPrevia).MateriaId);
            // With every paging and sort argument null, this filters only by subject M2. Its
            // single row is the M1 requirement, which is then changed to M3 and deleted.
            var porMateria = (List<Prerrequisito>)db.Controller(new PrerrequisitosController()).Index(null, null, null, null, null, materias[1]).ViewBag.Entities;
            var prerrequisito = Assert.Single(porMateria);

            db.Controller(new PrerrequisitosController()).Edit(new Prerrequisito { PrerrequisitoId = prerrequisito.PrerrequisitoId, MateriaId = materias[1], MateriaPrerrequisitoId = materias[2] });
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(materias[2], ctx.Set<Prerrequisito>().Find(prerrequisito.PrerrequisitoId).MateriaPrerrequisitoId);
            db.Controller(new PrerrequisitosController()).DeleteConfirmed(prerrequisito.PrerrequisitoId);
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Null(ctx.Set<Prerrequisito>().Find(prerrequisito.PrerrequisitoId));
        }

        [Fact]
        public async Task ProgramasApi_ListaBuscaCreaModificaYElimina()
        {
            var existente = Crear();
            // Every call gets a new controller with a request and an HttpConfiguration, so no call
            // sees controller state left by an earlier one.
            Func<ProgramasApiController> api = () => new ProgramasApiController { Request = new HttpRequestMessage(), Configuration = new HttpConfiguration() };
            var programa = new Programa { Nombre = Guid.NewGuid().ToString("N"), CoordinadorId = existente.CoordinadorId, IglesiaId = db.IglesiaId };

            var creado = Assert.IsType<CreatedAtRouteNegotiatedContentResult<Programa>>(await api().PostPrograma(programa));
            Assert.Equal("DefaultApi", creado.RouteName);
            // The id is read from the object that was posted, so the test expects PostPrograma to
            // fill ProgramaId on it.
            Assert.Equal(programa.ProgramaId, creado.RouteValues["id"]);
            Assert.Contains(api().GetProgramas().ToList(), p => p.ProgramaId == programa.ProgramaId);
            Assert.IsType<NotFoundResult>(await api().GetPrograma(-1));
            // The body's ProgramaId belongs to the new programme, not to existente, so the
            // mismatched id in the route is refused with BadRequest.
            Assert.IsType<BadRequestResult>(await api().PutPrograma(existente.ProgramaId, programa));
            programa.Nombre += "b";
            // With matching ids the update answers with a bare status code, and the new name is
            // then read back through GetPrograma.
            Assert.IsType<StatusCodeResult>(await api().PutPrograma(programa.ProgramaId, programa));
            Assert.Equal(programa.Nombre, Assert.IsType<OkNegotiatedContentResult<Programa>>(await api().GetPrograma(programa.ProgramaId)).Content.Nombre);

            // DeletePrograma answers Ok with the programme, and the row must then be absent when
            // read through a new context.
            Assert.IsType<OkNegotiatedContentResult<Programa>>(await api().DeletePrograma(programa.ProgramaId));
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Null(ctx.Programas.Find(programa.ProgramaId));
        }
    }
}
