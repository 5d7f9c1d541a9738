using SYTAREX.Evdenia.Modelo.Entities;
using System;

namespace SYTAREX.Evdenia.Web.Models
{
    /// <summary>
    /// A group chosen for a schedule, with the times it is shown at.
    /// </summary>
    public class GrupoViewModel
    {
        public Grupo Grupo { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
