/*
 * Defines a named ministry that belongs to one Iglesia. The name is required and limited to 100
 * characters. IglesiaId is non-nullable, so each ministry refers to a church.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Ministerios")]
    public class Ministerio
    {
        [Key]
        public int MinisterioId { get; set; }

        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]

        [Required(ErrorMessage = "El campo es requerido.")]
        public string Nombre { get; set; }

        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int IglesiaId { get; set; }


        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
    }
}
