/*
 * Records one person's attendance at a cell meeting, with the PrimeraVez flag. The navigation
 * properties carry no ForeignKey attributes, so Entity Framework pairs them with PersonaId and
 * AsistenciasCelulaId by name. The table name comes from convention.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    public class DetallesAsistenciasCelula
    {
        public DetallesAsistenciasCelula()
        {
        }
        [Key]
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int DetallesAsistenciasCelulaId
        {
            get;
            set;
        }
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int PersonaId
        {
            get;
            set;
        }
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual bool PrimeraVez
        {
            get;
            set;
        }
        [Required(ErrorMessage = "El campo es requerido")]
        public virtual int AsistenciasCelulaId
        {
            get;
            set;
        }
        /// <summary>
        /// Stays null unless the query loads it, because the context turns lazy loading and proxies
        /// off.
        /// </summary>
        public virtual AsistenciasCelula AsistenciasCelula
        {
            get;
            set;
        }
        public virtual Persona Persona
        {
            get;
            set;
        }

    }
}
