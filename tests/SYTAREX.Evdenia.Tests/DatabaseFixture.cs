using Npgsql;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Web.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Xunit;

namespace SYTAREX.Evdenia.Tests
{
    /// <summary>
    /// Creates the schema and seed anew on the tests' PostgreSQL database, once for all tests.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "001_SYTAREXEvdeniaModelo")))
                root = Path.GetDirectoryName(root);
            var database = Path.Combine(root, "001_SYTAREXEvdeniaModelo", "Database");
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["EvdeniaEntities"].ConnectionString))
            {
                connection.Open();
                foreach (var sql in new[] { "DROP SCHEMA IF EXISTS dbo CASCADE", File.ReadAllText(Path.Combine(database, "schema.sql")), File.ReadAllText(Path.Combine(database, "seed.sql")) })
                    using (var command = new NpgsqlCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
        }

        /// <summary>The church of the signed-in user.</summary>
        public int IglesiaId { get; private set; }

        /// <summary>
        /// A request of a new user, with its session, as HttpContext.Current. The user has a new church
        /// on plan FREE, so the members that one test adds do not count against the 50 of another.
        /// </summary>
        public HttpContext SignIn()
        {
            var usuario = Unique("usuario");
            using (var db = new EvdeNiaDlloEntities())
            {
                var iglesia = db.Iglesias.Add(new Iglesia { Nombre = usuario, MunicipioId = "1", Plan = "FREE", FechaRegistro = DateTime.Now });
                db.UsuariosIglesias.Add(new UsuariosIglesias { UsuarioId = usuario, Iglesia = iglesia });
                db.SaveChanges();
                IglesiaId = iglesia.IglesiaId;
            }
            // With a current request, Mono reads the configuration as a web application's: the
            // tests' folder stands as its root, with App.config copied there as web.config.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 60, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.User = new GenericPrincipal(new GenericIdentity(usuario, "Forms"), new string[0]);
            HttpContext.Current = context;
            return context;
        }

        /// <summary>A name no other test's row has.</summary>
        public static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The last message the controller showed.</summary>
        public static string Mensaje(Controller controller)
        {
            return ((List<Alert>)controller.TempData[EvdeniaController.MensajesKey]).Last().Message;
        }

        /// <summary>
        /// The controller on a request of the signed-in user, as MVC would run it.
        /// </summary>
        public T Controller<T>(T controller) where T : Controller
        {
            var context = new HttpContextWrapper(HttpContext.Current ?? SignIn());
            controller.ControllerContext = new ControllerContext(context, new RouteData(), controller);
            controller.Url = new UrlHelper(new RequestContext(context, new RouteData()), RouteTable.Routes);
            return controller;
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
