/*
 * Stores one grade for a student's group enrolment as a value and a weight in Porcetaje. Both are
 * doubles with no range check.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Notas")]
    public class Nota
    {
        [Key]
        public int NotaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        public int GruposMatriculaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        public double Valor { get; set; }
        [Required(ErrorMessage = "El campo es requerido.")]
        public double Porcetaje { get; set; }


        /// <summary>
        /// Paired with GruposMatricula.Notas.
        /// </summary>
        [ForeignKey("GruposMatriculaId")]
        [InverseProperty("Notas")]
        public GruposMatricula GruposMatricula { get; set; }
    }
}
