using DevExpress.DashboardWeb;

namespace SYTAREX.Evdenia.Web.Dashboards
{
    /// <summary>
    /// The follow-ups' dashboard, drawn by the dashboard stand-in.
    /// </summary>
    public class DsSeguimientos : Dashboard
    {
        public DsSeguimientos()
        {
            Title = "Seguimientos";
        }
    }
}
