using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PDFReport
{
	/// <summary>
	/// Lays out headings, text and tables top to bottom on A4 pages.
	/// </summary>
	internal class ReportWriter
	{
		private const double Margin = 40;

		private PdfDocument mDocument = new PdfDocument();
		private XGraphics mGfx;
		private double mY;

		public ReportWriter()
		{
			NewPage();
		}

		// WinAnsi keeps the text readable in the content stream.
		private static XFont Font(double size, bool bold)
		{
			return new XFont("DejaVu Sans", size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
		}

		private double Width {
			get { return mGfx.PageSize.Width - 2 * Margin; }
		}

		private void NewPage()
		{
			if (mGfx != null) {
				mGfx.Dispose();
			}
			mGfx = XGraphics.FromPdfPage(mDocument.AddPage());
			mY = Margin;
		}

		// Starts a new page when height does not fit on this one; true if it did.
		private bool Room(double height)
		{
			if (mY + height <= mGfx.PageSize.Height - Margin) {
				return false;
			}
			NewPage();
			return true;
		}

		private void Line(string s, XFont font)
		{
			Room(font.GetHeight());
			mY += font.GetHeight();
			mGfx.DrawString(s, font, XBrushes.Black, Margin, mY);
		}

		public void Heading(string s)
		{
			mY += 10;
			Line(s, Font(12, true));
			mY += 4;
		}

		// Wraps at spaces.
		public void Text(string s)
		{
			var font = Font(9, false);
			string line = "";
			foreach (var word in s.Split(' ')) {
				string next = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && mGfx.MeasureString(next, font).Width > Width) {
					Line(line, font);
					line = word;
				} else {
					line = next;
				}
			}
			Line(line, font);
		}

		/// <summary>
		/// rows[0] is the header, repeated on every page the table runs onto. The font shrinks
		/// until the widest cells fit the page width.
		/// </summary>
		public void Table(List<string[]> rows)
		{
			double size = 8;
			double[] widths = new double[rows[0].Length];
			while (true) {
				var font = Font(size, true);
				double sum = 0;
				for (int c = 0; c < widths.Length; c++) {
					widths[c] = 0;
					foreach (var row in rows) {
						double width = mGfx.MeasureString(row[c] ?? "", font).Width;
						if (width > widths[c]) {
							widths[c] = width;
						}
					}
					widths[c] += size;
					sum += widths[c];
				}
				if (sum <= Width || size <= 5) {
					break;
				}
				size -= 0.5;
			}

			mY += 4;
			for (int r = 0; r < rows.Count; r++) {
				if (Room(Font(size, false).GetHeight()) && r > 0) {
					Row(rows[0], widths, Font(size, true), true);
				}
				Row(rows[r], widths, Font(size, r == 0), r == 0);
			}
		}

		private void Row(string[] cells, double[] widths, XFont font, bool header)
		{
			mY += font.GetHeight();
			double x = Margin;
			for (int c = 0; c < cells.Length; c++) {
				mGfx.DrawString(cells[c] ?? "", font, XBrushes.Black, x, mY);
				x += widths[c];
			}
			if (header) {
				mGfx.DrawLine(XPens.Black, Margin, mY + 2, x, mY + 2);
				mY += 2;
			}
		}

		public void Save(string file)
		{
			mGfx.Dispose();
			mDocument.Save(file);
		}
	}
}
