/*
 * Records a student's enrolment in a Programa, starting in a Periodo, with a status text, a start
 * date and an optional end date. The groups taken under the enrolment hang off GruposMatriculas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Matriculas")]
    public class Matricula
    {
        [Key]
        public int MatriculaId { get; set; }
        [Display(Description = "Estudiante")]
        [Required(ErrorMessage = "El campo es requerido.")]
        public int EstudianteId { get; set; }
        [Display(Description = "Programa", Name = "Programa")]
        [Required(ErrorMessage = "El campo es requerido.")]
        public int ProgramaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido.")]
        public DateTime FechaInicio { get; set; }
        /// <summary>
        /// Free text; no set of allowed values is enforced here.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido.")]
        public string Estado { get; set; }

        /// <summary>
        /// Null while the enrolment has no end date.
        /// </summary>
        public DateTime? FechaFin { get; set; }

        /// <summary>
        /// Non-nullable, so each enrolment refers to a starting period even without a Required
        /// attribute.
        /// </summary>
        [Display(Name = "Periodo de inicio", Description = "Periodo de inicio")]
        public int PeriodoId { get; set; }
        /// <summary>
        /// Not stored, so it stays null after a query until calling code fills it.
        /// </summary>
        [NotMapped]
        [Display(Description = "Estudiante", Name = "Estudiante")]
        public string NombreEstudiante { get; set; }



        [ForeignKey("EstudianteId")]
        public Estudiante Estudiante { get; set; }
        [ForeignKey("ProgramaId")]
        public Programa Programa { get; set; }
        [ForeignKey("PeriodoId")]
        public Periodo Periodo { get; set; }

        [InverseProperty("Matricula")]
        public ICollection<GruposMatricula> GruposMatriculas { get; set; }
    }
}
