/*
 * Maps a follow-up type to the Seguimientos table. It has a name, a description, a responsible
 * Persona through EncargadoId, a day count and an owning church. SeguimientosPersona rows refer to
 * it through SeguimientoId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Seguimientos")]
    public class Seguimiento
    {
        [Key]
        public int SeguimientoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [StringLength(50, ErrorMessage = "El campo supera la longitud maxima permitida")]
        public string Nombre { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [StringLength(200, ErrorMessage = "El campo supera la longitud maxima permitida")]
        [Display(Name = "Descripción", Description = "Descripción")]
        public string Descripcion { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Encargado", Description = "Encargado")]
        public int EncargadoId { get; set; }

        [ForeignKey("EncargadoId")]
        public virtual Persona Encargado { get; set; }

        /// <summary>
        /// This has no Required attribute and is a non-nullable int, so an unset value is stored as
        /// 0.
        /// </summary>
        [Display(Name = "Días", Description = "Días")]
        public int Dias { get; set; }

        /// <summary>
        /// Unlike most properties here, this has no Required attribute. Being an int, it can never
        /// be null.
        /// </summary>
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int IglesiaId { get; set; }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
    }
}
