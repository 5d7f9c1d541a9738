/*
 * Models a Departamento in the Departamentos table under one Paise via the required PaisId,
 * optionally tied to an Iglesia, with a required name of at most 50 characters and its Municipio
 * rows.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Departamentos")]
    public class Departamento
    {
        public Departamento()
        {

        }

        #region "cols"
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int DepartamentoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Name = "País", Description = "País")]
        public virtual int PaisId { get; set; }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual string Nombre { get; set; }

        /// <summary>
        /// Nullable, so a Departamento may have no Iglesia; the ForeignKey attribute below binds it
        /// to the Iglesia navigation.
        /// </summary>
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public int? IglesiaId { get; set; }

        [ForeignKey("IglesiaId")]
        public Iglesia Iglesia { get; set; }
        #endregion

        #region "relations"

        /// <summary>
        /// Without a ForeignKey attribute, its link to PaisId rests on Entity Framework naming
        /// conventions.
        /// </summary>
        public virtual Paise Paise { get; set; }

        [InverseProperty("Departamento")]
        public ICollection<Municipio> Municipios { get; set; }
        #endregion
    }
}
