/*
 * Tests the controllers for cell attendances, attendance details and cell responsibles against the
 * test database. Each test creates, lists, edits and deletes through controller actions and checks
 * the rows with a fresh EvdeNiaDlloEntities context. The constructor signs in through the shared
 * DatabaseFixture, which gives each sign-in a new church. It then saves one Persona and one
 * Municipio under random names, and NuevaCelula and NuevaAsistencia insert further rows straight
 * into the database, so each test starts from rows only it knows. Every controller is passed
 * through db.Controller so that it runs on the signed-in request.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Classes in this collection share one DatabaseFixture, whose schema is built once, and xUnit
    /// runs them one after another. This matters because SignIn sets the static
    /// HttpContext.Current.
    /// </summary>
    [Collection("Database")]
    public class CelulasTests
    {
        private readonly DatabaseFixture db;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own person and
        /// municipality ids.
        /// </summary>
        private readonly int persona, municipio;

        public CelulasTests(DatabaseFixture db)
        {
            this.db = db;
            // SignIn has to come first: it sets db.IglesiaId, which the Persona below is saved
            // under.
            db.SignIn();
            // The first 20 of the GUID's 32 hex digits. The same name serves the municipality,
            // department, country and person, and it is new on every run.
            var nombre = Guid.NewGuid().ToString("N").Substring(0, 20);
            using (var ctx = new EvdeNiaDlloEntities())
            {
                // Adding the Municipio also adds the Departamento and Paise it points to, so one
                // SaveChanges stores all three.
                var m = new Municipio { Nombre = nombre, Departamento = new Departamento { Nombre = nombre, Paise = new Paise { Nombre = nombre } } };
                var p = new Persona { Nombre = nombre, Apellidos = nombre, FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Today, IglesiaId = db.IglesiaId };
                ctx.Municipios.Add(m);
                ctx.Personas.Add(p);
                ctx.SaveChanges();
                // EF fills the generated keys during SaveChanges, so the ids can only be read
                // after it.
                persona = p.PersonaId;
                municipio = m.MunicipioId;
            }
        }

        /// <summary>
        /// Saves a cell in the signed-in church and the constructor's municipality, and returns its
        /// generated id.
        /// </summary>
        private int NuevaCelula()
        {
            using (var ctx = new EvdeNiaDlloEntities())
            {
                var celula = new Celula { IglesiaId = db.IglesiaId, MunicipioId = municipio, Nombre = Guid.NewGuid().ToString("N").Substring(0, 20) };
                ctx.Celulas.Add(celula);
                ctx.SaveChanges();
                return celula.CelulaId;
            }
        }

        /// <summary>
        /// The date is a parameter so that a test can set the order of the rows it sorts by.
        /// </summary>
        private int NuevaAsistencia(int celula, DateTime fecha)
        {
            using (var ctx = new EvdeNiaDlloEntities())
            {
                var asistencia = new AsistenciasCelula { CelulaId = celula, Fecha = fecha, Tema = "Tema" };
                ctx.AsistenciasCelulas.Add(asistencia);
                ctx.SaveChanges();
                return asistencia.AsistenciasCelulaId;
            }
        }

        [Fact]
        public void AsistenciaSeCreaFiltraEditaYElimina()
        {
            // The attendance given to the other cell is a row that the cell filter in Index must
            // leave out.
            int celula = NuevaCelula(), otra = NuevaCelula();
            NuevaAsistencia(otra, DateTime.Today);
            var tema = Guid.NewGuid().ToString("N");
            // A redirect means the model passed validation and was saved; an invalid model would
            // give back the form view.
            Assert.IsType<RedirectToRouteResult>(db.Controller(new AsistenciasCelulasController()).Create(new AsistenciasCelula { CelulaId = celula, Fecha = DateTime.Today, Tema = tema, ExpositorId = persona }));
            // The fifth argument is the cell whose attendances are listed, as the next check
            // shows.
            var index = db.Controller(new AsistenciasCelulasController()).Index(null, null, null, null, celula, null);
            // The cast assumes the action stores a List in ViewBag.Entities; any other type throws
            // InvalidCastException.
            var filas = (List<AsistenciasCelula>)index.ViewBag.Entities;
            Assert.All(filas, x => Assert.Equal(celula, x.CelulaId));
            // The GUID topic picks out the created row; Single fails if it is missing or saved
            // twice.
            var id = filas.Single(x => x.Tema == tema).AsistenciasCelulaId;

            // The edit moves the attendance to the other cell and renames its topic; only the
            // topic is checked.
            db.Controller(new AsistenciasCelulasController()).Edit(new AsistenciasCelula { AsistenciasCelulaId = id, CelulaId = otra, Fecha = DateTime.Today, Tema = "Editado" });
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal("Editado", ctx.AsistenciasCelulas.Single(x => x.AsistenciasCelulaId == id).Tema);

            // DeleteConfirmed is the POST of the delete. The check uses a new context so that
            // nothing cached by the controller hides the result.
            db.Controller(new AsistenciasCelulasController()).DeleteConfirmed(id);
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.False(ctx.AsistenciasCelulas.Any(x => x.AsistenciasCelulaId == id));
        }

        [Fact]
        public void DetalleDeAsistenciaSeCreaFiltraEditaYElimina()
        {
            var asistencia = NuevaAsistencia(NuevaCelula(), DateTime.Today);
            Assert.IsType<RedirectToRouteResult>(db.Controller(new DetallesAsistenciasCelulasController()).Create(new DetallesAsistenciasCelula { AsistenciasCelulaId = asistencia, PersonaId = persona, PrimeraVez = true }));
            var index = db.Controller(new DetallesAsistenciasCelulasController()).Index(null, null, null, null, asistencia, null);
            // The attendance is new, so the list must hold exactly this one detail before the
            // second is added.
            var id = ((List<DetallesAsistenciasCelula>)index.ViewBag.Entities).Single().DetallesAsistenciasCelulaId;
            // Sorted before paging: the later detail, not a first visit, comes first.
            db.Controller(new DetallesAsistenciasCelulasController()).Create(new DetallesAsistenciasCelula { AsistenciasCelulaId = asistencia, PersonaId = persona, PrimeraVez = false });
            // The second argument is 1 and the list is sorted by PrimeraVez. False orders before
            // true, so the single row left must be the later, non-first-visit detail. Single also
            // fails if the list was not cut to one row.
            Assert.False(((List<DetallesAsistenciasCelula>)db.Controller(new DetallesAsistenciasCelulasController()).Index(null, 1, "PrimeraVez", null, asistencia, null).ViewBag.Entities).Single().PrimeraVez);
            var rechazado = db.Controller(new DetallesAsistenciasCelulasController());
            // Adding a model error before Edit makes the action take its invalid path, as if the
            // form had been posted without a person.
            rechazado.ModelState.AddModelError("PersonaId", "El campo es requerido.");
            // The cast to ViewResult throws if the action redirects; ViewBag.Persona must be
            // filled so the redrawn form has its person list.
            Assert.NotNull(((ViewResult)rechazado.Edit(new DetallesAsistenciasCelula { DetallesAsistenciasCelulaId = id })).ViewBag.Persona);

            db.Controller(new DetallesAsistenciasCelulasController()).Edit(new DetallesAsistenciasCelula { DetallesAsistenciasCelulaId = id, AsistenciasCelulaId = asistencia, PersonaId = persona, PrimeraVez = false });
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.False(ctx.DetallesAsistenciasCelulas.Single(x => x.DetallesAsistenciasCelulaId == id).PrimeraVez);

            db.Controller(new DetallesAsistenciasCelulasController()).DeleteConfirmed(id);
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.False(ctx.DetallesAsistenciasCelulas.Any(x => x.DetallesAsistenciasCelulaId == id));
        }

        [Fact]
        public void ResponsableSeCreaEditaConSuCelulaYElimina()
        {
            int celula = NuevaCelula(), otra = NuevaCelula();
            // The cell was just made, so its only responsible is the one created here, and its id
            // can be read back by CelulaId.
            Assert.IsType<RedirectToRouteResult>(db.Controller(new ResponsablesCelulasController()).Create(new ResponsablesCelula { CelulaId = celula, PersonaId = persona, Encargado = true }));
            int id;
            using (var ctx = new EvdeNiaDlloEntities())
                id = ctx.ResponsablesCelulas.Single(x => x.CelulaId == celula).ResponsablesCelulaId;
            // Filtered by this test's person (the fifth argument), the list must contain the new
            // row.
            var index = db.Controller(new ResponsablesCelulasController()).Index(null, 1000, null, null, persona);
            Assert.Contains((List<ResponsablesCelula>)index.ViewBag.Entities, x => x.ResponsablesCelulaId == id);

            // The edit moves the responsible to the other cell, which the CelulaId check below
            // confirms.
            db.Controller(new ResponsablesCelulasController()).Edit(new ResponsablesCelula { ResponsablesCelulaId = id, CelulaId = otra, PersonaId = persona, Encargado = false });
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(otra, ctx.ResponsablesCelulas.Single(x => x.ResponsablesCelulaId == id).CelulaId);

            db.Controller(new ResponsablesCelulasController()).DeleteConfirmed(id);
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.False(ctx.ResponsablesCelulas.Any(x => x.ResponsablesCelulaId == id));
        }

        [Fact]
        public void ListadoOrdenaAntesDePaginarYFormularioSinCelulaVuelveConSusListas()
        {
            var celula = NuevaCelula();
            // Eleven attendances, on 1 to 11 January 2020.
            for (int dia = 1; dia <= 11; dia++)
                NuevaAsistencia(celula, new DateTime(2020, 1, dia));
            // Sorting by Fecha with true gives newest first, and a page holds 10 rows. Page 1 is
            // 11 January down to 2 January; page 2 holds only 1 January, which Single checks.
            var pagina1 = db.Controller(new AsistenciasCelulasController()).Index(null, null, "Fecha", true, celula, null);
            var filas = (List<AsistenciasCelula>)pagina1.ViewBag.Entities;
            Assert.Equal(10, filas.Count);
            Assert.Equal(new DateTime(2020, 1, 11), filas[0].Fecha);
            // The view's pager reads ViewBag.PaginationData, so it must be set.
            Assert.NotNull(pagina1.ViewBag.PaginationData);
            var pagina2 = db.Controller(new AsistenciasCelulasController()).Index(2, null, "Fecha", true, celula, null);
            Assert.Equal(new DateTime(2020, 1, 1), ((List<AsistenciasCelula>)pagina2.ViewBag.Entities).Single().Fecha);

            var controller = db.Controller(new ResponsablesCelulasController());
            // The form goes through DefaultModelBinder as in a real POST, so the empty CelulaId
            // fails required validation in controller.ModelState before Create runs.
            var binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(ResponsablesCelula)),
                ModelState = controller.ModelState,
                ValueProvider = new FormCollection { { "CelulaId", "" }, { "PersonaId", persona.ToString() }, { "Encargado", "false" } }
            };
            var entity = (ResponsablesCelula)new DefaultModelBinder().BindModel(controller.ControllerContext, binding);
            // With the invalid model, Create returns the form view and refills ViewBag.Persona,
            // rather than redirecting.
            var result = Assert.IsType<ViewResult>(controller.Create(entity));
            // This message ends with a period, unlike "El campo es requerido" in GeographyTests.
            Assert.Equal("El campo es requerido.", controller.ModelState["CelulaId"].Errors.Single().ErrorMessage);
            Assert.NotNull(result.ViewBag.Persona);
        }
    }
}
