/*
 * Runs once at start and registers the Web API routes and filter, the global MVC filters and the
 * MVC routes, in that order. The default route sends the site root to Home/Index.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace SYTAREX.Evdenia.Web
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config =>
            {
                config.MapHttpAttributeRoutes();
                config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
                // Web API has its own filter pipeline, so this AuthorizeAttribute is what requires
                // sign-in for API calls. The MVC one added below does not apply to them.
                config.Filters.Add(new System.Web.Http.AuthorizeAttribute());
            });

            // Every page needs a signed-in user; the sign-in page allows anonymous access.
            GlobalFilters.Filters.Add(new HandleErrorAttribute());
            GlobalFilters.Filters.Add(new System.Web.Mvc.AuthorizeAttribute());

            // Requests for .axd handlers bypass MVC routing.
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
