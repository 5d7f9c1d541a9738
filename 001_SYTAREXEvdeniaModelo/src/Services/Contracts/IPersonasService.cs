/*
 * Extends the generic Persona service with per-persona queries for seguimientos and ministerios, a
 * listing of personas en seguimiento, and a validation method.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Linq;
namespace SYTAREX.Evdenia.Modelo.Services.Contracts
{
    public interface IPersonasService : IEvdeNiaService<Persona>
    {
        IQueryable<SeguimientosPersona> GetSeguimientos(int personaId);
        IQueryable<LideresMinisterios> GetMinisterios(int personaId);
        IQueryable<Persona> GetPersonasEnSeguimiento();
        void ValidarPersona(Persona persona);
        /// <summary>
        /// These overloads take the persona with its SeguimientosPersona and LideresMinisterios
        /// lists, beside the single-entity Edit and Create inherited from IEvdeNiaService.
        /// </summary>
        void Edit(Persona entity, List<SeguimientosPersona> seguimientos, 
            List<LideresMinisterios> ministerios);
        void Create(Persona entity, List<SeguimientosPersona> seguimientos, 
            List<LideresMinisterios> ministerios);
    }
}
