/*
 * Describes a class group for one Materia in one Periodo with a Tutor, holding one required weekly
 * slot and an optional second one, both as text. Computed properties turn the stored text into
 * values for display and calendars. DiaIndex parses the day name against DiasSemana, StartDate and
 * EndDate build a DateTime from the first slot's hours, and Horario joins both slots into one
 * string. None of the computed properties is stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SYTAREX.Evdenia.Modelo.Util;
using System.Web;

namespace SYTAREX.Evdenia.Modelo.Entities
{
    [Table("Grupos")]
    public class Grupo
    {
        [Key]
        public int GrupoId { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [MaxLength(100)]
        public string Nombre { get; set; }

        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Description = "Materia", Name = "Materia")]
        public int MateriaId { get; set; }
        [Required(ErrorMessage = "El campo es requerido.")]
        [Display(Description = "Periodo", Name = "Periodo")]
        public int PeriodoId { get; set; }

        /// <summary>
        /// Unlike MateriaId and PeriodoId it has no Required attribute, but as a non-nullable int
        /// it can never be null.
        /// </summary>
        [Display(Description = "Profesor", Name = "Profesor")]
        public int TutorId { get; set; }

        /// <summary>
        /// Stored as text of up to 12 characters. StartDate must be able to parse it as hours, a
        /// colon, minutes and an optional marker.
        /// </summary>
        [Display(Name = "Hora de inicio 1", Description = "Hora de inicio 1")]
        [Required(ErrorMessage = "El campo es requerido")]
        [MaxLength(12)]
        public string HoraInicio { get; set; }
        [Display(Name = "Hora fin 1", Description = "Hora fin 1")]
        [Required(ErrorMessage = "El campo es requerido")]
        [MaxLength(12)]
        public string HoraFin { get; set; }
        [Display(Description = "Día 1")]
        [Required(ErrorMessage = "El campo es requerido")]
        [MaxLength(20)]
        public string Dia { get; set; }

        [NotMapped]
        public int DiaIndex
        {
            get
            {
                // Enum.Parse throws when Dia is null or matches no DiasSemana name, so StartDate
                // and EndDate throw as well.
                return (int)Enum.Parse(typeof(DiasSemana), Dia);
            }
        }
        [NotMapped]
        public DateTime StartDate
        {
            get
            {
                // The time is expected as "H:MM" with an optional AM/PM marker after a space. For
                // example, "7:30 PM" splits into "7" and "30 PM", giving hour 19 and minute 30.
                var d1 = HoraInicio.Split(':');
                // With no space after the minutes, d2 has a single element and the hour is read as
                // 24-hour time, so "14:05" gives 14:05.
                var d2 = d1[1].Split(' ');
                int horaI = Convert.ToInt32(d1[0]);
                // Hour 12 wraps to 0 before 12 is added, so "12:15 AM" becomes 0:15 and "12:15 PM"
                // stays 12:15. Any marker that does not start with P counts as AM.
                if (d2.Length > 1) horaI = horaI % 12 + (d2[1].ToUpper().StartsWith("P") ? 12 : 0);
                // Convert.ToInt32 throws FormatException on non-numeric parts, and a value with no
                // colon makes d1[1] throw IndexOutOfRangeException.
                int minutoI = Convert.ToInt32(d2[0]);
                // The date is fixed to May 2016, with DiaIndex as the day of the month. An index
                // outside 1 to 31 makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                return new DateTime(2016, 5,
                     DiaIndex, horaI, minutoI,
                     0);
            }
        }
        /// <summary>
        /// Follows the same rules and fixed date as StartDate, but reads HoraFin. Both share the
        /// same day.
        /// </summary>
        [NotMapped]
        public DateTime EndDate
        {
            get
            {
                var d1 = HoraFin.Split(':');
                var d2 = d1[1].Split(' ');
                int horaF = Convert.ToInt32(d1[0]);
                if (d2.Length > 1) horaF = horaF % 12 + (d2[1].ToUpper().StartsWith("P") ? 12 : 0);
                int minutoF = Convert.ToInt32(d2[0]);
                return new DateTime(2016, 5,
               DiaIndex, horaF, minutoF,
                0);
            }

        }
        [MaxLength(12)]
        [Display(Name = "Hora de inicio 2", Description = "Hora de inicio")]
        public string HoraInicio2 { get; set; }
        [MaxLength(12)]
        [Display(Name = "Hora fin 2", Description = "Hora fin")]
        public string HoraFin2 { get; set; }
        [Display(Description = "Día 2", Name = "Día 2")]
        [MaxLength(20)]
        public string Dia2 { get; set; }

        [NotMapped]
        public int DiaIndex2
        {
            get
            {
                // -1 marks a missing second day. A non-empty Dia2 follows the same parsing and
                // throwing rules as DiaIndex.
                if (string.IsNullOrEmpty(this.Dia2))
                {
                    return -1;
                }
                return (int)Enum.Parse(typeof(DiasSemana), Dia2);
            }
        }
        [NotMapped]
        public string NombreTutor
        {
            get
            {
                // Null when Tutor or its Persona was not loaded, since the context does not load
                // them lazily.
                return this.Tutor?.Persona?.NombreCompletoSimple;
            }

        }



        [ForeignKey("TutorId")]
        [InverseProperty("Grupos")]
        public Tutor Tutor { get; set; }

        [ForeignKey("MateriaId")]
        public Materia Materia { get; set; }

        [ForeignKey("PeriodoId")]
        public Periodo Periodo { get; set; }

        [NotMapped]
        public string Horario
        {
            get
            {
                // With HoraInicio "7:00 PM" and HoraFin "9:00 PM", this gives Dia followed by "
                // 7:00 PM - 9:00 PM".
                var hora = string.Format("{0} {1} - {2}", this.Dia, this.HoraInicio, this.HoraFin);
                // The second slot is appended only when HoraInicio2 has text. Dia2 and HoraFin2
                // are printed as they are, even when empty.
                if (!string.IsNullOrEmpty(HoraInicio2))
                {
                    hora += string.Format(" - {0} {1} - {2}", this.Dia2, this.HoraInicio2, this.HoraFin2);
                }
                return hora;
            }
        }

    }
}
