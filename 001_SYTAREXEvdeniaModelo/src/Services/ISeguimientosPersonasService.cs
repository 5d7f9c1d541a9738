/*
 * Generic service for SeguimientosPersona plus a validation method for one seguimiento; unlike the
 * other service contracts, it sits outside the Contracts namespace.
 */
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using SYTAREX.Evdenia.Modelo.Entities;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public interface ISeguimientosPersonasService : IEvdeNiaService<SeguimientosPersona>
    {
        void ValidarSeguimientoPersona(SeguimientosPersona seguimiento);
    }
}
