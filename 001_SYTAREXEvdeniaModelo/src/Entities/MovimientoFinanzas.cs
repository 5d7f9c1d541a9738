/*
 * Holds the header of a finance movement for one church: the date it happened and an optional
 * description of up to 200 characters. The key is generated by the database, and IglesiaId is
 * non-nullable, so each movement refers to a church.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("MovimientoFinanzas", Schema = "dbo")]
    public class MovimientoFinanzas
    {
        //ID
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int MovimientoFinanzasId { get; set; }
        [Required(ErrorMessage = "Es necesaria la fecha de movimiento")]
        public DateTime FechaMovimiento { get; set; }
        [MaxLength(200, ErrorMessage = "La descripción es demasiado extensa")]
        public string DescripcionMovimiento { get; set; }
        //FORANEAS
        public int IglesiaId { get; set; }
        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
    }
}
