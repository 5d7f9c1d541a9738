/*
 * Maps a named period to the Periodos table. A period has start and end dates and belongs to a
 * Programa through ProgramaId. CanMatricular is computed and not stored. It depends only on
 * FechaFin and the current date.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Periodos")]
    public class Periodo
    {
        [Key]
        public int PeriodoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]
        public string Nombre { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an unset value is DateTime.MinValue rather than
        /// null. The same holds for FechaFin.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Fecha inicio", Description = "Desde")]
        public System.DateTime FechaInicio { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Fecha fin", Description = "Hasta")]
        public System.DateTime FechaFin { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Programa", Description = "Programa")]
        public int ProgramaId { get; set; }

        /// <summary>
        /// For example, if today is the 10th, a FechaFin on the 10th gives true and a FechaFin on
        /// the 9th gives false. FechaInicio plays no part.
        /// </summary>
        [NotMapped]
        public bool CanMatricular
        {
            get
            {
                // Compares against today's date, so a period ending today at midnight stays open
                // for the rest of that day.
                return FechaFin >= System.DateTime.Today ? true : false;
            }
        }

        [ForeignKey("ProgramaId")]
        public Programa Programa { get; set; }
    }
}
