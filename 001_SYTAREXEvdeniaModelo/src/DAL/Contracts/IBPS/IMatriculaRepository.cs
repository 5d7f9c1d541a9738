/*
 * Declares Matricula data access on top of IRepository, adding only a queryable filter by programa
 * id.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.IBPS
{
    public interface IMatriculaRepository : IRepository<Matricula>
    {
        IQueryable<Matricula> GetByProgramaId(int programaId);
    }
}
