/*
 * Manages follow-up assignments that link a person, a follow-up type and a person in charge.
 * Writes are checked by ValidarSeguimientoPersona first. Create also marks the person as being
 * followed up and re-runs the person rules through a new PersonasService, then stages both changes
 * and saves them in one unit. The repositories and the unit-of-work factory share the one context
 * created in the constructor.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Miembros;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public class SeguimientosPersonasService : ISeguimientosPersonasService, IEvdeNiaService<SeguimientosPersona>
    {
        private SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros.ISeguimientosPersonaRepository repository;
        private SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros.IPersonaRepository personaRepository;
        private readonly IUnitOfWorkFactory _uowFactory;
        public SeguimientosPersonasService()
        {
            var db = new EvdeNiaDlloEntities();
            this.repository = new SeguimientosPersonaRepository(db);
            this._uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this.personaRepository = new PersonaRepository(db);
        }

        public IQueryable<SeguimientosPersona> GetAll()
        {
            // Eager-loads each assignment's Persona.
            return repository.GetAll("Persona");
        }


        public void Create(SeguimientosPersona entity)
        {
            using(IUnitOfWork unit = this._uowFactory.Create())
            {
                ValidarSeguimientoPersona(entity);
                var persona = personaRepository.GetByKey(entity.PersonaId);
                persona.EnSeguimiento = true;
                // The person is validated after EnSeguimiento is set, so the rules see the updated
                // flag; this check runs through a separate service with its own context.
                new PersonasService().ValidarPersona(persona);
                personaRepository.Update(persona);
                repository.Add(entity);
                unit.Save();
            }
        }

        public SeguimientosPersona GetByKey(int id)
        {
            return repository.GetByKey(id);
        }

        public void Edit(SeguimientosPersona entity)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                ValidarSeguimientoPersona(entity);
                repository.Update(entity);
                unit.Save();
            }
        }

        public void Delete(int id)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                repository.Remove(repository.GetByKey(id));
                unit.Save();
            }

        }



        public void ValidarSeguimientoPersona(SeguimientosPersona seguimiento)
        {
            // A person cannot be their own person in charge: PersonaId 5 with EncargadoId 5
            // throws.
            if (seguimiento.PersonaId == seguimiento.EncargadoId)
            {
                throw new Exception("La persona a la que se le va a hacer el seguimiento no puede ser el encargado.");
            }
            // The duplicate check ignores the record itself: editing record 7 with its own
            // SeguimientoId and PersonaId passes, while a second record with the same pair throws.
            if (repository.GetAll().Any(s =>s.SeguimientoId == seguimiento.SeguimientoId && s.PersonaId == seguimiento.PersonaId && 
            s.SeguimientosPersonaId !=seguimiento.SeguimientosPersonaId))
            {
                throw new Exception("Esta persona ya tiene asignado este seguimiento.");
            }
        }
    }
}
