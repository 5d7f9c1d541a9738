using DevExpress.DashboardWeb;

namespace SYTAREX.Evdenia.Web.Dashboards
{
    /// <summary>
    /// The members' dashboard, drawn by the dashboard stand-in.
    /// </summary>
    public class DsPersonas : Dashboard
    {
        public DsPersonas()
        {
            Title = "Personas";
        }
    }
}
