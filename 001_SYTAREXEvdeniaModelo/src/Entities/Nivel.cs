/*
 * Defines a level of a Programa, ordered by Orden, that groups its subjects. Materia reads its
 * ProgramaId through this level.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Niveles")]
    public class Nivel
    {
        [Key]
        public int NivelId { get; set; }

        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]

        [Required(ErrorMessage = "El campo es requerido.")]
        public string Nombre { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Description = "Programa", Name = "Programa")]
        public int ProgramaId { get; set; }
        public int Orden { get; set; }

        [ForeignKey("ProgramaId")]
        [InverseProperty("Niveles")]
        public Programa Programa { get; set; }

        /// <summary>
        /// Paired with Materia.Nivel, so each subject belongs to exactly one level.
        /// </summary>
        [InverseProperty("Nivel")]
        public ICollection<Materia> Materias { get; set; }


    }
}
