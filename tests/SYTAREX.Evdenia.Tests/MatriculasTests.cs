/*
 * Exercises enrolments, periods, schedules and grades against the database, through the web
 * controllers and one repository. Each test builds its own programme with Crear. Crear uses a
 * fresh 12-character name, so rows from different runs stay apart. The test then drives
 * controllers obtained from the shared DatabaseFixture and reads the outcome back through new
 * EvdeNiaDlloEntities contexts. Matricular enrols one of the two seeded students and returns the
 * controller, so the test can pass it to Mensaje and check the message it left.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Controllers;
using SYTAREX.Evdenia.Web.Models;
using SYTAREX.Evdenia.Web.Util;
using SYTAREX.Evdenia.Web.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Xunit;
using static SYTAREX.Evdenia.Tests.DatabaseFixture;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection share one DatabaseFixture instance and are not run in
    /// parallel with each other.
    /// </summary>
    [Collection("Database")]
    public class MatriculasTests
    {
        private readonly DatabaseFixture db;

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so SignIn runs before every test
        /// body.
        /// </summary>
        public MatriculasTests(DatabaseFixture db)
        {
            this.db = db;
            db.SignIn();
        }

        /// <summary>A programme with an open and a closed period, two students and three groups of the open period.</summary>
        private class Datos
        {
            /// <summary>
            /// All ids are read after SaveChanges, so they hold the keys the database generated.
            /// </summary>
            public int ProgramaId, PeriodoAbiertoId, PeriodoCerradoId;
            public int[] Estudiantes, Grupos;
        }

        /// <summary>
        /// Builds the whole graph in one context and saves it once. The groups are all on Monday in
        /// the open period; the first two run from 07:00 to 08:00 and from 08:00 to 09:00 (for i =
        /// 1, "0" + (6 + 1) + ":00" gives "07:00").
        /// </summary>
        private Datos Crear()
        {
            // A GUID in "N" format is 32 hex digits; its first 12 name every row this call
            // creates.
            var nombre = Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var ctx = new EvdeNiaDlloEntities())
            {
                // Each call adds another Persona, so the coordinator, the tutor and the two
                // students are four separate persons sharing one name.
                Func<Persona> persona = () => ctx.Personas.Add(new Persona { Nombre = nombre, Apellidos = "Prueba", FechaNacimiento = new DateTime(1990, 1, 1), FechaRegistro = DateTime.Now, IglesiaId = db.IglesiaId });
                var programa = new Programa { Nombre = nombre, IglesiaId = db.IglesiaId, Coordinador = new Coordinador { Persona = persona() } };
                // The open period started 10 days ago and ends in 30, so it covers today; the
                // closed one ended yesterday, which the closed-period rejection relies on.
                var abierto = new Periodo { Nombre = nombre + "A", Programa = programa, FechaInicio = DateTime.Now.AddDays(-10), FechaFin = DateTime.Now.AddDays(30) };
                var cerrado = new Periodo { Nombre = nombre + "C", Programa = programa, FechaInicio = DateTime.Now.AddDays(-60), FechaFin = DateTime.Now.AddDays(-1) };
                var materia = new Materia { Nombre = nombre, Nivel = new Nivel { Nombre = nombre, Programa = programa } };
                var tutor = new Tutor { Persona = persona() };
                // ToList forces the Select, so all three Add calls run before SaveChanges; left
                // lazy, nothing would be added.
                var grupos = Enumerable.Range(1, 3).Select(i => ctx.Grupos.Add(new Grupo { Nombre = nombre + i, Materia = materia, Periodo = abierto, Tutor = tutor, Dia = "Lunes", HoraInicio = "0" + (6 + i) + ":00", HoraFin = "0" + (7 + i) + ":00" })).ToList();
                // No added entity refers to the closed period, so it is added explicitly; the open
                // period and the programme enter the context through the groups.
                ctx.Periodos.Add(cerrado);
                var estudiantes = Enumerable.Range(1, 2).Select(i => ctx.Estudiantes.Add(new Estudiante { Persona = persona() })).ToList();
                ctx.SaveChanges();
                return new Datos
                {
                    ProgramaId = programa.ProgramaId, PeriodoAbiertoId = abierto.PeriodoId, PeriodoCerradoId = cerrado.PeriodoId,
                    Estudiantes = estudiantes.Select(e => e.EstudianteId).ToArray(), Grupos = grupos.Select(g => g.GrupoId).ToArray()
                };
            }
        }

        /// <summary>
        /// estudiante is an index into d.Estudiantes (0 or 1), and periodoId falls back to the open
        /// period when null.
        /// </summary>
        private async Task<MatriculasController> Matricular(Datos d, int estudiante, string estado = "Activa", int? periodoId = null)
        {
            var controller = db.Controller(new MatriculasController());
            await controller.Create(new Matricula { EstudianteId = d.Estudiantes[estudiante], ProgramaId = d.ProgramaId, PeriodoId = periodoId ?? d.PeriodoAbiertoId, Estado = estado, FechaInicio = DateTime.Now });
            return controller;
        }

        [Fact]
        public async Task Create_MatriculaEstudiantesEnPeriodoAbierto()
        {
            var d = Crear();
            // Both allowed states are used: Activa for student 0 and PendientePago for student 1.
            Assert.Equal("Matricula agregada satisfactoriamente", Mensaje(await Matricular(d, 0)));
            await Matricular(d, 1, "PendientePago");
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(d.Estudiantes, ctx.Matriculas.Where(m => m.ProgramaId == d.ProgramaId).Select(m => m.EstudianteId).OrderBy(e => e).ToArray());
            // The enrolments' grid (MatriculaRepository.GetByProgramaId with its includes).
            var grid = ((ContentResult)db.Controller(new MatriculasController()).GetMatriculas(new Kendo.Mvc.UI.DataSourceRequest(), d.ProgramaId)).Content;
            // GetMatriculas returns the grid data as JSON text, so the checks are substring
            // matches on the total and on fields of the included person and period.
            Assert.Contains("\"Total\":2", grid);
            Assert.Contains("\"Apellidos\":\"Prueba\"", grid);
            Assert.Contains("\"PeriodoId\":" + d.PeriodoAbiertoId, grid);
        }

        [Fact]
        public async Task Create_RechazaEstadoEstudianteMatriculadoYPeriodoCerrado()
        {
            var d = Crear();
            // Every call here must be refused; the duplicate case can only be reached after the
            // successful enrolment of student 0 just before it.
            Assert.Equal("Solo se pueden crear matriculas con estados Activa o Pendiente Pago.", Mensaje(await Matricular(d, 0, "Inactiva")));
            Assert.Equal("Solo se pueden crear matriculas con estados Activa o Pendiente Pago.", Mensaje(await Matricular(d, 0, "Terminado")));
            Assert.Equal("Este periodo ya no esta habilitado para realizar matriculas.", Mensaje(await Matricular(d, 0, periodoId: d.PeriodoCerradoId)));
            await Matricular(d, 0);
            Assert.Equal("Este estudiante ya se encuentra matriculado en este programa.", Mensaje(await Matricular(d, 0)));
            // Exactly one row shows that none of the refused attempts wrote anything.
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(1, ctx.Matriculas.Count(m => m.ProgramaId == d.ProgramaId));

            // The same student may still enrol in another programme.
            var otro = Crear();
            var controller = db.Controller(new MatriculasController());
            await controller.Create(new Matricula { EstudianteId = d.Estudiantes[0], ProgramaId = otro.ProgramaId, PeriodoId = otro.PeriodoAbiertoId, Estado = "Activa", FechaInicio = DateTime.Now });
            Assert.Equal("Matricula agregada satisfactoriamente", Mensaje(controller));
        }

        [Fact]
        public async Task DeleteConfirmed_EliminaMatricula()
        {
            var d = Crear();
            await Matricular(d, 0);
            int id;
            using (var ctx = new EvdeNiaDlloEntities())
                id = ctx.Matriculas.Single(m => m.ProgramaId == d.ProgramaId).MatriculaId;
            // The cast fails unless DeleteConfirmed answers with a redirect.
            var result = (RedirectToRouteResult)await db.Controller(new MatriculasController()).DeleteConfirmed(id);
            Assert.Equal("Matricular", result.RouteValues["action"]);
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.False(ctx.Matriculas.Any(m => m.MatriculaId == id));
        }

        [Fact]
        public async Task ProgramaDesconocido_VaAlInicio()
        {
            // -1 is used as a programme id; both actions run on this one controller, and the
            // message is read once after both.
            var controller = db.Controller(new MatriculasController());
            // The two awaits run in order while the array is built.
            foreach (var result in new[] { await controller.Matricular(-1), await controller.Create(-1) })
                Assert.Equal("Home", ((RedirectToRouteResult)result).RouteValues["controller"]);
            Assert.Equal("El registro solicitado no existe.", Mensaje(controller));
        }

        [Fact]
        public void Periodos_Index_ListaPeriodosDeLaIglesia()
        {
            var d = Crear();
            var periodos = (IEnumerable<Periodo>)((ViewResult)db.Controller(new PeriodosController()).Index()).Model;
            Assert.Contains(periodos, p => p.PeriodoId == d.PeriodoAbiertoId);
            // Every listed period must belong to the signed-in church, reached through its
            // programme.
            Assert.All(periodos, p => Assert.Equal(db.IglesiaId, p.Programa.IglesiaId));

            // A period's end may be moved later, not into the past.
            DateTime fin;
            using (var ctx = new EvdeNiaDlloEntities())
            {
                var repositorio = new SYTAREX.Evdenia.Modelo.DAL.IBPS.PeriodoRepository(ctx);
                fin = ctx.Periodos.AsNoTracking().Single(p => p.PeriodoId == d.PeriodoAbiertoId).FechaFin;
                // Each call reads a fresh untracked copy of the open period with only FechaFin
                // changed, so the repository always receives an object the context is not
                // tracking.
                Func<DateTime, Periodo> cambio = f => { var p = ctx.Periodos.AsNoTracking().Single(x => x.PeriodoId == d.PeriodoAbiertoId); p.FechaFin = f; return p; };
                // Moving the end 10 days later is accepted and saved. The later move to yesterday
                // must throw, so the next context still reads fin plus 10 days.
                repositorio.Update(cambio(fin.AddDays(10)));
                ctx.SaveChanges();
                Assert.StartsWith("La fecha de fin del periodo ya no puede ser modificada", Assert.Throws<Exception>(() => repositorio.Update(cambio(DateTime.Now.AddDays(-1)))).Message);
            }
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(fin.AddDays(10), ctx.Periodos.Find(d.PeriodoAbiertoId).FechaFin);
        }

        [Fact]
        public async Task Horario_GuardaYReemplazaGrupos()
        {
            var d = Crear();
            await Matricular(d, 0);
            // Loads student 0's schedule page, then toggles groups by sign: a positive id calls
            // GetGrupoById(id, true) and a negative one GetGrupoById(-id, false). Posting the page
            // model saves the choice, and the saved GrupoIds come back sorted. For example, after
            // {g0, g1} the input {-g0, g2} is expected to leave {g1, g2}.
            Func<int[], Task<int[]>> guardar = async cambios =>
            {
                var controller = db.Controller(new GruposMatriculasController());
                // The GET, the toggles and the POST use one controller instance, so they act on
                // the same selection.
                var modelo = (MatriculaViewModel)((ViewResult)await controller.Horario(d.Estudiantes[0], d.PeriodoAbiertoId, d.ProgramaId)).Model;
                foreach (var grupo in cambios)
                    controller.GetGrupoById(Math.Abs(grupo), grupo > 0);
                await controller.Horario(modelo);
                using (var ctx = new EvdeNiaDlloEntities())
                    return ctx.GruposMatriculas.Where(g => g.MatriculaId == modelo.MatriculaId).Select(g => g.GrupoId).OrderBy(g => g).ToArray();
            };
            Assert.Equal(new[] { d.Grupos[0], d.Grupos[1] }, await guardar(new[] { d.Grupos[0], d.Grupos[1] }));
            // The page starts with the saved groups: dropping one and choosing another replaces them.
            Assert.Equal(new[] { d.Grupos[1], d.Grupos[2] }, await guardar(new[] { -d.Grupos[0], d.Grupos[2] }));

            // Deleting a saved group redirects to Index with no period, which leads on to the periods.
            int borrar, tercero = d.Grupos[2];
            using (var ctx = new EvdeNiaDlloEntities())
                borrar = ctx.GruposMatriculas.First(g => g.GrupoId == tercero).MateriasMatriculaId;
            var redireccion = (RedirectToRouteResult)await db.Controller(new GruposMatriculasController()).DeleteConfirmed(borrar);
            Assert.Equal("Index", redireccion.RouteValues["action"]);
            // The redirect carries no periodoId, so Index receives null and must itself redirect
            // to the Periodos controller.
            Assert.Equal("Periodos", ((RedirectToRouteResult)await db.Controller(new GruposMatriculasController()).Index((int?)redireccion.RouteValues["periodoId"])).RouteValues["controller"]);

            // A saved slot written with AM/PM runs from late morning past noon.
            using (var ctx = new EvdeNiaDlloEntities())
            {
                var grupo = ctx.Grupos.Find(d.Grupos[1]);
                // The times are rewritten in 12-hour form: "11:00 AM" to "1:00 PM" must come back
                // as hours 11 and 13.
                grupo.HoraInicio = "11:00 AM";
                grupo.HoraFin = "1:00 PM";
                ctx.SaveChanges();
            }
            // A new controller reloads the schedule so the changed times are read from the
            // database.
            var horario = db.Controller(new GruposMatriculasController());
            await horario.Horario(d.Estudiantes[0], d.PeriodoAbiertoId, d.ProgramaId);
            var franja = horario.HorariosList.Single(h => h.Grupo.GrupoId == d.Grupos[1]);
            Assert.Equal(new[] { 11, 13 }, new[] { franja.Grupo.StartDate.Hour, franja.Grupo.EndDate.Hour });
            Assert.True(franja.End > franja.Start);
        }

        [Fact]
        public async Task Notas_CreateYEdit_GuardanNota()
        {
            var d = Crear();
            await Matricular(d, 0);
            int grupoMatricula;
            using (var ctx = new EvdeNiaDlloEntities())
            {
                // The link between group 0 and the enrolment is inserted directly to give the
                // grade a parent row; its generated key is MateriasMatriculaId.
                var grupo = ctx.GruposMatriculas.Add(new GruposMatricula { GrupoId = d.Grupos[0], MatriculaId = ctx.Matriculas.Single(m => m.ProgramaId == d.ProgramaId).MatriculaId });
                ctx.SaveChanges();
                grupoMatricula = grupo.MateriasMatriculaId;
            }

            await db.Controller(new NotasController()).Create(new Nota { GruposMatriculaId = grupoMatricula, Valor = 4.5, Porcetaje = 30 });
            int notaId;
            using (var ctx = new EvdeNiaDlloEntities())
                notaId = ctx.Notas.Single(n => n.GruposMatriculaId == grupoMatricula).NotaId;
            // The edit posts the same NotaId with a new Valor, and only Valor is checked
            // afterwards.
            await db.Controller(new NotasController()).Edit(new Nota { NotaId = notaId, GruposMatriculaId = grupoMatricula, Valor = 3.8, Porcetaje = 30 });
            using (var ctx = new EvdeNiaDlloEntities())
                Assert.Equal(3.8, ctx.Notas.Single(n => n.NotaId == notaId).Valor);
        }
    }
}
