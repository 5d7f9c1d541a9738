/*
 * Maps a coordinator row in Coordinadores to exactly one Persona through the required PersonaId
 * foreign key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Coordinadores")]
    public class Coordinador
    {
        [Key]
        public int CoordinadorId { get; set; }
        [Required]
        public int PersonaId { get; set; }

        [ForeignKey("PersonaId")]
        public Persona Persona { get; set; }

    }

}
