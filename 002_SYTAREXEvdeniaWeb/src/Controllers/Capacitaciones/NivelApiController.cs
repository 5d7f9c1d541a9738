/*
 * Exposes add, edit and remove endpoints for levels. Each endpoint creates a new BoardRepository
 * for the request and replies with status 200 and no body. The add endpoint reads orden, nombre
 * and programaId dynamically from the request JSON. The edit endpoint receives a bound Column. The
 * remove endpoint needs only columnId.
 */
using KanbanBoardWithSignalRAngularJSSol.Models;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace SYTAREX.Evdenia.Web.Controllers.Capacitaciones
{
    public class NivelApiController : ApiController
    {
        [HttpPost]
        public HttpResponseMessage AddNivel(JObject moveTaskParams)
        {
            dynamic parametros = moveTaskParams;
            var _boardService = new BoardRepository();

            // The three fields are cast one by one and then passed in this order (orden, nombre,
            // programaId) to the repository.
            var orden = (int)parametros.orden;
            var nombre = (string)parametros.nombre;
            var programaId = (int)parametros.programaId;

            _boardService.AddNivel(orden,nombre,programaId);

            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;

        }

        [HttpPut]
        public HttpResponseMessage EditNivel(Column nivel) {
            var _boardService = new BoardRepository();
            _boardService.EditNivel(nivel);
            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }

        [HttpDelete]
        public HttpResponseMessage RemoveNivel(JObject data)
        {
            dynamic datos = data;
            var _boardService = new BoardRepository();
            // Only columnId is read, so the level is identified by that id alone.
            _boardService.RemoveNivel((int)datos.columnId);
            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }
    }


}
