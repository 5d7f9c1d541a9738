/*
 * Ties a student to a Persona and to their enrolments, and carries five unsaved grades whose plain
 * average is exposed as Total.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Estudiantes")]
    public class Estudiante
    {
        [Key]
        public int EstudianteId { get; set; }
        [Required]
        public int PersonaId { get; set; }

        [NotMapped]
        public double Nota1 { get; set; }
        [NotMapped]
        public double Nota2 { get; set; }
        [NotMapped]
        public double Nota3 { get; set; }
        [NotMapped]
        public double Nota4 { get; set; }
        [NotMapped]
        public double Nota5 { get; set; }
        /// <summary>
        /// Computed on each read: grades 3, 4, 5, 4 and 4 give 20 / 5 = 4. The setter discards
        /// anything assigned, and none of the six values is stored.
        /// </summary>
        [NotMapped]
        public double Total
        {
            get { return (Nota1 + Nota2 + Nota3 + Nota4 + Nota5) / 5; }
            set { }
        }

        [ForeignKey("PersonaId")]
        public Persona Persona { get; set; }

        [InverseProperty("Estudiante")]
        public virtual ICollection<Matricula> Matriculas { get; set; }
    }
}
