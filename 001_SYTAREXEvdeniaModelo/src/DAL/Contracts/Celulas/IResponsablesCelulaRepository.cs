/*
 * Declares ResponsablesCelula data access on top of IRepository, adding a lookup by integer key.
 */
using SYTAREX.Evdenia.Modelo.Entities;
namespace SYTAREX.Evdenia.Modelo.DAL.Contracts.Celulas
{
    public interface IResponsablesCelulaRepository : IRepository<ResponsablesCelula>
    {
        ResponsablesCelula GetByKey(int _ResponsablesCelulaId);
    }
}
