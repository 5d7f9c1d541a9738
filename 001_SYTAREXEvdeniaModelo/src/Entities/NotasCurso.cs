/*
 * Defines a graded item for a Materia in a Periodo, with a value and a Porcetaje weight. Unlike
 * Nota, it is keyed by subject and period and has no link to any student's enrolment.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("NotasCursos")]
    public class NotasCurso
    {

        [Key]
        public int NotasCursoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        public int PeriodoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        public int MateriaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        public double Valor { get; set; }
        [Required(ErrorMessage = "El campo es requerido.")]
        public double Porcetaje { get; set; }

        [ForeignKey("PeriodoId")]
        public Periodo Periodo { get; set; }
        [ForeignKey("MateriaId")]
        public Materia Materia { get; set; }

    }
}
