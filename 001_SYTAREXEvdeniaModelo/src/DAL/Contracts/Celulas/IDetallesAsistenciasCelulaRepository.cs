/*
 * Declares DetallesAsistenciasCelula data access on top of IRepository, adding a lookup by its
 * integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas
{
    public interface IDetallesAsistenciasCelulaRepository : IRepository<DetallesAsistenciasCelula>
    {
        DetallesAsistenciasCelula GetByKey(int _DetallesAsistenciasCelulaId);
    }
}
