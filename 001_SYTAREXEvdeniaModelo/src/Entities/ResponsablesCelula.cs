/*
 * Assigns a Persona to a Celula. Encargado marks the person in charge. Celula.Responsables lists
 * these rows, and Persona.ResponsablesCelulas holds the rows for that person.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class ResponsablesCelula
    {
        public ResponsablesCelula()
        {
        }

        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int ResponsablesCelulaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Name = "Líder", Description = "Líder")]
        public virtual int PersonaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Name = "Célula", Description = "Célula")]
        public int CelulaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual bool Encargado { get; set; }
        /// <summary>
        /// This value exists only in memory and is never stored. It stays Guid.Empty unless a
        /// caller sets it.
        /// </summary>
        [NotMapped]
        public Guid TempId { get; set; }
        public virtual Persona Persona { get; set; }
        /// <summary>
        /// This is paired with Celula.Responsables.
        /// </summary>
        [InverseProperty("Responsables")]
        public virtual Celula Celula { get; set; }

    }
}
