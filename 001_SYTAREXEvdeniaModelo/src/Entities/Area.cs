/*
 * Maps an area to the Areas table, with a required name of at most 100 characters, a free-form
 * color string and the Materia rows that point back to it through Materia.Area.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Areas")]
    public class Area
    {
        [Key]
        public int AreaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]
        public string Nombre { get; set; }

        public string Color { get; set; }

        [InverseProperty("Area")]
        public ICollection<Materia> Materias { get; set; }
    }
}
