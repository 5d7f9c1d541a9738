/*
 * Defines string constants for alert styles alongside an enum of message kinds. The enum's last
 * member is named Error, while the matching constant is named Danger.
 */
namespace SYTAREX.Evdenia.Web.Util
{
    public static class AlertStyles
    {
        public const string Success = "success";
        public const string Information = "info";
        public const string Warning = "warning";
        public const string Danger = "danger";
    }
   public enum TipoMensaje {
        Success,
        Information,
        Warning,
        Error
    }
}
