/*
 * Integration tests for assigning follow-ups to church members through
 * SeguimientosPersonasController, run against the shared database. For each test the constructor
 * stores a pastor, two other members and two follow-up types in the pastor's charge, and the
 * Seguimiento helper builds pending assignments from their saved ids. The tests create, list, edit
 * and delete assignments and take a person out of follow-up. They also check the refusal messages
 * for invalid assignments, and that a follow-up is not found once the session names another
 * church. Async actions are awaited by blocking on Result or Wait.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Util;
using SYTAREX.Evdenia.Web.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Xunit;
using static SYTAREX.Evdenia.Tests.DatabaseFixture;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Follow-ups of members through SeguimientosPersonasController.
    /// </summary>
    [Collection("Database")]
    public class SeguimientosTests
    {
        private readonly DatabaseFixture db;
        private readonly Persona pastor, ana, luis;
        private readonly Seguimiento visita, llamada;

        /// <summary>A pastor, two members not in follow-up and two follow-up types, added as rows.</summary>
        public SeguimientosTests(DatabaseFixture db)
        {
            this.db = db;
            db.SignIn();
            pastor = Miembro("Pastor");
            ana = Miembro("Asistente");
            luis = Miembro("Nuevo");
            // Encargado is set as an object rather than by id because pastor has no id yet. The
            // single SaveChanges below stores the persons and the types together, and afterwards
            // their PersonaId and SeguimientoId values are filled for the tests to read.
            visita = new Seguimiento { Nombre = Unique("Visita"), Descripcion = "Visita", Encargado = pastor, IglesiaId = db.IglesiaId };
            llamada = new Seguimiento { Nombre = Unique("Llamada"), Descripcion = "Llamada", Encargado = pastor, IglesiaId = db.IglesiaId };
            using (var context = new EvdeNiaDlloEntities())
            {
                context.Personas.AddRange(new[] { pastor, ana, luis });
                context.Seguimientos.AddRange(new[] { visita, llamada });
                context.SaveChanges();
            }
        }

        private Persona Miembro(string perfil)
        {
            // The Guid-based Identificacion and the fixed Barrio and FechaNacimiento are compared
            // at the end of the first test, to show they survive taking a person out of follow-up.
            return new Persona
            {
                Nombre = Unique(perfil), Apellidos = "Prueba", Perfil = perfil, Identificacion = Guid.NewGuid().ToString("N").Substring(0, 12), Barrio = "Centro",
                FechaNacimiento = new DateTime(1985, 3, 14), FechaIngreso = DateTime.Today, FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId
            };
        }

        private SeguimientosPersona Seguimiento(Persona persona, Seguimiento tipo, Persona encargado)
        {
            // Reads saved ids, so it only makes sense after the constructor's SaveChanges; every
            // assignment it builds starts as Pendiente.
            return new SeguimientosPersona { PersonaId = persona.PersonaId, SeguimientoId = tipo.SeguimientoId, EncargadoId = encargado.PersonaId, Estado = "Pendiente" };
        }

        private List<SeguimientosPersona> Pendientes()
        {
            // Index is async, and Result blocks until it finishes. The first test expects an
            // assignment set to Realizado to drop out of this list.
            return (List<SeguimientosPersona>)((ViewResult)db.Controller(new SeguimientosPersonasController()).Index().Result).Model;
        }

        [Fact]
        public void Seguimientos_AreCreatedListedEditedDeleted_AndAPersonIsTakenOut()
        {
            // The Create form's EncargadoId list must offer the pastor but not ana, whose profile
            // is Asistente.
            var encargados = (SelectList)((ViewResult)db.Controller(new SeguimientosPersonasController()).Create()).ViewData["EncargadoId"];
            Assert.Contains(encargados, i => i.Text == pastor.Nombre);
            Assert.DoesNotContain(encargados, i => i.Text == ana.Nombre);

            Assert.IsType<RedirectToRouteResult>(db.Controller(new SeguimientosPersonasController()).Create(Seguimiento(ana, visita, pastor)).Result);
            // AgregarSeguimiento opens the form for a chosen person: HasPersona is true and the
            // model already carries luis.
            var agregar = (ViewResult)db.Controller(new SeguimientosPersonasController()).AgregarSeguimiento(luis.PersonaId).Result;
            Assert.True((bool)agregar.ViewData["HasPersona"]);
            Assert.Equal(luis.Nombre, ((SeguimientosPersona)agregar.Model).Persona.Nombre);
            Assert.IsType<RedirectToRouteResult>(db.Controller(new SeguimientosPersonasController()).Create(Seguimiento(luis, llamada, pastor)).Result);

            var deAna = Pendientes().Single(s => s.PersonaId == ana.PersonaId);
            var deLuis = Pendientes().Single(s => s.PersonaId == luis.PersonaId);
            Assert.Equal(visita.Nombre, deAna.Seguimiento.Nombre);
            // Creating an assignment must also mark the person as EnSeguimiento.
            using (var context = new EvdeNiaDlloEntities())
                Assert.True(context.Personas.Single(p => p.PersonaId == ana.PersonaId).EnSeguimiento);

            var realizado = Seguimiento(ana, visita, pastor);
            // A new object carrying the existing id acts as the posted form; only Estado and
            // FechaSeguimiento differ from the stored row.
            realizado.SeguimientosPersonaId = deAna.SeguimientosPersonaId;
            realizado.Estado = "Realizado";
            realizado.FechaSeguimiento = DateTime.Today;
            Assert.IsType<RedirectToRouteResult>(db.Controller(new SeguimientosPersonasController()).Edit(realizado).Result);
            Assert.DoesNotContain(Pendientes(), s => s.SeguimientosPersonaId == deAna.SeguimientosPersonaId);
            db.Controller(new SeguimientosPersonasController()).DeleteConfirmed(deLuis.SeguimientosPersonaId).Wait();
            using (var context = new EvdeNiaDlloEntities())
            {
                Assert.Equal("Realizado", context.SeguimientosPersonas.Single(s => s.SeguimientosPersonaId == deAna.SeguimientosPersonaId).Estado);
                Assert.False(context.SeguimientosPersonas.Any(s => s.SeguimientosPersonaId == deLuis.SeguimientosPersonaId));
            }

            // Taking a person out of follow-up changes data, so it answers only a posted form.
            var quitar = typeof(SeguimientosPersonasController).GetMethod("DeleteSeguimientoPersona");
            // Checked by reflection with inherit set to false, so both attributes must be declared
            // on the method itself.
            Assert.True(quitar.IsDefined(typeof(HttpPostAttribute), false) && quitar.IsDefined(typeof(ValidateAntiForgeryTokenAttribute), false));
            db.Controller(new SeguimientosPersonasController()).DeleteSeguimientoPersona(ana.PersonaId).Wait();
            using (var context = new EvdeNiaDlloEntities())
            {
                var guardada = context.Personas.Single(p => p.PersonaId == ana.PersonaId);
                Assert.False(guardada.EnSeguimiento);
                // Both sides are packed into arrays so one assertion covers the listed fields,
                // which keep their values while EnSeguimiento is cleared.
                Assert.Equal(new object[] { ana.Nombre, ana.Identificacion, "Centro", "Asistente", ana.FechaNacimiento, db.IglesiaId },
                    new object[] { guardada.Nombre, guardada.Identificacion, guardada.Barrio, guardada.Perfil, guardada.FechaNacimiento, guardada.IglesiaId });
            }
        }

        [Fact]
        public void Seguimientos_RulesAreRefusedWithTheirMessages()
        {
            var c = db.Controller(new SeguimientosPersonasController());
            // Making ana her own encargado is refused: Create returns the form again with this
            // message instead of redirecting.
            Assert.IsType<ViewResult>(c.Create(Seguimiento(ana, visita, ana)).Result);
            Assert.Equal("La persona a la que se le va a hacer el seguimiento no puede ser el encargado.", Mensaje(c));

            db.Controller(new SeguimientosPersonasController()).Create(Seguimiento(ana, visita, pastor)).Wait();
            c = db.Controller(new SeguimientosPersonasController());
            // A second identical assignment for ana is refused as a duplicate, so she keeps
            // exactly one row.
            Assert.IsType<ViewResult>(c.Create(Seguimiento(ana, visita, pastor)).Result);
            Assert.Equal("Esta persona ya tiene asignado este seguimiento.", Mensaje(c));
            using (var context = new EvdeNiaDlloEntities())
                Assert.Equal(1, context.SeguimientosPersonas.Count(s => s.PersonaId == ana.PersonaId));

            // Another church's user does not get the follow-up by its id.
            var id = Pendientes().Single(s => s.PersonaId == ana.PersonaId).SeguimientosPersonaId;
            // Set last, after every call in this test that needs the signed-in church. Details
            // must then answer HttpNotFound for an id that exists under the real church.
            System.Web.HttpContext.Current.Session["IglesiaId"] = -1;
            Assert.IsType<HttpNotFoundResult>(db.Controller(new SeguimientosPersonasController()).Details(id).Result);
        }
    }
}
