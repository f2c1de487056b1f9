using System.IO;
using PdfSharp.Fonts;

namespace PDFReport
{
	/// <summary>
	/// PDFsharp finds no system fonts under Mono, so every family resolves to DejaVu Sans.
	/// </summary>
	internal class DejaVuFontResolver : IFontResolver
	{
		private const string FontDir = "/usr/share/fonts/truetype/dejavu/";

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(FontDir + faceName + ".ttf");
		}
	}
}
