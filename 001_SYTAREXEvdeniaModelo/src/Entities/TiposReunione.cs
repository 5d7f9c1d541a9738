/*
 * Maps a meeting type that belongs to a church. Persona.TipoReunionPrimeraVezId points to this
 * type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class TiposReunione
    {
        public TiposReunione()
        {
        }

        /// <summary>
        /// This [Key] is needed because TipoReunionId matches neither Id nor the class name plus
        /// Id.
        /// </summary>
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int TipoReunionId { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual string Nombre { get; set; }
        [StringLength(500, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Descripción", Description = "Descripción")]
        public virtual string Descripcion { get; set; }
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int IglesiaId { get; set; }
        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }

        /// <summary>
        /// This collection lists the people whose TipoReunionPrimeraVezId matches this type.
        /// </summary>
        public virtual ICollection<Persona> Personas { get; set; }

    }
}
