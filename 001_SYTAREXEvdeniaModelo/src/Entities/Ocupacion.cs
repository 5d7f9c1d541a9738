/*
 * Lists an occupation name of up to 50 characters, kept per church through IglesiaId. The people
 * with that occupation are reached through Personas, which is paired with Persona.Ocupacion.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Ocupaciones")]
    public class Ocupacion
    {
        [Key]
        public int OcupacionId
        {
            get;
            set;
        }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public string Nombre
        {
            get;
            set;
        }
        /// <summary>
        /// Non-nullable, so each occupation refers to a church.
        /// </summary>
        public int IglesiaId
        {
            get;
            set;
        }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia
        {
            get;
            set;
        }
        [InverseProperty("Ocupacion")]
        public ICollection<Persona> Personas
        {
            get;
            set;
        }
    }
}
