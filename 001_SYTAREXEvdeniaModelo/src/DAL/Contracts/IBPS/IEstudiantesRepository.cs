/*
 * Declares the repository contract for Estudiante. Its empty body adds nothing to IRepository.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IEstudiantesRepository : IRepository<Estudiante>
    {
    }
}
