/*
 * Provides create, read, update and delete endpoints for Programa records through one Entity
 * Framework context per controller instance, which Dispose releases. Single reads and deletes use
 * FindAsync and return 404 when nothing matches. PUT requires the route id to equal ProgramaId and
 * saves the whole entity as modified. A concurrency failure on that save becomes 404 if the row no
 * longer exists and is rethrown otherwise.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;

namespace SYTAREX.Evdenia.Web.Controllers.Capacitaciones
{
    public class ProgramasApiController : ApiController
    {
        private EvdeNiaDlloEntities db = new EvdeNiaDlloEntities();

        // GET: api/ProgramasApi
        public IQueryable<Programa> GetProgramas()
        {
            // The set is returned as a query, so it runs when the response is serialized rather
            // than here.
            return db.Programas;
        }

        // GET: api/ProgramasApi/5
        [ResponseType(typeof(Programa))]
        public async Task<IHttpActionResult> GetPrograma(int id)
        {
            Programa programa = await db.Programas.FindAsync(id);
            if (programa == null)
            {
                return NotFound();
            }

            return Ok(programa);
        }

        // PUT: api/ProgramasApi/5
        [ResponseType(typeof(void))]
        public async Task<IHttpActionResult> PutPrograma(int id, Programa programa)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // Rejects a body that names a different record than the URL, for example PUT to /5
            // with ProgramaId 6 returns 400.
            if (id != programa.ProgramaId)
            {
                return BadRequest();
            }

            // Marking the entity Modified makes the save write every mapped column from the
            // request body, not only the changed ones.
            db.Entry(programa).State = EntityState.Modified;

            try
            {
                await db.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Tells a record deleted in the meantime apart from a genuine edit conflict.
                if (!ProgramaExists(id))
                {
                    return NotFound();
                }
                else
                {
                    throw;
                }
            }

            return StatusCode(HttpStatusCode.NoContent);
        }

        // POST: api/ProgramasApi
        [ResponseType(typeof(Programa))]
        public async Task<IHttpActionResult> PostPrograma(Programa programa)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            db.Programas.Add(programa);
            await db.SaveChangesAsync();

            // The Location header is built from the DefaultApi route using the key known after the
            // save.
            return CreatedAtRoute("DefaultApi", new { id = programa.ProgramaId }, programa);
        }

        // DELETE: api/ProgramasApi/5
        [ResponseType(typeof(Programa))]
        public async Task<IHttpActionResult> DeletePrograma(int id)
        {
            Programa programa = await db.Programas.FindAsync(id);
            if (programa == null)
            {
                return NotFound();
            }

            db.Programas.Remove(programa);
            await db.SaveChangesAsync();

            return Ok(programa);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the context that every action of this controller shares.
                db.Dispose();
            }
            base.Dispose(disposing);
        }

        private bool ProgramaExists(int id)
        {
            return db.Programas.Count(e => e.ProgramaId == id) > 0;
        }
    }
}
