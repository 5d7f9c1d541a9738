/*
 * Records one dated meeting of a Celula: which Celula (CelulaId), when (Fecha), an optional topic
 * of up to 50 characters and an optional presenter linked to Persona through ExpositorId, plus its
 * detail rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class AsistenciasCelula
    {
        public AsistenciasCelula()
        {

        }


        #region "cols"

        /// <summary>
        /// An int always has a value, so Required here never rejects input, including 0.
        /// </summary>
        [Required(ErrorMessage = "El campo es requerido")]
        [Key]
        public virtual int AsistenciasCelulaId { get; set; }
        
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int CelulaId { get; set; }

        [Required(ErrorMessage = "El campo es requerido")]
        public virtual DateTime Fecha { get; set; }

        [StringLength(50, ErrorMessage = "El campo supera la longitud permitida")]
        public virtual string Tema { get; set; }

        public virtual Nullable<System.Int32> ExpositorId { get; set; }
        
        #endregion

        #region "relations"

        [ForeignKey("CelulaId")]
        [InverseProperty("AsistenciasCelulas")]
        public virtual Celula Celula { get; set; }

        /// <summary>
        /// Nullable ExpositorId makes this link optional; InverseProperty pairs it with the
        /// AsistenciasCelulas collection on Persona.
        /// </summary>
        [ForeignKey("ExpositorId")]
        [InverseProperty("AsistenciasCelulas")]
        public virtual Persona Persona { get; set; }

        public virtual ICollection<DetallesAsistenciasCelula> DetallesAsistenciasCelulas { get; set; }
        #endregion
    }
    
}
