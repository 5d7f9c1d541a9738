/*
 * Describes one line of a finance movement: a whole-number amount, the third party (Persona) it
 * involves and the finance concept it falls under. The key is generated by the database.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("DetalleMovimientoFinanzas", Schema = "dbo")]
    public class DetalleMovimientoFinanzas
    {
        //ID
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int DetalleMovimientoFinanzasId { get; set; }
        /// <summary>
        /// Zero and negative amounts fail this check, and the context validates on save, so
        /// SaveChanges rejects them. Amounts are whole numbers only.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "El valor del movimiento debe ser mayor a cero")]
        [Required(ErrorMessage = "Debe ingresar el valor de movimiento")]
        public int ValorMovimiento { get; set; }
        [Required(ErrorMessage = "Debe indicar el tercero de la transacción")]
        public int PersonaId { get; set; }
        [ForeignKey("PersonaId")]
        public Persona Persona { get; set; }
        [Required(ErrorMessage = "Debe indicar el concepto de la transacción")]
        public int ConceptosFinanzasId { get; set; }
        [ForeignKey("ConceptosFinanzasId")]
        public ConceptosFinanzas ConceptosFinanzas { get; set; }
    }
}
