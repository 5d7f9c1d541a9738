/*
 * Exercises the country, department, municipality and occupation controllers on a signed-in
 * request. Forms are posted through MVC's DefaultModelBinder so that validation runs as in a real
 * POST. Grid actions are read back from their JSON ContentResult, and lookups from JsonResult.
 * Names come from Unique or a GUID, so other tests' rows in the shared database do not change the
 * results, and each outcome is checked with a fresh context. The occupations test also shows that
 * another church's rows stay hidden and untouched, and that a delete the database refuses leads
 * back to the Delete page.
 */
using Kendo.Mvc.UI;
using Newtonsoft.Json.Linq;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Xunit;
using static SYTAREX.Evdenia.Tests.DatabaseFixture;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Países, Departamentos, Municipios and Ocupaciones through their controllers, as the pages use them.
    /// </summary>
    [Collection("Database")]
    public class GeographyTests
    {
        private readonly DatabaseFixture db;

        public GeographyTests(DatabaseFixture db)
        {
            this.db = db;
            db.SignIn();
        }

        /// <summary>Binds and validates the posted form fields as MVC does before the POST action runs.</summary>
        private static T Post<T>(Controller controller, object form) where T : class
        {
            var values = new FormCollection();
            foreach (var p in form.GetType().GetProperties())
                values[p.Name] = Convert.ToString(p.GetValue(form));
            var context = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(T)),
                ModelState = controller.ViewData.ModelState,
                ValueProvider = values.ToValueProvider()
            };
            return (T)new DefaultModelBinder().BindModel(controller.ControllerContext, context);
        }

        private static JArray Grid(ActionResult result, out int total)
        {
            // Grid actions return a ContentResult of JSON; the casts throw if the action returns
            // anything else.
            var json = JObject.Parse(((ContentResult)result).Content);
            // Total counts every matching row, while Data holds only the requested page.
            total = (int)json["Total"];
            return (JArray)json["Data"];
        }

        private static string Json(ActionResult result)
        {
            // An empty list serializes to "[]", which the lookup checks compare against.
            return new JavaScriptSerializer().Serialize(((JsonResult)result).Data);
        }

        [Fact]
        public void Paises_AreCreatedListedSortedEditedAndDeleted()
        {
            // "~" sorts after the names of the other tests' rows.
            var prefix = "~~~~" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var controller = db.Controller(new PaisesController());
            // A redirect means the country was saved.
            Assert.IsType<RedirectToRouteResult>(controller.Create(Post<Paise>(controller, new { Nombre = prefix + " A" })));
            // A new controller for each post, because Post wrote the previous form's state into
            // the earlier controller's ModelState.
            controller = db.Controller(new PaisesController());
            controller.Create(Post<Paise>(controller, new { Nombre = prefix + " B" }));

            int total;
            // One row per page, sorted by name descending. "prefix B" sorts after "prefix A", and
            // the "~" prefix puts both last, so page 1 holds B.
            var page = Grid(db.Controller(new PaisesController()).GetPaises(new DataSourceRequest
            {
                Page = 1, PageSize = 1,
                Sorts = { new Kendo.Mvc.SortDescriptor { Member = "Nombre", SortDirection = System.ComponentModel.ListSortDirection.Descending } }
            }), out total);
            Assert.Single(page);
            Assert.Equal(prefix + " B", (string)page[0]["Nombre"]);
            // Total counts all countries, so it is at least the two added here even though the
            // page holds one.
            Assert.True(total >= 2);

            int id;
            using (var context = new EvdeNiaDlloEntities())
                id = context.Paises.Single(p => p.Nombre == prefix + " A").PaisId;
            Assert.Equal(prefix + " A", ((Paise)db.Controller(new PaisesController()).Details(id).Model).Nombre);
            controller = db.Controller(new PaisesController());
            // A renames to C and is then deleted. The final check shows that only B keeps the
            // prefix, so the edit made no new row and the delete removed the renamed one.
            controller.Edit(Post<Paise>(controller, new { PaisId = id, Nombre = prefix + " C" }));
            db.Controller(new PaisesController()).DeleteConfirmed(id);
            using (var context = new EvdeNiaDlloEntities())
                Assert.Equal(new[] { prefix + " B" }, context.Paises.Where(p => p.Nombre.StartsWith(prefix)).Select(p => p.Nombre).ToArray());
        }

        [Fact]
        public void Departamentos_AreCreatedAndLookedUpByCountry()
        {
            // The countries are saved directly, so their PaisId values are filled once SaveChanges
            // returns.
            var paises = new[] { new Paise { Nombre = Unique("País") }, new Paise { Nombre = Unique("País") } };
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Paises.AddRange(paises);
                context.SaveChanges();
            }
            var nombre = Unique("Depto");
            var controller = db.Controller(new DepartamentosController());
            Assert.IsType<RedirectToRouteResult>(controller.Create(Post<Departamento>(controller, new { Nombre = nombre, PaisId = paises[0].PaisId })));

            int total;
            // A default DataSourceRequest has PageSize 0, so every department is returned and
            // Single can find the new one by its unique name.
            var row = Grid(db.Controller(new DepartamentosController()).GetDepartamentos(new DataSourceRequest()), out total)
                .Single(d => (string)d["Nombre"] == nombre);
            // Each grid row carries its country object with its name.
            Assert.Equal(paises[0].Nombre, (string)row["Paise"]["Nombre"]);
            Assert.Contains(paises[1].Nombre, Json(db.Controller(new DepartamentosController()).GetPaises()));
            Assert.Contains(nombre, Json(db.Controller(new DepartamentosController()).GetDepartamentosByPais(paises[0].PaisId)));
            // The second country has no departments, so its lookup returns an empty JSON array.
            Assert.Equal("[]", Json(db.Controller(new DepartamentosController()).GetDepartamentosByPais(paises[1].PaisId)));
        }

        [Fact]
        public void Municipios_AreCreatedAndLookedUpByDepartment()
        {
            var pais = new Paise { Nombre = Unique("País") };
            // Both departments share one country, which is saved along with them when they are
            // added.
            var deptos = new[] { new Departamento { Nombre = Unique("Depto"), Paise = pais }, new Departamento { Nombre = Unique("Depto"), Paise = pais } };
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Departamentos.AddRange(deptos);
                context.SaveChanges();
            }
            var nombre = Unique("Municipio");
            var controller = db.Controller(new MunicipiosController());
            Assert.IsType<RedirectToRouteResult>(controller.Create(Post<Municipio>(controller, new { Nombre = nombre, DepartamentoId = deptos[0].DepartamentoId })));

            int total;
            // With no paging, all municipalities are returned; the unique name picks the new one.
            var row = Grid(db.Controller(new MunicipiosController()).GetMunicipios(new DataSourceRequest()), out total)
                .Single(m => (string)m["Nombre"] == nombre);
            Assert.Equal(deptos[0].Nombre, (string)row["Departamento"]["Nombre"]);
            Assert.Contains(nombre, Json(db.Controller(new MunicipiosController()).GetMunicipiosByDpto(deptos[0].DepartamentoId)));
            // The second department has no municipalities, so the lookup gives "[]".
            Assert.Equal("[]", Json(db.Controller(new MunicipiosController()).GetMunicipiosByDpto(deptos[1].DepartamentoId)));
        }

        [Fact]
        public void Ocupaciones_BelongToTheSignedInChurch()
        {
            var nombre = Unique("Ocupación");
            var controller = db.Controller(new OcupacionesController());
            // No church is posted; finding the row under db.IglesiaId below shows that Create sets
            // it from the signed-in user.
            Assert.IsType<RedirectToRouteResult>(controller.Create(Post<Ocupacion>(controller, new { Nombre = nombre })));
            // This occupation belongs to a second, new church, which is saved along with it.
            var ajena = new Ocupacion { Nombre = Unique("Ajena"), Iglesia = new Iglesia { Nombre = Unique("Otra iglesia"), MunicipioId = "1", Plan = "FREE", FechaRegistro = DateTime.Now } };
            int id;
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Ocupaciones.Add(ajena);
                context.SaveChanges();
                id = context.Ocupaciones.Single(o => o.Nombre == nombre && o.IglesiaId == db.IglesiaId).OcupacionId;
            }

            Assert.Equal(nombre, ((Ocupacion)((ViewResult)db.Controller(new OcupacionesController()).Details(id)).Model).Nombre);
            // The JSON list and the grid must both include this church's occupation and leave out
            // the other church's.
            var json = Json(db.Controller(new OcupacionesController()).GetOcupacionesJson());
            Assert.Contains(nombre, json);
            Assert.DoesNotContain(ajena.Nombre, json);
            int total;
            Assert.DoesNotContain(Grid(db.Controller(new OcupacionesController()).GetOcupaciones(new DataSourceRequest()), out total), o => (string)o["Nombre"] == ajena.Nombre);

            controller = db.Controller(new OcupacionesController());
            // Editing another church's occupation redirects to Home with the same message shown
            // for a missing record.
            var result = (RedirectToRouteResult)controller.Edit(ajena.OcupacionId);
            Assert.Equal("Home", result.RouteValues["controller"]);
            Assert.Equal("El registro solicitado no existe.", ((List<Web.Util.Alert>)controller.TempData[Web.Util.EvdeniaController.MensajesKey]).Single().Message);
            // The Delete GET and POST both redirect for another church's id, and the row is still
            // there afterwards.
            Assert.IsType<RedirectToRouteResult>(db.Controller(new OcupacionesController()).Delete(ajena.OcupacionId));
            Assert.IsType<RedirectToRouteResult>(db.Controller(new OcupacionesController()).DeleteConfirmed(ajena.OcupacionId));
            using (var context = new EvdeNiaDlloEntities())
                Assert.True(context.Ocupaciones.Any(o => o.OcupacionId == ajena.OcupacionId));

            // The person holding it invited another, so the database refuses the delete: back to its Delete page with the message.
            using (var context = new EvdeNiaDlloEntities())
            {
                // Only the invited person is added. The holder is saved with them through
                // Persona_PersonaInvitaId, and the holder points at this test's occupation.
                var titular = new Persona { Nombre = Unique("Titular"), Apellidos = "T", Perfil = "Asistente", OcupacionId = id, FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId };
                context.Personas.Add(new Persona { Nombre = Unique("Invitado"), Apellidos = "I", Perfil = "Asistente", Persona_PersonaInvitaId = titular, FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId });
                context.SaveChanges();
            }
            controller = db.Controller(new OcupacionesController());
            // The refused delete redirects to the Delete action, and the last message shown names
            // PersonaInvitaId.
            Assert.Equal("Delete", ((RedirectToRouteResult)controller.DeleteConfirmed(id)).RouteValues["action"]);
            Assert.Contains("PersonaInvitaId", Mensaje(controller));
            using (var context = new EvdeNiaDlloEntities())
                Assert.True(context.Ocupaciones.Any(o => o.OcupacionId == id));
        }

        [Fact]
        public void EmptyName_IsRefusedWithItsMessage()
        {
            // Each controller posts its own form, so each ModelState holds only that form's
            // errors.
            var paises = db.Controller(new PaisesController());
            var departamentos = db.Controller(new DepartamentosController());
            var municipios = db.Controller(new MunicipiosController());
            var ocupaciones = db.Controller(new OcupacionesController());
            var results = new ActionResult[]
            {
                paises.Create(Post<Paise>(paises, new { Nombre = "" })),
                departamentos.Create(Post<Departamento>(departamentos, new { Nombre = "", PaisId = "" })),
                municipios.Create(Post<Municipio>(municipios, new { Nombre = "", DepartamentoId = "1" })),
                ocupaciones.Create(Post<Ocupacion>(ocupaciones, new { Nombre = "" }))
            };
            // A ViewResult means the form was redrawn instead of the row being saved.
            Assert.All(results, r => Assert.IsType<ViewResult>(r));
            foreach (var controller in new Controller[] { paises, departamentos, municipios, ocupaciones })
                Assert.Equal("El campo es requerido", controller.ModelState["Nombre"].Errors.Single().ErrorMessage);
            // An empty PaisId also fails as required, with the same message.
            Assert.Equal("El campo es requerido", departamentos.ModelState["PaisId"].Errors.Single().ErrorMessage);
        }
    }
}
