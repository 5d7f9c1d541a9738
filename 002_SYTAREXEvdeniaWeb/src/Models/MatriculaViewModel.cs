namespace SYTAREX.Evdenia.Web.Models
{
    /// <summary>
    /// The enrolment whose schedule (groups) of a period is being chosen.
    /// </summary>
    public class MatriculaViewModel
    {
        public int MatriculaId { get; set; }
        public int EstudianteId { get; set; }
        public int PeriodoId { get; set; }
    }
}
