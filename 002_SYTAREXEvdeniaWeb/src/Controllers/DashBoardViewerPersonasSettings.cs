/*
 * Supplies models for the DevExpress dashboard viewer. One property points the viewer at the
 * DsPersonas dashboard type and the other at DsSeguimientos.
 */
using DevExpress.DashboardWeb.Mvc;
using SYTAREX.Evdenia.Web.Dashboards;
using System.Web;

namespace SYTAREX.Evdenia.Web.Controllers
{
	class DashboardViewerPersonasSettings
	{

		public static DashboardSourceModel Model
		{
			// Each read builds a new model instance, so callers never share one cached object.
			get { return DashboardSourceModel(); }
		}

		public static DashboardSourceModel ModelSeguimientos
		{
			get { return DashboardSourceSeguimientosModel(); }
		}


		static DashboardSourceModel DashboardSourceModel()
		{
			return new DashboardSourceModel
			{
				DashboardSource = typeof(DsPersonas)
			};
		}

		static DashboardSourceModel DashboardSourceSeguimientosModel()
		{
			return new DashboardSourceModel
			{
				DashboardSource = typeof(DsSeguimientos)
			};
		}


	}
}
