/*
 * Stores a finance concept in dbo.ConceptosFinanzas for one Iglesia: identity key, required code
 * (max 50), required name (max 100) and a required type string with no length limit.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("ConceptosFinanzas", Schema = "dbo")]
    public class ConceptosFinanzas
    {

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ConceptosFinanzasId { get; set; }

        [Required(ErrorMessage = "El concepto es requerido")]
        [MaxLength(50, ErrorMessage = "El concepto no debe superar los 50 caracteres")]
        public string CodigoConcepto { get; set; }
        [Required(ErrorMessage = "El nombre del concepto es requerido")]
        [MaxLength(100, ErrorMessage = "El nombre no puede superar los 100 caracteres")]
        public string NombreConcepto { get; set; }

        [Required(ErrorMessage = "El tipo de concepto es requerido")]
        public string TipoConcepto { get; set; }

        public int IglesiaId { get; set; }

        /// <summary>
        /// Not virtual, so it is never lazy-loaded; it must be included in the query or loaded
        /// explicitly.
        /// </summary>
        public Iglesia Iglesia { get; set; }
    }
}
