/*
 * Checks two things on a signed-in request. The finance JSON actions must list the church's
 * concepts and people in the shape the page reads. The dashboard actions must return the right
 * partial names, dashboard types and export file names. Rows are added straight through the entity
 * context under the fixture's church, then read back through the controllers.
 */
using DevExpress.DashboardWeb.Mvc;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using SYTAREX.Evdenia.Web.Dashboards;
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Xunit;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// The finance pages' JSON actions and the dashboards, through their controllers.
    /// </summary>
    [Collection("Database")]
    public class FinanzasDashboardsTests
    {
        private readonly DatabaseFixture db;

        public FinanzasDashboardsTests(DatabaseFixture db)
        {
            this.db = db;
            // Each sign-in makes a new church, so the rows this test adds under db.IglesiaId are
            // seen by no other test.
            db.SignIn();
        }

        [Fact]
        public void MovimientosFinanzas_ListsConceptsAndPeople()
        {
            // This 10-character code makes the concept name, surname and identification unique, so
            // Contains matches only this test's rows.
            var codigo = Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var context = new EvdeNiaDlloEntities())
            {
                context.ConceptosFinanzas.Add(new ConceptosFinanzas { CodigoConcepto = codigo, NombreConcepto = "Diezmo " + codigo, TipoConcepto = "Ingreso", IglesiaId = db.IglesiaId });
                context.Personas.Add(new Persona { Nombre = "Ana", Apellidos = "Pérez " + codigo, Identificacion = codigo, FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId });
                context.SaveChanges();
            }

            var serializer = new JavaScriptSerializer();
            // Serializing the action's Data gives the JSON text the page would receive.
            var conceptos = serializer.Serialize(db.Controller(new MovimientosFinanzasController()).getConceptosFinanzas().Data);
            Assert.Contains("\"NombreConcepto\":\"Diezmo " + codigo + "\"", conceptos);
            var personas = serializer.Serialize(db.Controller(new MovimientosFinanzasController()).getPersonas().Data);
            // The whole object is asserted, so the JSON must hold only NombreCompleto then
            // Identificacion. The name must be Nombre, a space and Apellidos: "Ana" and "Pérez
            // abc" give "Ana Pérez abc".
            Assert.Contains("{\"NombreCompleto\":\"Ana Pérez " + codigo + "\",\"Identificacion\":\"" + codigo + "\"}", personas);
        }

        [Fact]
        public void Dashboards_RenderTheirPartialsAndExportFiles()
        {
            var controller = db.Controller(new DashboardsController());
            var personas = (PartialViewResult)controller.DashboardViewerPersonasPartial();
            Assert.Equal("_DashboardViewerPersonasPartial", personas.ViewName);
            // The model carries the dashboard's type, not an instance; Dashboard.Create builds the
            // instance when it is drawn.
            Assert.Equal(typeof(DsPersonas), ((DashboardSourceModel)personas.Model).DashboardSource);
            var seguimientos = (PartialViewResult)controller.DashboardViewerSeguimientosPartial();
            Assert.Equal("_DashboardViewerSeguimientosPartial", seguimientos.ViewName);
            Assert.Equal(typeof(DsSeguimientos), ((DashboardSourceModel)seguimientos.Model).DashboardSource);

            var export = controller.DashboardViewerSeguimientosPartialExport();
            // The download is the viewer's name plus ".txt", and its text holds "Dashboard: "
            // followed by the dashboard's Title.
            Assert.Equal("DashboardViewerSeguimientos.txt", export.FileDownloadName);
            Assert.Contains("Dashboard: Seguimientos", new StreamReader(export.FileStream).ReadToEnd());
            export = controller.DashboardViewerPersonasPartialExport();
            Assert.Equal("DashboardViewerPersonas.txt", export.FileDownloadName);
            Assert.Contains("Dashboard: Personas", new StreamReader(export.FileStream).ReadToEnd());

            // The Personas page's Dashboard action only redirects to the DashboardPersonas action
            // of Dashboards.
            var redirect = (RedirectToRouteResult)db.Controller(new PersonasController()).Dashboard();
            Assert.Equal("Dashboards", redirect.RouteValues["controller"]);
            Assert.Equal("DashboardPersonas", redirect.RouteValues["action"]);
        }
    }
}
