/*
 * Describes a Celula that belongs to one Iglesia and one Municipio, with optional address, phone,
 * name and FechaBaja; its meetings and responsables hang off it as collections. Virtual members
 * let Entity Framework create lazy-loading proxies for the navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class Celula
    {
        public Celula()
        {

        }

        #region "cols"
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int CelulaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Name = "Iglesia", Description = "Iglesia")]
        public virtual int IglesiaId { get; set; }

        [StringLength(100, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Dirección", Description = "Dirección")]
        public virtual string Direccion { get; set; }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Name = "Teléfono", Description = "Teléfono")]
        public virtual string Telefono { get; set; }
        public virtual DateTime? FechaBaja { get; set; }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Nombre { get; set; }

        /// <summary>
        /// MunicipioId is a non-nullable int, so every Celula must reference a Municipio; the
        /// Required message never fires because an int always has a value.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Name = "Ciudad", Description = "Ciudad")]
        public virtual int MunicipioId { get; set; }

        #endregion

        #region "relations"

        public virtual ICollection<AsistenciasCelula> AsistenciasCelulas { get; set; }
        public virtual ICollection<ResponsablesCelula> Responsables { get; set; }
        
        /// <summary>
        /// With no ForeignKey attribute, Entity Framework pairs Iglesia with IglesiaId and
        /// Municipio with MunicipioId by its navigation-name-plus-Id convention.
        /// </summary>
        public virtual Iglesia Iglesia { get; set; }
        public virtual Municipio Municipio { get; set; }
        #endregion
    }
}
