/*
 * Holds one named set of text-format choices as public fields, with the colours, underline and
 * border settings kept as strings, and the copy constructor duplicates a set field by field.
 */
namespace Lanrovan.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;

    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Field names affect xml serialization")]
    public class UserFormatSetting
    {
        public int IndexPtr;
        public float emSize;
        public FontStyle Style;
        /// <summary>
        /// Every string field starts as an empty string rather than null, so a new instance reads
        /// "" for any value never set.
        /// </summary>
        public string Name = "";
        public string FontName = "";
        public string BackColor = "";
        public string ForeColor = "";
        public string FontColor = "";
        public string Underline = "";
        public string UnderlineColor = "";
        public string UnderlineStyle = "";
        public string UnderlineWeight = "";
        public string StrikeoutColor = "";
        public string BorderColor = "";
        public string BorderStyle = "";

        /// <summary>
        /// Leaves IndexPtr and emSize at zero, Style at its default value and the strings empty.
        /// </summary>
        public UserFormatSetting()
        {
        }

        /// <summary>
        /// Copies all fifteen fields from usf, which must not be null. The copy shares the string
        /// references, but strings are immutable, so later assignments on either object don't
        /// affect the other.
        /// </summary>
        public UserFormatSetting(UserFormatSetting usf)
        {
            Name = usf.Name;
            IndexPtr = usf.IndexPtr;
            FontName = usf.FontName;
            emSize = usf.emSize;
            Style = usf.Style;
            Underline = usf.Underline;
            UnderlineStyle = usf.UnderlineStyle;
            UnderlineColor = usf.UnderlineColor;
            UnderlineWeight = usf.UnderlineWeight;
            BackColor = usf.BackColor;
            ForeColor = usf.ForeColor;
            FontColor = usf.FontColor;
            StrikeoutColor = usf.StrikeoutColor;
            BorderColor = usf.BorderColor;
            BorderStyle = usf.BorderStyle;
        }
    }
}
