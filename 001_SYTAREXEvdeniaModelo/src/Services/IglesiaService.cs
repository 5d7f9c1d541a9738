using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public partial class IglesiaService : IIglesiaService, IEvdeNiaService<Iglesia>
    {
    }
}
