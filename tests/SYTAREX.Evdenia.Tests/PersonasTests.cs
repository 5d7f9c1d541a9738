/*
 * Drives member management through PersonasController against the database. It covers creation by
 * profile with follow-ups and ministries added before the save, edits, deletes, validation
 * messages, the member limit and the report endpoints. Most steps take a new controller from the
 * fixture; pending follow-ups and ministries, and report filters, still carry from one instance to
 * the next. Nueva builds a form-like member with a unique name and identification, and Formulario
 * rebuilds an Edit post from the stored row. Json turns a result into text for substring checks,
 * and Guardada finds a member by name.
 */
using Kendo.Mvc.UI;
using Newtonsoft.Json;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using SYTAREX.Evdenia.Web.Util;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Xunit;
using static SYTAREX.Evdenia.Tests.DatabaseFixture;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Members through PersonasController, with their follow-ups and ministries kept in session, and the reports.
    /// </summary>
    [Collection("Database")]
    public class PersonasTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the constructor's SignIn runs before every
        /// test.
        /// </summary>
        private readonly DatabaseFixture db;

        public PersonasTests(DatabaseFixture db)
        {
            this.db = db;
            db.SignIn();
        }

        /// <summary>A member as the Create form posts it.</summary>
        private static Persona Nueva(string perfil, string masculino = "on")
        {
            // The 12-character GUID slice keeps the duplicate-identification rule from firing by
            // accident. A birth date 30 years back gives age 30 in the reports. MasculinoStr "on"
            // is what a checked box posts, and passing null leaves the member female.
            return new Persona
            {
                Nombre = Unique(perfil), Apellidos = "Prueba", Perfil = perfil, Identificacion = Guid.NewGuid().ToString("N").Substring(0, 12),
                FechaNacimiento = DateTime.Today.AddYears(-30), FechaIngreso = DateTime.Today, MasculinoStr = masculino
            };
        }

        private static string Json(ActionResult result)
        {
            // Text results are used as they are; anything else is cast to JsonResult and its Data
            // serialized with Json.NET, so both can be matched as strings. Any other result type
            // fails the cast.
            var content = result as ContentResult;
            return content != null ? content.Content : JsonConvert.SerializeObject(((JsonResult)result).Data);
        }

        private Persona Guardada(string nombre)
        {
            // SingleOrDefault gives null when no member has the name, which is how the tests show
            // that a refused create stored nothing.
            using (var context = new EvdeNiaDlloEntities())
                return context.Personas.SingleOrDefault(p => p.Nombre == nombre);
        }

        /// <summary>The Edit form as posted: the stored fields and the check boxes as shown.</summary>
        private static Persona Formulario(Persona mostrada)
        {
            using (var context = new EvdeNiaDlloEntities())
            {
                // AsNoTracking yields a detached copy that can be posted after the context is
                // disposed. Only the four check-box strings come from the shown model; every other
                // field is the stored row.
                var p = context.Personas.AsNoTracking().Single(x => x.PersonaId == mostrada.PersonaId);
                p.ConvertidoStr = mostrada.ConvertidoStr;
                p.EnSeguimientoStr = mostrada.EnSeguimientoStr;
                p.MasculinoStr = mostrada.MasculinoStr;
                p.BautizadoStr = mostrada.BautizadoStr;
                return p;
            }
        }

        [Fact]
        public void Personas_AreCreatedWithFollowUpsAndMinistries_EditedAndDeleted()
        {
            // The ministries and a follow-up type, with a pastor in charge, are saved directly
            // first so their ids exist for the controller calls.
            var ministerio = new Ministerio { Nombre = Unique("Ministerio"), IglesiaId = db.IglesiaId };
            var otroMinisterio = new Ministerio { Nombre = Unique("Ministerio"), IglesiaId = db.IglesiaId };
            var pastor = new Persona { Nombre = Unique("Pastor"), Apellidos = "P", Perfil = "Pastor", FechaNacimiento = new DateTime(1970, 1, 1), FechaIngreso = DateTime.Today, FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId };
            var tipo = new Seguimiento { Nombre = Unique("Visita"), Descripcion = "Visita", Encargado = pastor, IglesiaId = db.IglesiaId };
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Ministerios.AddRange(new[] { ministerio, otroMinisterio });
                context.Seguimientos.Add(tipo);
                context.SaveChanges();
            }

            var c = db.Controller(new PersonasController());
            // Create(profile) opens the form; the ministry added afterwards on the same controller
            // is saved with the leader when the form is posted.
            c.Create("Lider");
            c.AgregarMinisterio(new LideresMinisterios { MinisterioId = ministerio.MinisterioId, LiderGeneral = true });
            var lider = Nueva("Lider");
            Assert.IsType<RedirectToRouteResult>(c.Create(lider));
            c = db.Controller(new PersonasController());
            c.Create("Nuevo");
            // lider.PersonaId is already set here because the posted object received its generated
            // key.
            c.AgregarSeguimiento(new SeguimientosPersona { SeguimientoId = tipo.SeguimientoId, EncargadoId = lider.PersonaId, Estado = "Pendiente" });
            // Null MasculinoStr makes this member female, and EnSeguimientoStr "on" needs the
            // follow-up added just before.
            var nuevo = Nueva("Nuevo", null);
            nuevo.EnSeguimientoStr = "on";
            nuevo.PersonaInvitaId = lider.PersonaId;
            Assert.IsType<RedirectToRouteResult>(c.Create(nuevo));
            c = db.Controller(new PersonasController());
            c.Create("Asistente");
            var asistente = Nueva("Asistente");
            Assert.IsType<RedirectToRouteResult>(c.Create(asistente));

            var grid = Json(db.Controller(new PersonasController()).GetPersonas(new DataSourceRequest()));
            Assert.Contains(lider.Nombre, grid);
            Assert.Contains(asistente.Nombre, grid);
            var lideres = Json(db.Controller(new PersonasController()).GetLideres());
            Assert.Contains(lider.Nombre, lideres);
            // GetLideres must list the leader but not the new member.
            Assert.DoesNotContain(nuevo.Nombre, lideres);

            // Edit: the follow-up becomes Realizado, the ministry is changed, then removed; the flags are shown as stored.
            var editar = (Persona)((ViewResult)db.Controller(new PersonasController()).Edit(nuevo.PersonaId)).Model;
            // The Edit page shows stored flags as check-box strings: "on" for the follow-up, null
            // for masculine.
            Assert.Equal("on", editar.EnSeguimientoStr);
            Assert.Null(editar.MasculinoStr);
            c = db.Controller(new PersonasController());
            // A new controller sees the single follow-up the Edit page loaded; its TempId says
            // which pending entry the edit replaces.
            var seguimiento = c.Seguimientos.Single();
            c.EditarSeguimiento(new SeguimientosPersona { TempId = seguimiento.TempId, SeguimientoId = tipo.SeguimientoId, EncargadoId = lider.PersonaId, Estado = "Realizado", Observaciones = "Hecho" });
            Assert.IsType<RedirectToRouteResult>(c.Edit(Formulario(editar)));
            editar = (Persona)((ViewResult)db.Controller(new PersonasController()).Edit(lider.PersonaId)).Model;
            c = db.Controller(new PersonasController());
            c.EditarMinisterio(new LideresMinisterios { TempId = c.Ministerios.Single().TempId, MinisterioId = otroMinisterio.MinisterioId, PersonaId = lider.PersonaId, LiderGeneral = true });
            // The post goes through yet another controller, and the ministry change made on c is
            // still applied.
            Assert.IsType<RedirectToRouteResult>(db.Controller(new PersonasController()).Edit(Formulario(editar)));
            using (var context = new EvdeNiaDlloEntities())
                Assert.Equal(otroMinisterio.MinisterioId, context.LideresMinisterios.Single(m => m.PersonaId == lider.PersonaId).MinisterioId);
            editar = (Persona)((ViewResult)db.Controller(new PersonasController()).Edit(lider.PersonaId)).Model;
            c = db.Controller(new PersonasController());
            // Removing the only pending ministry and posting leaves the leader with no
            // LideresMinisterios row.
            c.EliminarMinisterio(c.Ministerios.Single().TempId);
            Assert.IsType<RedirectToRouteResult>(c.Edit(Formulario(editar)));
            using (var context = new EvdeNiaDlloEntities())
            {
                var s = context.SeguimientosPersonas.Single(x => x.PersonaId == nuevo.PersonaId);
                Assert.Equal("Realizado", s.Estado);
                Assert.Equal("Hecho", s.Observaciones);
                Assert.False(context.LideresMinisterios.Any(m => m.PersonaId == lider.PersonaId));
            }

            // Delete: the assistant goes; the leader, who invited the new member, stays with the error as message.
            Assert.IsType<RedirectToRouteResult>(db.Controller(new PersonasController()).DeleteConfirmed(asistente.PersonaId));
            Assert.Null(Guardada(asistente.Nombre));
            c = db.Controller(new PersonasController());
            Assert.Equal("Delete", ((RedirectToRouteResult)c.DeleteConfirmed(lider.PersonaId)).RouteValues["action"]);
            Assert.False(string.IsNullOrEmpty(Mensaje(c)));
            Assert.NotNull(Guardada(lider.Nombre));
        }

        [Fact]
        public void Personas_AreSavedByTheServiceAndReadThroughTheirQueries()
        {
            var pastor = new Persona { Nombre = Unique("Pastor"), Apellidos = "P", Perfil = "Pastor", FechaNacimiento = new DateTime(1970, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId };
            var tipo = new Seguimiento { Nombre = Unique("Llamada"), Descripcion = "Llamada", Encargado = pastor, IglesiaId = db.IglesiaId };
            var municipio = new Municipio { Nombre = Unique("Municipio"), Departamento = new Departamento { Nombre = Unique("Dpto"), Paise = new Paise { Nombre = Unique("Pais") } } };
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Seguimientos.Add(tipo);
                context.Municipios.Add(municipio);
                context.SaveChanges();
            }
            var persona = Nueva("Nuevo");
            persona.EnSeguimientoStr = "on";
            persona.MunicipioId = municipio.MunicipioId;
            persona.Barrio = Unique("Barrio");
            // Built as an injected caller builds it: its unit of work and repository share one context.
            var contexto = new EvdeNiaDlloEntities();
            // Create takes the person, its follow-ups and an empty ministry list; the single
            // follow-up meets the rule for members in follow-up.
            new SYTAREX.Evdenia.Modelo.Services.PersonasService(new SYTAREX.Evdenia.Modelo.DAL.EntityFrameworkUnitOfWorkFactory(contexto),
                new SYTAREX.Evdenia.Modelo.DAL.Miembros.PersonaRepository(contexto)).Create(persona,
                new List<SeguimientosPersona> { new SeguimientosPersona { SeguimientoId = tipo.SeguimientoId, EncargadoId = pastor.PersonaId, Estado = "Pendiente" } },
                new List<LideresMinisterios>());

            // Read back through PersonaRepository: with its municipality, and only in its own church.
            var repository = new SYTAREX.Evdenia.Modelo.DAL.Miembros.PersonaRepository(new EvdeNiaDlloEntities());
            // A fresh context must still return the municipality with the person, and
            // EnSeguimiento reads true on the posted object after Create.
            Assert.Equal(municipio.Nombre, repository.GetByKey(persona.PersonaId).Municipio.Nombre);
            Assert.True(persona.EnSeguimiento);
            var c = db.Controller(new PersonasController());
            // The follow-up report must count this one person under the new type.
            Assert.Contains("{\"seguimiento\":\"" + tipo.Nombre + "\",\"count\":1}", Json(c.GetPersonasSeguimientoReport()));
            // Substring(7) searches with the tail of the neighbourhood name, so GetBarrios matches
            // partial text and must return only this name.
            Assert.Equal("[\"" + persona.Barrio + "\"]", Json(c.GetBarrios(persona.Barrio.Substring(7))));
            // With the session church set to -1, the same repository no longer finds the person
            // and GetBarrios returns nothing, so both read the church from the session.
            HttpContext.Current.Session["IglesiaId"] = -1;
            Assert.Null(repository.GetByKey(persona.PersonaId));
            Assert.Equal("[]", Json(db.Controller(new PersonasController()).GetBarrios(persona.Barrio.Substring(7))));
        }

        [Fact]
        public void Personas_RulesAreRefusedWithTheirMessages()
        {
            var c = db.Controller(new PersonasController());
            // An unknown profile redirects to Index with its message instead of opening the form.
            Assert.Equal("Index", ((RedirectToRouteResult)c.Create("Desconocido")).RouteValues["action"]);
            Assert.Equal("Tipo de perfil no válido", Mensaje(c));

            var existente = Nueva("Asistente");
            // existente is stored first so that repetida can reuse its identification.
            db.Controller(new PersonasController()).Create(existente);
            var enSeguimiento = Nueva("Nuevo");
            enSeguimiento.EnSeguimientoStr = "on";
            var futura = Nueva("Nuevo");
            futura.FechaNacimiento = DateTime.Today.AddDays(1);
            var repetida = Nueva("Nuevo");
            repetida.Identificacion = existente.Identificacion;
            var bautizada = Nueva("Nuevo");
            bautizada.BautizadoStr = "on";
            // Each member breaks exactly one rule; for each, the view must be shown again, the
            // message must be prefixed with "Error: " and nothing may be stored.
            var casos = new Dictionary<Persona, string>
            {
                { enSeguimiento, "Si la persona esta en seguimiento, debe tener al menos un seguimiento asignado" },
                { futura, "La fecha de nacimiento debe ser menor a la fecha actual" },
                { repetida, "La persona con identificación " + existente.Identificacion + " ya se encuentra registrada" },
                { bautizada, "Seleccione la fecha de bautismo" }
            };
            foreach (var caso in casos)
            {
                c = db.Controller(new PersonasController());
                // Each case opens the form again with its own profile before posting.
                c.Create(caso.Key.Perfil);
                Assert.IsType<ViewResult>(c.Create(caso.Key));
                Assert.Equal("Error: " + caso.Value, Mensaje(c));
                Assert.Null(Guardada(caso.Key.Nombre));
            }

            // The follow-ups saved with an edit are validated: the person can't be in charge of their own.
            var editar = (Persona)((ViewResult)db.Controller(new PersonasController()).Edit(existente.PersonaId)).Model;
            c = db.Controller(new PersonasController());
            // The follow-up has no SeguimientoId and names the member as its own EncargadoId; the
            // Edit post must return the view with that rule's message.
            c.AgregarSeguimiento(new SeguimientosPersona { EncargadoId = existente.PersonaId, Estado = "Pendiente" });
            Assert.IsType<ViewResult>(c.Edit(Formulario(editar)));
            Assert.Equal("Error: La persona a la que se le va a hacer el seguimiento no puede ser el encargado.", Mensaje(c));
        }

        [Fact]
        public void Personas_FreePlanRefusesThe51stMember()
        {
            // The signed-in user's church is new and on plan FREE.
            using (var context = new EvdeNiaDlloEntities())
            {
                // Forty-nine members are inserted directly. The test expects the one posted next
                // to be the 50th, which is accepted, and the following one to be refused with the
                // trial limit message.
                for (int i = 0; i < 49; i++)
                    context.Personas.Add(new Persona { Nombre = Unique("Miembro"), Apellidos = "M", Perfil = "Asistente", FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId });
                context.SaveChanges();
            }

            var quincuagesimo = Nueva("Asistente");
            Assert.IsType<RedirectToRouteResult>(db.Controller(new PersonasController()).Create(quincuagesimo));
            var c = db.Controller(new PersonasController());
            var otro = Nueva("Asistente");
            Assert.IsType<ViewResult>(c.Create(otro));
            Assert.StartsWith("Error: Tu cuenta trial solo permite 50 miembros", Mensaje(c));
            // The accepted member is stored under the signed-in church, and the refused one is not
            // stored at all.
            Assert.Equal(db.IglesiaId, Guardada(quincuagesimo.Nombre).IglesiaId);
            Assert.Null(Guardada(otro.Nombre));
        }

        [Fact]
        public void Reports_AreComputedFromTheMembersAndFollowTheFilters()
        {
            var barrio = Unique("Barrio");
            var lider = Nueva("Lider");
            var nueva = Nueva("Nuevo", null);
            // Both members share a new neighbourhood so the Barrio filter isolates them; both are
            // 30 years old, the leader male and the new member female.
            foreach (var p in new[] { lider, nueva })
            {
                p.Barrio = barrio;
                db.Controller(new PersonasController()).Create(p);
            }

            var c = db.Controller(new PersonasController());
            c.ClearFilter("");
            // Starting from cleared filters and restricting to the shared neighbourhood gives two
            // members aged 30, 100% in that neighbourhood, and half of them Femenino.
            c.SetFilter("Cantidad por Barrio", barrio);
            Assert.Equal("[{\"edad\":30,\"cantidad\":2}]", Json(c.GetPersonasEdades()));
            Assert.Contains("{\"barrio\":\"" + barrio + "\",\"percentage\":100.0,\"total\":2,\"count\":2}", Json(c.GetPersonasBarrios()));
            Assert.Contains("\"genero\":\"Femenino\",\"value\":50.0", Json(c.GetDistribucionPersonasGeneros()));
            Assert.Contains(nueva.Nombre, Json(c.GetPersonasCumpleanios(new DataSourceRequest())));
            // The intake history must count one Lider.
            Assert.Contains("\"perfil\":\"Lider\",\"value\":1", Json(c.GetHistoricoIngresoPersonas()));
            Assert.Contains(lider.Nombre, Json(c.GetPersonasByPerfil("Lider")));

            c = db.Controller(new PersonasController());
            // The Perfil filter "Líderes" narrows the ages to one member; adding Genero Femenino
            // leaves none, since the only leader is male.
            c.SetFilter("Perfil", "Líderes");
            Assert.Equal("[{\"edad\":30,\"cantidad\":1}]", Json(c.GetPersonasEdades()));
            // Under the leaders filter, GetPersonasByPerfil("Nuevo") returns nothing.
            Assert.Equal("[]", Json(c.GetPersonasByPerfil("Nuevo")));
            c.SetFilter("Genero", "Femenino");
            Assert.Equal("[]", Json(c.GetPersonasEdades()));

            c = db.Controller(new PersonasController());
            c.ClearFilter("Genero");
            c.ClearFilter("Perfil");
            // A new controller clears only Genero and Perfil and gets two members again, so the
            // neighbourhood filter set on an earlier controller still applies.
            Assert.Equal("[{\"edad\":30,\"cantidad\":2}]", Json(c.GetPersonasEdades()));
        }
    }
}
