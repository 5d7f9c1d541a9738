using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Util
{
    /// <summary>
    /// A message shown to the user by the layout, styled by AlertStyles.
    /// </summary>
    [Serializable]
    public class Alert
    {
        public string AlertStyle { get; set; }
        public string Message { get; set; }
        public bool Dismissable { get; set; }
    }

    /// <summary>
    /// Base of the app's controllers. Messages are kept in TempData, so they show on the page of
    /// this request or, after a redirect, of the next one.
    /// </summary>
    public abstract class EvdeniaController : Controller
    {
        public const string MensajesKey = "Mensajes";

        public void MostrarMensaje(string mensaje, TipoMensaje tipo, bool dismissable = false)
        {
            var mensajes = TempData.ContainsKey(MensajesKey) ? (List<Alert>)TempData[MensajesKey] : new List<Alert>();
            mensajes.Add(new Alert { AlertStyle = Estilo(tipo), Message = mensaje, Dismissable = dismissable });
            TempData[MensajesKey] = mensajes;
        }

        public void MostrarMensaje(Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            MostrarMensaje(ex.Message, TipoMensaje.Error, true);
        }

        /// <summary>
        /// The record asked for does not exist or belongs to another church: back to the home page.
        /// </summary>
        public ActionResult InicioOnNotFound()
        {
            MostrarMensaje("El registro solicitado no existe.", TipoMensaje.Warning, true);
            return RedirectToAction("Index", "Home");
        }

        private static string Estilo(TipoMensaje tipo)
        {
            switch (tipo)
            {
                case TipoMensaje.Success: return AlertStyles.Success;
                case TipoMensaje.Information: return AlertStyles.Information;
                case TipoMensaje.Warning: return AlertStyles.Warning;
                default: return AlertStyles.Danger;
            }
        }
    }
}
