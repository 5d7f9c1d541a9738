/*
 * Declares the service contract for Paise. Its empty body adds nothing to IEvdeNiaService.
 */
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.Services.Contracts
{
    public interface IPaiseService : IEvdeNiaService<Paise>
    {
    }
}
