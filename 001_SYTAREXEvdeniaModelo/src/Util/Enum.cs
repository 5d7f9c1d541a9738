/*
 * Enumerations for the model; System.ComponentModel supplies the Description attribute that labels
 * each PerfilesMiembros member.
 */
using System.ComponentModel;

namespace SYTAREX.Evdenia.Modelo.Util
{
    public enum PerfilesMiembros
    {
        [Description("Nuevo")]
        Nuevo,
        [Description("Asistente")]
        Asistente,
        [Description("Lider")]
        Lider,
        [Description("Pastor")]
        Pastor
    }

    public enum EstadosSeguimientos
    {
        Pendiente,
        Realizado
    }

    /// <summary>
    /// Values are explicit and start the week on Sunday: Domingo is 1, and Lunes 2 through Sabado
    /// 7, so casting 1 gives Domingo even though it is declared last.
    /// </summary>
    public enum DiasSemana
    {
        Lunes=2,
        Martes=3,
        Miercoles=4,
        Jueves=5,
        Viernes=6,
        Sabado=7,
        Domingo=1,
    }

    /// <summary>
    /// No explicit values, so members number from zero in declaration order: Activa is 0 and
    /// PendientePago is 3.
    /// </summary>
    public enum EstadosMatricula
    {
        Activa,
        Inactiva,
        Terminado,
        PendientePago
    }

    public enum Clasificaciones
    {
        Adolescente,
        Joven,
        Adulto,
        AdultoMayor
    }
}
