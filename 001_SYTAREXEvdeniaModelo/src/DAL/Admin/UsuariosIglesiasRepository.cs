/*
 * Finds a user's UsuariosIglesias link. The parameterless constructor builds its own
 * EvdeNiaDlloEntities context instead of sharing a caller's.
 */
using System.Linq;
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Admin
{
    public class UsuariosIglesiasRepository : EntityFrameworkRepository<UsuariosIglesias>
    {

        public UsuariosIglesiasRepository() : this(new EvdeNiaDlloEntities())
        {
        }

        public UsuariosIglesiasRepository(EvdeNiaDlloEntities context) : base(context)
        {
        }

        public UsuariosIglesias GetByUsuarioId(string usuarioId)
        {
            // The first match wins if a user has several rows; the result is null if there are
            // none.
            return GetAll().FirstOrDefault(i => i.UsuarioId == usuarioId);
        }

    }

}
