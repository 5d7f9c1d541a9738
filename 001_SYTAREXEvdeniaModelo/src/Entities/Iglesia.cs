/*
 * Stores a church with its contact details, location, pastor, plan and member count, along with
 * the users tied to it and its cells. Text lengths are checked by validation on save. Pais,
 * Pastor, FechaRegistro, Plan and CantidadMiembros are optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class Iglesia
    {
        public Iglesia()
        {
        }

        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int IglesiaId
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
        /// Held as a string and declared without a ForeignKey attribute, so no navigation property
        /// here resolves it to a Municipio row.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Description = "Ciudad", Name = "Ciudad")]
        public virtual string MunicipioId
        {
            get;
            set;
        }
        [MaxLength(200)]
        public string Pais { get; set; }
        public string Pastor { get; set; }
        public DateTime? FechaRegistro { get; set; }
        [MaxLength(50)]
        public string Plan { get; set; }
        public int? CantidadMiembros { get; set; }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Description = "Dirección", Name = "Direción")]
        public virtual string Direccion
        {
            get;
            set;
        }
        /// <summary>
        /// Allows at most 10 characters, so a longer phone number fails validation on save.
        /// </summary>
        [StringLength(10, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Description = "Teléfono", Name = "Teléfono")]
        public virtual string Telefono
        {
            get;
            set;

        }
        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        [Display(Description = "Correo de contacto", Name = "Correo de contacto")]
        public virtual string CorreoContacto
        {
            get;
            set;
        }
        /// <summary>
        /// Paired explicitly with the Iglesia navigation on UsuariosIglesias.
        /// </summary>
        [InverseProperty("Iglesia")]
        public virtual ICollection<UsuariosIglesias> UsuariosIglesias
        {
            get;
            set;
        }
        /// <summary>
        /// Has no InverseProperty, so Entity Framework pairs it by convention. It stays null until
        /// a query loads it.
        /// </summary>
        public virtual ICollection<Celula> Celulas
        {
            get;
            set;
        }
    }
}
