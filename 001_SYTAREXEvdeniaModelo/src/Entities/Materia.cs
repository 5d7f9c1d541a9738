/*
 * Defines a subject within a Nivel, optionally under an Area, with an Orden value, its
 * prerequisites and the groups that teach it. ProgramaId and NombreNivel are read through the
 * Nivel navigation rather than stored.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Materias")]
    public class Materia
    {
        [Key]
        public int MateriaId { get; set; }
        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]

        [Required(ErrorMessage = "El campo es requerido.")]
        public string Nombre { get; set; }
        [Display(Description = "Descripción", Name = "Descripción")]
        [MaxLength(500, ErrorMessage = "El campo supera la longitud permitida.")]
        public string Descripcion { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Description = "Nivel")]
        public int NivelId { get; set; }
        /// <summary>
        /// Nullable, so a subject may have no area.
        /// </summary>
        [Display(Description = "Area", Name = "Area")]
        public int? AreaId { get; set; }
        public int Orden { get; set; }
        /// <summary>
        /// Returns 0 when Nivel was not loaded with the query, because the context does not load it
        /// lazily. To get the real program, load Nivel with Include.
        /// </summary>
        [NotMapped]
        public int ProgramaId
        {
            get { return this.Nivel?.ProgramaId ?? 0; }
        }
        /// <summary>
        /// Null under the same condition, when Nivel was not loaded.
        /// </summary>
        [NotMapped]
        public string NombreNivel
        {
            get
            {
                return this.Nivel?.Nombre;
            }
        }

        [ForeignKey("NivelId")]
        [InverseProperty("Materias")]
        public Nivel Nivel { get; set; }
        [ForeignKey("AreaId")]
        [InverseProperty("Materias")]
        public Area Area { get; set; }

        [InverseProperty("Materia")]
        public ICollection<Prerrequisito> Prerrequisitos { get; set; }

        [InverseProperty("Materia")]
        public ICollection<Grupo> Grupos { get; set; }

    }
}
