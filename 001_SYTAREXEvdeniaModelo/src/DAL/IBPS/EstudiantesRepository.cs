using SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS;
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity;
using System.Data.Entity.SqlServer;

namespace SYTAREX.Evdenia.Modelo.DAL.IBPS
{
    /// <summary>
    /// class <c>EstudiantesRepository</c>.
    /// Clase para aceder datos de <c>Estudiante</c>.
    /// </summary>   
    public class EstudiantesRepository : EntityFrameworkRepository<Estudiante>, IEstudiantesRepository
    {
        /// <summary>
        /// No overrides, so every base operation runs unfiltered by church.
        /// </summary>
        public EstudiantesRepository(EvdeNiaDlloEntities context) : base(context) { }
    }
}
