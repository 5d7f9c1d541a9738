/*
 * Represents a country with a required name of at most 50 characters, its departments and an
 * optional church link. The key is PaisId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class Paise
    {
        public Paise()
        {
        }
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int PaisId
        {
            get;
            set;
        }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual string Nombre
        {
            get;
            set;
        }
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int? IglesiaId { get; set; }


        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }

        /// <summary>
        /// Has no InverseProperty, so Entity Framework pairs it with a Departamento navigation by
        /// convention. It stays null until a query loads it.
        /// </summary>
        public virtual ICollection<Departamento> Departamentos
        {
            get;
            set;
        }
    }
}
