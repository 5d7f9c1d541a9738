/*
 * Maps one follow-up record to the SeguimientosPersonas table. Each record ties a Seguimiento type
 * to the person followed and to the person who does the follow-up. Both people are Persona rows.
 * Only PersonaId is paired with Persona.SeguimientosPersonas, and EncargadoId is kept separate.
 * Estado and Observaciones hold free text, and FechaSeguimiento may stay empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("SeguimientosPersonas")]
    public class SeguimientosPersona
    {
        [Key]
        public int SeguimientosPersonaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Seguimiento", Description = "Seguimiento")]
        public int SeguimientoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Persona", Description = "Persona")]
        public int PersonaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Encargado", Description = "Encargado")]
        public int EncargadoId { get; set; }

        /// <summary>
        /// This is a free string of up to 20 characters. No fixed set of values is enforced here.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido.")]
        [StringLength(20, ErrorMessage = "El campo supera la longitud maxima permitida")]
        public string Estado { get; set; }

        [StringLength(1000, ErrorMessage = "El campo supera la longitud maxima permitida")]
        public string Observaciones { get; set; }

        /// <summary>
        /// This is nullable, so a record can exist without a follow-up date.
        /// </summary>
        [Display(Name = "Fecha seguimiento", Description = "Fecha en que se hizo el seguimiento")]
        public DateTime? FechaSeguimiento { get; set; }

        /// <summary>
        /// This value exists only in memory and is never stored.
        /// </summary>
        [NotMapped]
        public Guid TempId { get; set; }

        [ForeignKey("SeguimientoId")]
        public virtual Seguimiento Seguimiento { get; set; }

        [ForeignKey("PersonaId")]
        [InverseProperty("SeguimientosPersonas")]
        public virtual Persona Persona { get; set; }

        /// <summary>
        /// This is the second foreign key to Persona. It has no InverseProperty, so
        /// Persona.SeguimientosPersonas is filled only through PersonaId.
        /// </summary>
        [ForeignKey("EncargadoId")]
        public Persona Encargado { get; set; }
    }
}
