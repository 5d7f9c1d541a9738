/*
 * Maps a person record with identity, contact, church-life and registration fields. It links to
 * church, occupation, municipality, first meeting type, inviter, cell roles and follow-ups.
 * PersonaRepository reads IglesiaId and FechaBaja to limit what is visible, and reads Perfil to
 * pick members. Several computed, unmapped properties derive age, a birthday sort key and display
 * names from the stored fields. The *Str properties are plain unmapped strings that nothing here
 * fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class Persona
    {
        /// <summary>
        /// The constructor is empty, so every ICollection navigation stays null until Entity
        /// Framework loads it or a caller assigns it.
        /// </summary>
        public Persona()
        {
        }

        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int PersonaId { get; set; }
        [StringLength(150, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual string Nombre { get; set; }
        [StringLength(150, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual string Apellidos { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Identificación", Description = "Identificación")]
        public virtual string Identificacion { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Tipo de indetificación", Description = "Tipo de identificación")]
        public virtual string TipoIdentificacion { get; set; }
        [Display(Name = "Fecha de nacimiento", Description = "Fecha de nacimiento")]
        [Required(ErrorMessage = "El campo es requerido.")]
        public virtual DateTime FechaNacimiento { get; set; }
        [StringLength(200, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Dirección", Description = "Dirección")]
        public virtual string Direccion { get; set; }
        [StringLength(100, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Barrio { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Teléfono", Description = "Teléfono")]
        public virtual string Telefono { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Celular { get; set; }
          /// <summary>
          /// The pattern requires the local part to start and end with a letter or digit, followed
          /// by one or more dotted domain labels and a final part of 2 to 9 letters. A null value
          /// passes, because only StringLength and the pattern apply.
          /// </summary>
          [StringLength(100, ErrorMessage = "El campo supera la longitud permitida")]
         [DataType(DataType.EmailAddress)]
         [RegularExpression(@"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$")]
        [Display(Name = "Correo electrónico", Description = "Correo electrónico")]
        public virtual string Email { get; set; }
        [Display(Name = "Ciudad", Description = "Ciudad")]
        public virtual int? MunicipioId { get; set; }
        [Display(Name = "Ocupación", Description = "Ocupación")]
        public virtual int? OcupacionId { get; set; }
        [StringLength(200, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Facebook { get; set; }
        [StringLength(200, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Twitter { get; set; }
        [StringLength(200, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Instagram { get; set; }
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual bool Convertido { get; set; }
        /// <summary>
        /// A null value means the person is still active. PersonaRepository.GetAll hides anyone
        /// with a value here.
        /// </summary>
        public virtual DateTime? FechaBaja { get; set; }
        [Display(Name = "Fecha de registro", Description = "Fecha de registro")]
        public virtual DateTime FechaRegistro { get; set; }
        /// <summary>
        /// This is free text, separate from PersonaInvitaId, which points to another Persona row.
        /// </summary>
        [Display(Name = "Invitado por", Description = "Invitado por")]
        public string InvitadoPor { get; set; }
        public virtual int? PersonaInvitaId { get; set; }
        [Display(Name = "Clasificación", Description = "Clasificación")]
        public string Clasificacion { get; set; }
        [Display(Name = "Peticiones", Description = "Peticiones")]
        public string Peticiones { get; set; }
        public bool Bautizado { get; set; }
        [Display(Name = "Fecha de bautismo", Description = "Fecha de bautismo")]
        public DateTime? FechaBautismo { get; set; }
        [Display(Name = "Primera reunión", Description = "Primera reunión")]
        public virtual System.Nullable<int> TipoReunionPrimeraVezId { get; set; }
        [Display(Name = "Seguimiento", Description = "Seguimiento")]
        public bool EnSeguimiento { get; set; }
        [Display(Name = "Fecha de ingreso", Description = "Fecha de ingreso")]
        public DateTime? FechaIngreso { get; set; }
        [Display(Name = "Sexo", Description = "Sexo")]
        public bool Masculino { get; set; }
        /// <summary>
        /// PersonaRepository.GetMiembros compares this value with the enum names
        /// PerfilesMiembros.Lider and PerfilesMiembros.Asistente.
        /// </summary>
        public string Perfil { get; set; }
        /// <summary>
        /// This is the church the record belongs to. The repository compares it with the session
        /// church on every read.
        /// </summary>
        public int IglesiaId { get; set; }

        [NotMapped]
        //toma el valor de la columna FechaNacimiento y calcula su edad en años en base al año actual
        public int Edad
        {
            get
            {
                // For example, a birth on 15 June 2000, checked on 10 June 2024, starts at 24. The
                // months are equal and 15 is greater than 10, so the result becomes 23.
                int edad = DateTime.Now.Year - FechaNacimiento.Year;
                //resta un año si aún no ha llegado el día de su cumpleaños en el año actual
                if (FechaNacimiento.Month > DateTime.Now.Month
                    || (FechaNacimiento.Month == DateTime.Now.Month && FechaNacimiento.Day > DateTime.Now.Day))
                    edad--;

                return edad;
            }
        }

        /// <summary>
        /// Month times 100 plus day, so 7 March gives 307. Sorting by this value orders birthdays
        /// through the calendar year, whatever the birth year.
        /// </summary>
        [NotMapped]
        public int EdadToCumple
        {
            get
            {
                return (FechaNacimiento.Month * 100) + FechaNacimiento.Day;
            }
        }

        [NotMapped]
        [Display(Name = "Departamento", Description = "Departamento")]
        public int DepartamentoId
        {
            get
            {
                // This gives 0 when Municipio is null or not loaded. PersonaRepository.GetByKey
                // includes Municipio so that the value can be read.
                return this.Municipio?.DepartamentoId ?? 0;
            }
        }

        [NotMapped]
        [Display(Name = "Nombre completo", Description = "Nombre completo")]
        public string NombreCompleto
        {
            get
            {
                // For example, "Ana", "Ruiz" and "123" give "Ana Ruiz - 123". A null part joins as
                // an empty string.
                return this.Nombre + " " + Apellidos + " - " + Identificacion;
            }
        }
        [NotMapped]
        [Display(Name = "Nombre completo", Description = "Nombre completo")]
        public string NombreCompletoSimple
        {
            get
            {
                return this.Nombre + " " + Apellidos;
            }
        }

        /// <summary>
        /// This property, like the other *Str properties, is never stored, and nothing in this
        /// class sets it.
        /// </summary>
        [NotMapped]
        public string ConvertidoStr { get; set; }

        [NotMapped]
        public string EnSeguimientoStr { get; set; }

        [NotMapped]
        public string MasculinoStr { get; set; }

        [NotMapped]
        public string BautizadoStr { get; set; }
        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
        /// <summary>
        /// This is paired with Ocupacion.Personas through InverseProperty.
        /// </summary>
        [ForeignKey("OcupacionId")]
        [InverseProperty("Personas")]
        public virtual Ocupacion Ocupacion { get; set; }
        public virtual ICollection<AsistenciasCelula> AsistenciasCelulas { get; set; }
        public virtual ICollection<DetallesAsistenciasCelula> DetallesAsistenciasCelulas { get; set; }
        [ForeignKey("MunicipioId")]
        public virtual Municipio Municipio { get; set; }
        public virtual ICollection<Persona> Personas_PersonaInvitaId { get; set; }
        /// <summary>
        /// This is the inviting person found through PersonaInvitaId. It is a reference to another
        /// row of this same table.
        /// </summary>
        [ForeignKey("PersonaInvitaId")]
        public virtual Persona Persona_PersonaInvitaId { get; set; }
        [ForeignKey("TipoReunionPrimeraVezId")]
        public virtual TiposReunione TiposReunione { get; set; }
        public virtual ICollection<ResponsablesCelula> ResponsablesCelulas { get; set; }
        /// <summary>
        /// This is paired with SeguimientosPersona.Persona. Rows where this person is only the
        /// Encargado are not in this collection.
        /// </summary>
        public virtual ICollection<SeguimientosPersona> SeguimientosPersonas { get; set; }
    }
}
