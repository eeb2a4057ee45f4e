// Stand-in for the code editor's language support: the configuration read from XML (formats and
// lexem entries per language), and the parser that splits a line into lexems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;
using Syncfusion.Windows.Forms.Edit.Implementation.Formatting;
using Syncfusion.Windows.Forms.Edit.Interfaces;
using Syncfusion.Windows.Forms.Edit.Utils;

namespace Syncfusion.Windows.Forms.Edit.Interfaces
{
	public interface ILexem
	{
		string Text { get; }
		/// <summary>Column of the first character, from 1.</summary>
		int Column { get; }
		int Length { get; }
		LexemConfig Config { get; }
	}

	public interface ILexemLine
	{
		/// <summary>The line's lexems (ILexem) from left to right, blanks included.</summary>
		ArrayList LineLexems { get; }
		int LineLength { get; }
		/// <summary>The lexem holding the character at this column, or null.</summary>
		ILexem FindLexemByColumn(int column);
	}
}

namespace Syncfusion.Windows.Forms.Edit.Implementation.Config
{
	/// <summary>
	/// Reads the languages from an XML document of this form:
	///   /ArrayOfConfigLanguage/ConfigLanguage[@name]/formats/format[@name @font @fontColor
	///     @backColor @borderColor @borderStyle @underline @underlineColor]
	///   /ArrayOfConfigLanguage/ConfigLanguage[@name]/lexems/lexem[@id @format (@text | @begin [@end])
	///     @dropsChoiceList]
	/// A lexem entry with text matches that text, ignoring case. One with begin matches from that
	/// text on: to the end text, to the line's end when end is empty, or through the name that
	/// follows when there is no end.
	/// </summary>
	public class Config
	{
		internal List<FormatManager> Languages = new List<FormatManager>();

		public void Open(XmlDocument document)
		{
			this.Languages.Clear();
			foreach (XmlElement language in document.SelectNodes("/ArrayOfConfigLanguage/ConfigLanguage"))
			{
				this.Languages.Add(new FormatManager(language));
			}
		}
	}

	/// <summary>
	/// What the configuration says about a lexem. Lexems no entry matches get ID 0 and the format
	/// Text.
	/// </summary>
	public class LexemConfig
	{
		internal string Text;
		internal string Begin;
		internal string End;

		internal LexemConfig()
		{
			this.FormatName = "Text";
		}

		internal LexemConfig(XmlElement node)
		{
			this.ID = Int32.Parse(node.GetAttribute("id"));
			this.FormatName = node.GetAttribute("format");
			this.DropContextChoiceList = node.GetAttribute("dropsChoiceList") == "true";
			if (node.HasAttribute("text"))
			{
				this.Text = node.GetAttribute("text");
			}
			if (node.HasAttribute("begin"))
			{
				this.Begin = node.GetAttribute("begin");
			}
			if (node.HasAttribute("end"))
			{
				this.End = node.GetAttribute("end");
			}
		}

		public int ID { get; private set; }

		public string FormatName { get; private set; }

		/// <summary>Typing this lexem opens the choice list.</summary>
		public bool DropContextChoiceList { get; private set; }
	}
}

namespace Syncfusion.Windows.Forms.Edit.Implementation.Formatting
{
	/// <summary>
	/// One language: its formats by name and its lexem entries. ToString gives its name.
	/// </summary>
	public class FormatManager
	{
		private string name;
		private Dictionary<string, Format> formats = new Dictionary<string, Format>();
		internal List<LexemConfig> Lexems = new List<LexemConfig>();
		internal LexemConfig DefaultConfig = new LexemConfig();

		internal FormatManager(XmlElement language)
		{
			this.name = language.GetAttribute("name");
			foreach (XmlElement format in language.SelectNodes("formats/format"))
			{
				this.formats[format.GetAttribute("name")] = new Format(format);
			}
			foreach (XmlElement lexem in language.SelectNodes("lexems/lexem"))
			{
				this.Lexems.Add(new LexemConfig(lexem));
			}
		}

		public Format this[string formatName]
		{
			get
			{
				Format format;
				this.formats.TryGetValue(formatName, out format);
				return format;
			}
		}

		public override string ToString()
		{
			return this.name;
		}
	}

	/// <summary>
	/// A format as the XML gives it: the font as FontConverter writes it (e.g. "Courier New, 10pt,
	/// style=Underline") and colours as names or #RRGGBB.
	/// </summary>
	public class Format
	{
		internal Color BackColor;

		internal Format()
		{
		}

		internal Format(XmlElement node)
		{
			this.XmlFont = node.GetAttribute("font");
			this.XmlFontColor = node.GetAttribute("fontColor");
			this.XmlBackColor = node.GetAttribute("backColor");
			this.XmlBorderColor = node.GetAttribute("borderColor");
			string underline = node.GetAttribute("underline");
			this.UnderlineStyle = (underline == "" || underline == "None") ? UnderlineStyle.None : UnderlineStyle.Solid;
		}

		public string XmlFont { get; set; }

		public string XmlFontColor { get; set; }

		public string XmlBackColor { get; set; }

		public string XmlBorderColor { get; set; }

		public UnderlineStyle UnderlineStyle { get; set; }

		/// <summary>The colour a name or #RRGGBB stands for; Color.Empty for "".</summary>
		internal static Color ToColor(string color)
		{
			return color == "" ? Color.Empty : ColorTranslator.FromHtml(color);
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit.Implementation.Parser
{
	/// <summary>
	/// Splits a line into lexems: blanks, the blocks and texts of the language's lexem entries,
	/// names (letters, digits and _ . $ }) and single other characters.
	/// </summary>
	public class LexemParser
	{
		internal FormatManager Language;

		public CoordinatePoint GetCoordinatePoint(int line, int column)
		{
			return new CoordinatePoint(line, column);
		}

		internal static bool IsNameChar(char c)
		{
			return Char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$' || c == '}';
		}

		internal ILexemLine ParseLine(string text)
		{
			LexemLine line = new LexemLine(text.Length);
			int i = 0;
			while (i < text.Length)
			{
				int start = i;
				LexemConfig config = null;
				if (Char.IsWhiteSpace(text[i]))
				{
					while (i < text.Length && Char.IsWhiteSpace(text[i]))
						i++;
				}
				else if ((config = this.FindBlock(text, i)) != null)
				{
					i += config.Begin.Length;
					if (config.End == null)
					{
						while (i < text.Length && IsNameChar(text[i]))
							i++;
					}
					else
					{
						int end = config.End == "" ? -1 : text.IndexOf(config.End, i, StringComparison.Ordinal);
						i = end < 0 ? text.Length : end + config.End.Length;
					}
				}
				else if ((config = this.FindText(text, i)) != null)
				{
					i += config.Text.Length;
				}
				else if (IsNameChar(text[i]))
				{
					while (i < text.Length && IsNameChar(text[i]))
						i++;
				}
				else
				{
					i++;
				}
				if (config == null)
				{
					config = this.Language != null ? this.Language.DefaultConfig : new LexemConfig();
				}
				line.LineLexems.Add(new Lexem(text.Substring(start, i - start), start + 1, config));
			}
			return line;
		}

		private LexemConfig FindBlock(string text, int index)
		{
			if (this.Language == null)
				return null;
			foreach (LexemConfig config in this.Language.Lexems)
			{
				if (config.Begin != null && String.CompareOrdinal(text, index, config.Begin, 0, config.Begin.Length) == 0)
					return config;
			}
			return null;
		}

		/// <summary>
		/// The longest lexem text found at index, ignoring case, that does not end inside a name.
		/// </summary>
		private LexemConfig FindText(string text, int index)
		{
			LexemConfig found = null;
			if (this.Language == null)
				return null;
			foreach (LexemConfig config in this.Language.Lexems)
			{
				if (config.Text == null || String.Compare(text, index, config.Text, 0, config.Text.Length, StringComparison.OrdinalIgnoreCase) != 0
					|| (found != null && found.Text.Length >= config.Text.Length))
					continue;
				int next = index + config.Text.Length;
				if (next < text.Length && IsNameChar(config.Text[config.Text.Length - 1]) && IsNameChar(text[next]))
					continue;
				found = config;
			}
			return found;
		}
	}

	internal class Lexem : ILexem
	{
		private string text;
		private int column;
		private LexemConfig config;

		internal Lexem(string text, int column, LexemConfig config)
		{
			this.text = text;
			this.column = column;
			this.config = config;
		}

		public string Text
		{
			get { return this.text; }
		}

		public int Column
		{
			get { return this.column; }
		}

		public int Length
		{
			get { return this.text.Length; }
		}

		public LexemConfig Config
		{
			get { return this.config; }
		}
	}

	internal class LexemLine : ILexemLine
	{
		private ArrayList lexems = new ArrayList();
		private int length;

		internal LexemLine(int length)
		{
			this.length = length;
		}

		public ArrayList LineLexems
		{
			get { return this.lexems; }
		}

		public int LineLength
		{
			get { return this.length; }
		}

		public ILexem FindLexemByColumn(int column)
		{
			foreach (ILexem lexem in this.lexems)
			{
				if (column >= lexem.Column && column < lexem.Column + lexem.Length)
					return lexem;
			}
			return null;
		}
	}
}
