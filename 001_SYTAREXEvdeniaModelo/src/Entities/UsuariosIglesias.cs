/*
 * Links a user, identified by the string UsuarioId, to a church through IglesiaId. Each link is
 * one row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class UsuariosIglesias
    {
        [Key]
        public int UsuariosIglesiaId { get; set; }

        [Required(ErrorMessage = "El usuario es requerido.")]
        public string UsuarioId { get; set; }

        [Required(ErrorMessage = "La iglesia es requerida.")]
        public int IglesiaId { get; set; }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
    }
}
