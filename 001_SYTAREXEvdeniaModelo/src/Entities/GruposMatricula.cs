/*
 * Links one Matricula to one Grupo taken under it, and owns the Nota records graded for that
 * pairing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class GruposMatricula
    {
        [Key]
        public int MateriasMatriculaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido")]
        public int MatriculaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido")]
        [Display(Description = "Grupo")]
        public int GrupoId { get; set; }


        [ForeignKey("GrupoId")]
        public Grupo Grupo { get; set; }
        [ForeignKey("MatriculaId")]
        [InverseProperty("GruposMatriculas")]
        public Matricula Matricula { get; set; }


        /// <summary>
        /// Paired with Nota.GruposMatricula, whose GruposMatriculaId points at this entity's key
        /// MateriasMatriculaId.
        /// </summary>
        [InverseProperty("GruposMatricula")]
        public ICollection<Nota> Notas { get; set; }
    }
}
