/*
 * Extends the generic repository contract for Iglesia and restates its GetByKey lookup.
 */
using SYTAREX.Evdenia.Modelo.Entities;


namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin
{
    public interface IIglesiaRepository: IRepository<Iglesia>
    {
        Iglesia GetByKey(int _IglesiaId);
    }
}
