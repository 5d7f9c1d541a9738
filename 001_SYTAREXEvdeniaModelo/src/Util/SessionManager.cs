/*
 * Reads the signed-in user's id and that user's church id from the current HTTP request, caching
 * the church id in session state.
 */
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using Microsoft.AspNet.Identity;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Util
{
    public class SessionManager
    {
        public static string UserId
        {
            get
            {
                return HttpContext.Current.User.Identity.GetUserId();
            }
        }
        public static int IglesiaId
        {
            get
            {
                // A missing or zero entry triggers a lookup by user id. If no church is found the
                // session stays empty and the getter returns 0, because Convert.ToInt32 of null is
                // 0.
                if (HttpContext.Current.Session["IglesiaId"] == null || System.Convert.ToInt32(HttpContext.Current.Session["IglesiaId"]) == 0)
                {
                    var iglesia = new UsuariosIglesiasRepository().GetByUsuarioId(UserId);
                    if (iglesia != null)
                        IglesiaId = iglesia.IglesiaId;
                }
                return System.Convert.ToInt32(HttpContext.Current.Session["IglesiaId"]);
            }
            set
            {
                HttpContext.Current.Session["IglesiaId"] = value;
            }
        }
    }


}
