/*
 * Maps a row of Prerrequisitos that links two Materia rows. MateriaId is paired with
 * Materia.Prerrequisitos, and MateriaPrerrequisitoId names the other subject.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Prerrequisitos")]
    public class Prerrequisito
    {
        [Key]
        public int PrerrequisitoId { get; set; }

        [Required(ErrorMessage="El campo es requerido")]
        public int MateriaId { get; set; }

        [Required(ErrorMessage="El campo es requerido")]
        public int MateriaPrerrequisitoId { get; set; }

        [ForeignKey("MateriaId")]
        [InverseProperty("Prerrequisitos")]
        public Materia Materia { get; set; }

        /// <summary>
        /// This navigation has no InverseProperty.
        /// </summary>
        [ForeignKey("MateriaPrerrequisitoId")]
        public Materia MateriaPrerrequisito { get; set; }
    }
}
