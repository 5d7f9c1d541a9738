/*
 * Answers an HTTP GET with a fixed plain-text body and status 200, without touching any data
 * store.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace SYTAREX.Evdenia.Web.Controllers.Capacitaciones
{
    public class CapacitacionesApiController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage Get()
        {
            var response = Request.CreateResponse();
            response.Content = new StringContent("Hola");
            response.StatusCode = HttpStatusCode.OK;
            return response;
        }
    }
}
