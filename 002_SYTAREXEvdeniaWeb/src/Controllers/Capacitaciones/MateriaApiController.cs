/*
 * Exposes add, edit and remove endpoints that each create a new BoardRepository for the request,
 * forward the call to it, and reply with status 200 and no body. The add endpoint converts posted
 * JSON to the Task model. The edit endpoint receives a bound Task. The remove endpoint reads
 * columnId and materiaId dynamically from the request JSON.
 */
using KanbanBoardWithSignalRAngularJSSol.Models;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace SYTAREX.Evdenia.Web.Controllers.Capacitaciones
{
    public class MateriaApiController : ApiController
    {
        [HttpPost]
        public HttpResponseMessage AddMateria(JObject materia) {
            var _boardService = new BoardRepository();

            // The JSON is mapped onto the Task model by property name before it reaches the
            // repository.
            var _materia = materia.ToObject<Task>();

            _boardService.AddMateria(_materia);
            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }

        [HttpPut]
        public HttpResponseMessage EditMateria(Task materia) {
            var _boardService = new BoardRepository();
            _boardService.EditMateria(materia);
            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }

        [HttpDelete]
        public HttpResponseMessage RemoveMateria(JObject data)
        {
            dynamic datos = data;
            var _boardService = new BoardRepository();
            // Both ids must be present and convertible to int for these casts to succeed.
            _boardService.RemoveMateria((int)datos.columnId, (int)datos.materiaId);
            var response = Request.CreateResponse();
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }
    }


}
