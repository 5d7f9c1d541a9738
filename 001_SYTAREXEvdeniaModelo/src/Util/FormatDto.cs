/*
 * Text and value pair that FormatEnum fills for each enum member.
 */
namespace SYTAREX.Evdenia.Modelo.Util
{
    public class FormatDto
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
