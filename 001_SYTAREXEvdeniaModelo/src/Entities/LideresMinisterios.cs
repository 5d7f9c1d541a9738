/*
 * Assigns a Persona as a leader of a Ministerio, with LiderGeneral marking the leader in charge.
 * The navigations are matched to MinisterioId and PersonaId by naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("LideresMinisterios")]
    public class LideresMinisterios
    {
        [Key]
        public int EncargadosMinisterioId { get; set; }

        [Display(Description = "Ministerio", Name = "Ministerio")]
        public int MinisterioId { get; set; }
        [Display(Description = "Líder", Name = "Líder")]
        public int PersonaId { get; set; }

        [Display(Description = "Líder encargado", Name = "Líder encargado")]
        public bool LiderGeneral { get; set; }

        public Ministerio Ministerio { get; set; }

        public Persona Persona { get; set; }

        /// <summary>
        /// Lives only in memory and is never saved to the table.
        /// </summary>
        [NotMapped]
        public Guid TempId { get; set; }
    }
}
