/*
 * Maps a tutor to the Tutores table. Each tutor is a required Persona, and Grupos is paired with
 * Grupo.Tutor.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Tutores")]
    public class Tutor
    {
        [Key]
        public int TutorId { get; set; }
        
        [Required]
        public int PersonaId { get; set; }
        [ForeignKey("PersonaId")]
        public Persona Persona { get; set; }

        [InverseProperty("Tutor")]
        public ICollection<Grupo> Grupos { get; set; }
    }
}
