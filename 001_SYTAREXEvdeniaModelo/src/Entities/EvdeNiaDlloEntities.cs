/*
 * Entity Framework 6 context that exposes each entity as a DbSet and applies one shared
 * configuration from both constructors. OnModelCreating adds nothing, so the model is built from
 * conventions plus the data annotations on the entity classes. Lazy loading and proxies are off.
 * Navigation properties, and computed properties that read them such as Grupo.NombreTutor or
 * Materia.ProgramaId, therefore see only what a query loaded with Include or what the context
 * already tracks.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class EvdeNiaDlloEntities : DbContext
    {
        /// <summary>
        /// Uses the connection string named EvdeniaEntities from the config file, and throws if
        /// that name is missing.
        /// </summary>
        public EvdeNiaDlloEntities()
            : base("name=EvdeniaEntities")
        {
            Configure();
        }

        /// <summary>
        /// Accepts either a config entry written as "name=..." or a full connection string, then
        /// applies the same settings as the parameterless constructor.
        /// </summary>
        public EvdeNiaDlloEntities(string nameOrConnectionString)
            : base(nameOrConnectionString) {
            Configure();
        }

        /// <summary>
        /// Must run in each constructor, because the settings apply only to this context instance.
        /// </summary>
        private void Configure()
        {

            this.Configuration.AutoDetectChangesEnabled = true;
            // With both off, entities are plain objects, and reading an unloaded navigation
            // returns null rather than querying the database.
            this.Configuration.LazyLoadingEnabled = false;
            this.Configuration.ProxyCreationEnabled = false;
            // SaveChanges first checks the Required, Range, MaxLength and StringLength
            // annotations. If any check fails it throws DbEntityValidationException, and nothing
            // is written.
            this.Configuration.ValidateOnSaveEnabled = true;
        }

        /// <summary>
        /// Left empty, so no fluent mappings override the annotations.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }


        public virtual DbSet<ConceptosFinanzas> ConceptosFinanzas { get; set; }
        public virtual DbSet<MovimientoFinanzas> MovimientoFinanzas { get; set; }       
        public virtual DbSet<DetalleMovimientoFinanzas> DetalleMovimientoFinanzas { get; set; }

        public virtual DbSet<AsistenciasCelula> AsistenciasCelulas { get; set; }
        public virtual DbSet<Celula> Celulas { get; set; }
        public virtual DbSet<Departamento> Departamentos { get; set; }
        public virtual DbSet<DetallesAsistenciasCelula> DetallesAsistenciasCelulas { get; set; }
        public virtual DbSet<Iglesia> Iglesias { get; set; }
        public virtual DbSet<Municipio> Municipios { get; set; }
        public virtual DbSet<Paise> Paises { get; set; }
        public virtual DbSet<Persona> Personas { get; set; }
        public virtual DbSet<ResponsablesCelula> ResponsablesCelulas { get; set; }
        public virtual DbSet<TiposReunione> TiposReuniones { get; set; }
        public virtual DbSet<Ocupacion> Ocupaciones { get; set; }
        public virtual DbSet<Seguimiento> Seguimientos { get; set; }
        public virtual DbSet<SeguimientosPersona> SeguimientosPersonas { get; set; }
        public virtual DbSet<Area> Areas { get; set; }
        public virtual DbSet<Coordinador> Coordinadores { get; set; }
        public virtual DbSet<Estudiante> Estudiantes { get; set; }
        public virtual DbSet<Grupo> Grupos { get; set; }
        public virtual DbSet<GruposMatricula> GruposMatriculas { get; set; }
        public virtual DbSet<Materia> Materias { get; set; }
        public virtual DbSet<Matricula> Matriculas { get; set; }
        public virtual DbSet<Nivel> Niveles { get; set; }
        public virtual DbSet<Nota> Notas { get; set; }
        public virtual DbSet<NotasCurso> NotasCursos { get; set; }
        public virtual DbSet<Periodo> Periodos { get; set; }
        public virtual DbSet<Programa> Programas { get; set; }
        public virtual DbSet<Tutor> Tutores { get; set; }
        public virtual DbSet<Ministerio> Ministerios { get; set; }
        public virtual DbSet<LideresMinisterios> LideresMinisterios { get; set; }
        public virtual DbSet<UsuariosIglesias> UsuariosIglesias { get; set; }

    }
}
