/*
 * Maps a program to the Programas table. It has a required coordinator, an optional church and its
 * Niveles.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Programas")]
    public class Programa
    {
        [Key]
        public int ProgramaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [MaxLength(100, ErrorMessage = "El campo supera la longitud permitida.")]
        public string Nombre { get; set; }

        [Display(Name = "Coordinador", Description = "Coordinador")]
        public int CoordinadorId { get; set; }

        /// <summary>
        /// This is nullable, so a program may have no church, while CoordinadorId cannot be absent.
        /// </summary>
        public int? IglesiaId { get; set; }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }

        [ForeignKey("CoordinadorId")]
        public Coordinador Coordinador { get; set; }

        /// <summary>
        /// This is paired with Nivel.Programa.
        /// </summary>
        [InverseProperty("Programa")]
        public ICollection<Nivel> Niveles { get; set; }
    }
}
