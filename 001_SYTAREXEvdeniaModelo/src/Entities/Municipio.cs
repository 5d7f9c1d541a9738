/*
 * Models a municipality that belongs to one Departamento and may be tied to an Iglesia. It lists
 * the cells, churches and people located in it. Its name is required and at most 50 characters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class Municipio
    {
        public Municipio()
        {
        }
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int MunicipioId
        {
            get;
            set;
        }
        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Description = "Departamento", Name = "Departamento")]
        public virtual int DepartamentoId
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
        /// <summary>
        /// Nullable, so a municipality can exist without a church.
        /// </summary>
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int? IglesiaId { get; set; }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }

        /// <summary>
        /// Paired with Departamento.Municipios through the required DepartamentoId.
        /// </summary>
        [ForeignKey("DepartamentoId")]
        [InverseProperty("Municipios")]
        public Departamento Departamento
        {
            get;
            set;
        }
        /// <summary>
        /// These three collections have no InverseProperty and are paired with navigations on the
        /// related types by convention. With lazy loading off they stay null until loaded.
        /// </summary>
        public virtual ICollection<Celula> Celulas
        {
            get;
            set;
        }
        public virtual ICollection<Iglesia> Iglesias
        {
            get;
            set;
        }
        public virtual ICollection<Persona> Personas
        {
            get;
            set;
        }
    }
}
