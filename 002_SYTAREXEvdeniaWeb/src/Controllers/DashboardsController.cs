/*
 * MVC controller for the dashboard pages. The page actions only render their views. Each partial
 * action renders a named viewer partial with a model from DashboardViewerPersonasSettings, and its
 * paired export action passes that same model to DashboardViewerExtension.Export, so the export
 * matches what the viewer shows.
 */
using DevExpress.DashboardWeb;
using DevExpress.DashboardWeb.Mvc;
using System;
using System.Web;
using System.Web.Mvc;
using SYTAREX.Evdenia.Web.Util;

namespace SYTAREX.Evdenia.Web.Controllers {
	public class DashboardsController : EvdeniaController
	{
		public ActionResult Index() {
			
			return View();
		}
		public ActionResult DashboardDesigner() {
			return View();
		}

		public ActionResult DashboardPersonas()
		{

			return View();
		}

		/// <summary>
		/// ASP.NET request validation is turned off for this action, so posted viewer state that
		/// contains markup-like text is not rejected.
		/// </summary>
		[ValidateInput(false)]
		public ActionResult DashboardViewerPersonasPartial() {
			return PartialView("_DashboardViewerPersonasPartial", DashboardViewerPersonasSettings.Model);
		}
		public FileStreamResult DashboardViewerPersonasPartialExport() {
			return DashboardViewerExtension.Export("DashboardViewerPersonas", DashboardViewerPersonasSettings.Model);
		}

		[ValidateInput(false)]
		public ActionResult DashboardViewerSeguimientosPartial()
		{
			return PartialView("_DashboardViewerSeguimientosPartial", DashboardViewerPersonasSettings.ModelSeguimientos);
		}
		public FileStreamResult DashboardViewerSeguimientosPartialExport()
		{
			return DashboardViewerExtension.Export("DashboardViewerSeguimientos", DashboardViewerPersonasSettings.ModelSeguimientos);
		}


	}
}
