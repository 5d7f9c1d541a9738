// Plain stand-in for the DevExpress dashboard renderer (not served here): a dashboard is drawn as a
// titled panel, and its export is a small text file that names it.
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace DevExpress.DashboardWeb
{
    /// <summary>Base of a project's dashboards: only the title is drawn by this stand-in.</summary>
    public class Dashboard
    {
        public string Title { get; set; }

        public static Dashboard Create(object source)
        {
            var type = source as Type;
            return type != null ? (Dashboard)Activator.CreateInstance(type) : source as Dashboard ?? new Dashboard();
        }
    }
}

namespace DevExpress.DashboardWeb.Mvc
{
    using DevExpress.DashboardWeb;

    public class DashboardSourceModel
    {
        /// <summary>The dashboard's type (or instance) to show.</summary>
        public object DashboardSource { get; set; }
    }

    public static class DashboardViewerExtension
    {
        /// <summary>The viewer of a dashboard, drawn plainly as a titled panel.</summary>
        public static IHtmlString Render(string name, DashboardSourceModel model)
        {
            var dashboard = Dashboard.Create(model.DashboardSource);
            return new HtmlString("<div class=\"dashboard-viewer\" id=\"" + HttpUtility.HtmlAttributeEncode(name) + "\"><h3>"
                + HttpUtility.HtmlEncode(dashboard.Title) + "</h3><p>(dashboard stand-in)</p></div>");
        }

        /// <summary>The exported file of the viewer named.</summary>
        public static FileStreamResult Export(string name, DashboardSourceModel model)
        {
            var dashboard = Dashboard.Create(model.DashboardSource);
            var text = "Dashboard: " + dashboard.Title + "\r\nViewer: " + name + "\r\nExported: " + DateTime.Now.ToString("s") + "\r\n";
            return new FileStreamResult(new MemoryStream(Encoding.UTF8.GetBytes(text)), "text/plain")
            {
                FileDownloadName = name + ".txt"
            };
        }
    }
}
