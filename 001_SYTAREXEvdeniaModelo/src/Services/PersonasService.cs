/*
 * Registers and edits church members together with their follow-up assignments and ministry leader
 * entries, staging all of them on one shared context and writing them with a single unit-of-work
 * save. Create and the list-taking Edit run the same pipeline. SetupPersona turns posted checkbox
 * strings and the session church into entity fields, and ValidarPersona checks the business rules.
 * The follow-up and ministry lists are then attached before the person is added or updated. Edit
 * replaces the stored lists instead of merging them. Follow-up rules are checked by a separate
 * SeguimientosPersonasService that has its own context.
 */
using SYTAREX.Evdenia.Modelo.DAL;
using SYTAREX.Evdenia.Modelo.DAL.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Admin;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Ministerios;
using SYTAREX.Evdenia.Modelo.DAL.Contracts.Miembros;
using SYTAREX.Evdenia.Modelo.DAL.Miembros;
using SYTAREX.Evdenia.Modelo.DAL.Ministerios;
using SYTAREX.Evdenia.Modelo.Entities;
using SYTAREX.Evdenia.Modelo.Services.Contracts;
using SYTAREX.Evdenia.Modelo.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYTAREX.Evdenia.Modelo.Services
{
    public partial class PersonasService : IPersonasService, IEvdeNiaService<Persona>
    {
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly IPersonaRepository _repository;
        private readonly IIglesiaRepository iglesiaRepository;
        private readonly ISeguimientosPersonaRepository _seguimientosPersonaRepository;
        private readonly ISeguimientosPersonasService _seguimientosPersonasService;
        private readonly ILideresMinisteriosRepository _lideresMinisteriosRepository;
        /// <summary>
        /// Gives one context to the factory and every repository, so they work on the same tracked
        /// entities; only the follow-up service builds its own.
        /// </summary>
        public PersonasService()
        {
            EvdeNiaDlloEntities db = new EvdeNiaDlloEntities();
            this._uowFactory = new EntityFrameworkUnitOfWorkFactory(db);
            this._repository = new PersonaRepository(db);
            this._seguimientosPersonaRepository = new SeguimientosPersonaRepository(db);
            this._seguimientosPersonasService = new SeguimientosPersonasService();
            this._lideresMinisteriosRepository = new LideresMinisteriosRepository(db);
            this.iglesiaRepository = new IglesiaRepository(db);
        }
        public PersonasService(IUnitOfWorkFactory uowFactory, IPersonaRepository repository)
        {
            this._uowFactory = uowFactory;
            this._repository = repository;
            // The other repositories share the given repository's context, so one save writes them all.
            EvdeNiaDlloEntities db = ((PersonaRepository)repository).Context;
            this._seguimientosPersonaRepository = new SeguimientosPersonaRepository(db);
            this._seguimientosPersonasService = new SeguimientosPersonasService();
            this._lideresMinisteriosRepository = new LideresMinisteriosRepository(db);
            this.iglesiaRepository = new IglesiaRepository(db);
        }

        public IQueryable<Persona> GetAll()
        {
            return _repository.GetAll();
        }
        public IQueryable<Persona> GetAll(string include)
        {
            return _repository.GetAll(include);
        }

        public IQueryable<SeguimientosPersona> GetSeguimientos(int personaId)
        {
            return _seguimientosPersonaRepository.GetAll().Where(p => p.PersonaId == personaId);
        }

        public IQueryable<LideresMinisterios> GetMinisterios(int personaId)
        {
            return _lideresMinisteriosRepository.GetAll("Ministerio").Where(p => p.PersonaId == personaId);
        }

        public IQueryable<Persona> GetPersonasEnSeguimiento()
        {
            return _repository.GetAll().Where(p => p.EnSeguimiento);
        }

        /// <summary>
        /// SetupPersona must run first because ValidarPersona and AgregarSeguimientos read the
        /// IglesiaId and flags it sets. Any exception before the final line means Save is never
        /// called.
        /// </summary>
        public void Create(Persona entity, List<SeguimientosPersona> seguimientos, List<LideresMinisterios> ministerios)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                SetupPersona(entity);
                ValidarPersona(entity);

                AgregarSeguimientos(entity, seguimientos);

                entity.FechaRegistro = DateTime.Now;

                this.AgregarMinisterios(entity, ministerios);


                _repository.Add(entity);
                unit.Save();
            }
        }

        public void Create(Persona entity)
        {
            // With empty lists, a person whose EnSeguimientoStr is "on" is rejected, since
            // AgregarSeguimientos needs at least one follow-up.
            Create(entity, new List<SeguimientosPersona>(), new List<LideresMinisterios>());
        }

        /// <summary>
        /// Saves the person as given: the flags are kept, not read again from the form's fields.
        /// </summary>
        public void Edit(Persona entity)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                _repository.Update(entity);
                unit.Save();
            }
        }

        /// <summary>
        /// Clearing the navigation objects stops Add from also adding a Ministerio or Persona
        /// graph. Each entry is tied to this person's id, and its key is set to 0 so it is added as
        /// a new row.
        /// </summary>
        private void AgregarMinisterios(Persona entity, List<LideresMinisterios> ministerios)
        {
            foreach (var mp in ministerios)
            {
                mp.Ministerio = null;
                mp.Persona = null;
                mp.PersonaId = entity.PersonaId;
                mp.EncargadosMinisterioId = 0;
                this._lideresMinisteriosRepository.Add(mp);
            }
        }

        public Persona GetByKey(int id)
        {
            return _repository.GetByKey(id);
        }

        public void Edit(Persona entity, List<SeguimientosPersona> seguimientos, List<LideresMinisterios> ministerios)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                SetupPersona(entity);
                ValidarPersona(entity);

                // Stored follow-ups are removed and the posted ones re-added, so the posted list
                // becomes the complete set. Ministries follow the same pattern, and an empty
                // ministry list clears them all.
                EliminarSeguimientos(entity);
                AgregarSeguimientos(entity, seguimientos);


                //Eliminar ministerios de la persona
                EliminarMinisterios(entity);

                //Agregar ministerios de la persona
                this.AgregarMinisterios(entity, ministerios);

                _repository.Update(entity);
                unit.Save();
            }
        }

        private void EliminarMinisterios(Persona entity)
        {
            // Finds the stored rows by PersonaId and marks each for removal; the deletes are
            // written by the caller's Save.
            foreach (var lider in _lideresMinisteriosRepository.GetAll().Where(m => m.PersonaId == entity.PersonaId))
            {
                _lideresMinisteriosRepository.Remove(lider);
            }
        }

        private void EliminarSeguimientos(Persona entity)
        {
            foreach (var segUs in GetSeguimientos(entity.PersonaId))
            {
                _seguimientosPersonaRepository.Remove(segUs);
            }
        }

        /// <summary>
        /// EnSeguimiento true with a null or empty list throws. EnSeguimiento false with null
        /// returns without adding anything. Otherwise each item is validated, then added.
        /// </summary>
        private void AgregarSeguimientos(Persona entity, List<SeguimientosPersona> seguimientos)
        {
            //Guardar seguimientos
            if (entity.EnSeguimiento)
            {
                if (seguimientos == null || seguimientos.Count == 0)
                {
                    throw new Exception("Si la persona esta en seguimiento, debe tener al menos un seguimiento asignado");
                }
            }
            if (seguimientos == null)
                return;
            // The follow-ups to be saved are validated as this person's, before any is changed.
            foreach (var item in seguimientos)
                item.PersonaId = entity.PersonaId;
            // ValidarSeguimientoPersona compares PersonaId with EncargadoId, which is why
            // PersonaId is set just above.
            ValidarSeguimientos(seguimientos);
            foreach (var item in seguimientos)
            {
                item.Encargado = null;
                item.Seguimiento = null;
                // The key is reset and the navigations are cleared so each follow-up is inserted
                // as a new row without re-adding its Encargado, Seguimiento or Persona.
                item.SeguimientosPersonaId = 0;
                item.PersonaId = entity.PersonaId;
                item.Persona = null;
                _seguimientosPersonaRepository.Add(item);
            }
        }

        public void Delete(int id)
        {
            using (IUnitOfWork unit = this._uowFactory.Create())
            {
                _repository.Remove(_repository.GetByKey(id));
                unit.Save();
            }

        }

        private void SetupPersona(Persona persona)
        {
            // IglesiaId always comes from the session, overriding any posted value. A checked
            // checkbox posts "on" and an unchecked one posts nothing, so "on" maps to true and
            // null or any other text maps to false.
            persona.IglesiaId = SessionManager.IglesiaId;
            persona.Convertido = persona.ConvertidoStr == "on";
            persona.EnSeguimiento = persona.EnSeguimientoStr == "on";
            persona.Masculino = persona.MasculinoStr == "on";
            persona.Bautizado = persona.BautizadoStr == "on";
        }

        /// <summary>
        /// Public because SeguimientosPersonasService.Create also calls it on a loaded person. The
        /// first failing rule throws an Exception whose message is meant for the user.
        /// </summary>
        public void ValidarPersona(Persona persona)
        {
            ValidarSeguimientos(persona.SeguimientosPersonas);
            if (persona.Edad < 0)
                throw new Exception("La fecha de nacimiento debe ser menor a la fecha actual");
            if (!persona.FechaIngreso.HasValue)
                throw new Exception("El campo Fecha Ingreso es requerido");
            if (persona.IglesiaId == 0)
                throw new Exception("Usuario debe estar logueado, intente iniciando sesión nuevamente.");
            //Si es free, solo puede crear 50 churchMembers
            if (iglesiaRepository.GetByKey(SessionManager.IglesiaId).Plan == "FREE" && _repository.GetAll().Count() >= 50)
            {
                // With plan FREE, 50 people already returned by the repository means the 51st is
                // rejected; the list-taking Edit runs this check too.
                throw new Exception("Tu cuenta trial solo permite 50 miembros, debes subir tu plan, contactanos a contacto@soporte.example");
            }
            if (!String.IsNullOrEmpty(persona.Identificacion))
            {
                // Excludes the person's own PersonaId, so re-saving a member with an unchanged
                // number passes, while another member of the same church holding that number
                // raises the error.
                if (_repository.GetAll().Any(p => p.Identificacion == persona.Identificacion && p.IglesiaId == SessionManager.IglesiaId && 
                p.PersonaId != persona.PersonaId))
                {
                    throw new Exception(String.Format("La persona con identificación {0} ya se encuentra registrada", persona.Identificacion));
                }
            }
            if (persona.Bautizado)
            {
                if (!persona.FechaBautismo.HasValue)
                {
                    throw new Exception("Seleccione la fecha de bautismo");
                }
                
            }

        }

        public  void ValidarSeguimientos(ICollection<SeguimientosPersona> seguimientosPersonasList)
        {
            if (seguimientosPersonasList == null)
                return;
            foreach (var item in seguimientosPersonasList)
            {
                // The follow-up service queries through its own context, so it sees only rows
                // already stored, not ones staged here.
                _seguimientosPersonasService.ValidarSeguimientoPersona(item);
            }

        }
        
    }

}
