// Stand-in for the ReportPrinting library (sections laid out on a PrintDocument): the members OnePageReportMaker calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace ReportPrinting
{
	public enum VerticalAlignment { Top, Center, Bottom }

	public enum HorizontalAlignment { Left, Center, Right }

	/// <summary>
	/// Makes the pages of a document: the document calls it each time it begins to print.
	/// </summary>
	public interface IReportMaker
	{
		void MakeDocument(ReportDocument reportDocument);
	}

	/// <summary>
	/// A PrintDocument whose pages are sections laid out by a ReportBuilder. Lengths are in inches
	/// inside the margins, which are half an inch, so a Letter page has 7.5 by 10 inches.
	/// </summary>
	public class ReportDocument : PrintDocument
	{
		internal readonly List<List<ReportSection>> pages = new List<List<ReportSection>>();
		private int pageIndex;

		public IReportMaker ReportMaker;

		public ReportDocument()
		{
			DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			pages.Clear();
			pageIndex = 0;
			if (ReportMaker != null)
			{
				ReportMaker.MakeDocument(this);
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			// The page's units are hundredths of an inch.
			Rectangle m = e.MarginBounds;
			RectangleF area = new RectangleF(m.X / 100f, m.Y / 100f, m.Width / 100f, m.Height / 100f);
			// Under Mono a printer's Graphics places and sizes text in points, not in the page's hundredths of
			// an inch as it does shapes and images.
			ReportSection.printTextScale = !PrintController.IsPreview && Type.GetType("Mono.Runtime") != null ? .72f : 1;
			if (pageIndex < pages.Count)
			{
				foreach (ReportSection section in pages[pageIndex])
				{
					section.Draw(e.Graphics, area);
				}
			}
			pageIndex++;
			e.HasMorePages = pageIndex < pages.Count;
		}
	}

	/// <summary>
	/// Adds sections to a document. A layered layout is one page whose sections each lie over the
	/// whole page, later ones drawn on top.
	/// </summary>
	public class ReportBuilder
	{
		private readonly ReportDocument document;
		private List<ReportSection> layers;

		public ReportBuilder(ReportDocument document)
		{
			this.document = document;
		}

		/// <summary>
		/// Every layer gets the page's full width and height whatever the two flags say (the
		/// maker passes true for both).
		/// </summary>
		public void StartLayeredLayout(bool fullWidth, bool fullHeight)
		{
			layers = new List<ReportSection>();
		}

		public void AddSection(ReportSection section)
		{
			layers.Add(section);
		}

		public void FinishLayeredLayout()
		{
			document.pages.Add(layers);
		}
	}

	/// <summary>
	/// The shared text styles. Sizes are points: 10 plus SizeDelta.
	/// </summary>
	public class TextStyle
	{
		public static TextStyle Heading1, Heading2, Heading3, BoldStyle, Normal;
		public bool Bold;
		public Brush Brush = Brushes.Black;
		/// <summary>
		/// MarginNear is room before the text on its left, MarginBottom room below it (inches).
		/// </summary>
		public float SizeDelta, MarginBottom, MarginNear;
		public VerticalAlignment VerticalAlignment;

		static TextStyle()
		{
			ResetStyles();
		}

		/// <summary>
		/// Puts every shared style back to its default: plain 10 point black text, bold for
		/// BoldStyle and the headings, which are 6, 4 and 2 points larger.
		/// </summary>
		public static void ResetStyles()
		{
			Normal = new TextStyle();
			BoldStyle = new TextStyle(true, 0);
			Heading1 = new TextStyle(true, 6);
			Heading2 = new TextStyle(true, 4);
			Heading3 = new TextStyle(true, 2);
		}

		public TextStyle()
		{
		}

		private TextStyle(bool bold, float sizeDelta)
		{
			Bold = bold;
			SizeDelta = sizeDelta;
		}

		internal Font MakeFont()
		{
			return new Font(FontFamily.GenericSansSerif, 10 + SizeDelta, Bold ? FontStyle.Bold : FontStyle.Regular);
		}
	}

	/// <summary>
	/// A part of a page. It is laid out in the bounds its container gives it: the margins come
	/// off, the content takes its size and the alignments place it in what is left.
	/// </summary>
	public abstract class ReportSection
	{
		public float MarginLeft, MarginTop, MarginRight, MarginBottom;
		public VerticalAlignment VerticalAlignment;
		public HorizontalAlignment HorizontalAlignment;

		/// <summary>
		/// The scale text is drawn at on the page being printed (1 but on a printer under Mono).
		/// </summary>
		internal static float printTextScale = 1;

		/// <summary>
		/// The content's size within the given room (inches, margins not included).
		/// </summary>
		protected abstract SizeF ContentSize(Graphics g, float width, float height);

		protected abstract void DrawContent(Graphics g, RectangleF area);

		internal SizeF Measure(Graphics g, float width, float height)
		{
			SizeF size = ContentSize(g, width - MarginLeft - MarginRight, height - MarginTop - MarginBottom);
			return new SizeF(size.Width + MarginLeft + MarginRight, size.Height + MarginTop + MarginBottom);
		}

		internal virtual void Draw(Graphics g, RectangleF bounds)
		{
			RectangleF inner = new RectangleF(bounds.X + MarginLeft, bounds.Y + MarginTop, bounds.Width - MarginLeft - MarginRight, bounds.Height - MarginTop - MarginBottom);
			SizeF size = ContentSize(g, inner.Width, inner.Height);
			float width = Math.Min(size.Width, inner.Width), height = Math.Min(size.Height, inner.Height);
			// Left/Top, Center and Right/Bottom are 0, 1 and 2: none, half or all of the room left over.
			DrawContent(g, new RectangleF(inner.X + (int)HorizontalAlignment * (inner.Width - width) / 2, inner.Y + (int)VerticalAlignment * (inner.Height - height) / 2, width, height));
		}

		/// <summary>
		/// Inches to the page's hundredths of an inch.
		/// </summary>
		internal static RectangleF Page(RectangleF r)
		{
			return new RectangleF(r.X * 100, r.Y * 100, r.Width * 100, r.Height * 100);
		}
	}

	/// <summary>
	/// Text in a style, wrapped to the width it is given; it takes the style's vertical alignment
	/// unless its own is set.
	/// </summary>
	public class SectionText : ReportSection
	{
		private readonly string text;
		private readonly TextStyle style;

		public SectionText(string text, TextStyle style)
		{
			this.text = text;
			this.style = style;
			VerticalAlignment = style.VerticalAlignment;
		}

		protected override SizeF ContentSize(Graphics g, float width, float height)
		{
			using (Font font = style.MakeFont())
			{
				// An empty text still takes one line.
				SizeF size = g.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font, (int)Math.Max(1, (width - style.MarginNear) * 100));
				return new SizeF(size.Width / 100 + style.MarginNear, size.Height / 100 + style.MarginBottom);
			}
		}

		protected override void DrawContent(Graphics g, RectangleF area)
		{
			GraphicsState state = g.Save();
			using (Font font = style.MakeFont())
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = (StringAlignment)(int)HorizontalAlignment;
				if (printTextScale != 1)
				{
					// A printer's Graphics under Mono also drops a line its layout rectangle would clip; the boxes still clip it.
					format.FormatFlags = StringFormatFlags.NoClip;
					g.ScaleTransform(printTextScale, printTextScale);
				}
				g.DrawString(text, font, style.Brush, Page(new RectangleF(area.X + style.MarginNear, area.Y, area.Width - style.MarginNear + .01f, area.Height - style.MarginBottom)), format);
			}
			g.Restore(state);
		}
	}

	/// <summary>
	/// An image that fills the room it is given, or with PreserveAspectRatio the most of it that
	/// keeps the image's proportions.
	/// </summary>
	public class SectionImage : ReportSection
	{
		private readonly Image image;
		public bool PreserveAspectRatio;

		public SectionImage(Image image)
		{
			this.image = image;
		}

		protected override SizeF ContentSize(Graphics g, float width, float height)
		{
			if (!PreserveAspectRatio)
			{
				return new SizeF(width, height);
			}
			float scale = Math.Min(width / image.Width, height / image.Height);
			return new SizeF(image.Width * scale, image.Height * scale);
		}

		protected override void DrawContent(Graphics g, RectangleF area)
		{
			g.DrawImage(image, Page(area));
		}
	}

	/// <summary>
	/// A box with a background, borders and padding round its sections, which lie over each other
	/// in it. Its width is Width, else WidthPercent of the room, else all the room with
	/// UseFullWidth, else its content's; its height likewise. It first moves by OffsetLeft and
	/// OffsetTop, and MaxWidth and MaxHeight cut the room it is placed in.
	/// </summary>
	public class SectionBox : ReportSection
	{
		private readonly List<ReportSection> sections = new List<ReportSection>();
		private float paddingRight, paddingBottom;

		public Brush Background;
		public Pen Border, BorderRight;
		public float WidthPercent, HeightPercent, Width, Height, MaxWidth, MaxHeight, PaddingLeft, PaddingTop, OffsetTop, OffsetLeft;
		public bool UseFullWidth;

		/// <summary>
		/// Sets the padding of all four sides.
		/// </summary>
		public float Padding
		{
			get { return PaddingLeft; }
			set { PaddingLeft = PaddingTop = paddingRight = paddingBottom = value; }
		}

		public void AddSection(ReportSection section)
		{
			sections.Add(section);
		}

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			bounds = new RectangleF(bounds.X + OffsetLeft, bounds.Y + OffsetTop, bounds.Width - OffsetLeft, bounds.Height - OffsetTop);
			if (MaxWidth > 0)
			{
				bounds.Width = Math.Min(bounds.Width, MaxWidth);
			}
			if (MaxHeight > 0)
			{
				bounds.Height = Math.Min(bounds.Height, MaxHeight);
			}
			base.Draw(g, bounds);
		}

		protected override SizeF ContentSize(Graphics g, float width, float height)
		{
			float w = Width > 0 ? Width : WidthPercent > 0 ? width * WidthPercent / 100 : UseFullWidth ? width : -1;
			float h = Height > 0 ? Height : HeightPercent > 0 ? height * HeightPercent / 100 : -1;
			if (w < 0 || h < 0)
			{
				SizeF content = SizeF.Empty;
				foreach (ReportSection section in sections)
				{
					SizeF size = section.Measure(g, (w < 0 ? width : w) - PaddingLeft - paddingRight, (h < 0 ? height : h) - PaddingTop - paddingBottom);
					content = new SizeF(Math.Max(content.Width, size.Width), Math.Max(content.Height, size.Height));
				}
				w = w < 0 ? content.Width + PaddingLeft + paddingRight : w;
				h = h < 0 ? content.Height + PaddingTop + paddingBottom : h;
			}
			return new SizeF(w, h);
		}

		protected override void DrawContent(Graphics g, RectangleF area)
		{
			if (Background != null)
			{
				g.FillRectangle(Background, Page(area));
			}
			GraphicsState state = g.Save();
			g.SetClip(Page(area), CombineMode.Intersect);
			foreach (ReportSection section in sections)
			{
				section.Draw(g, new RectangleF(area.X + PaddingLeft, area.Y + PaddingTop, area.Width - PaddingLeft - paddingRight, area.Height - PaddingTop - paddingBottom));
			}
			g.Restore(state);
			RectangleF page = Page(area);
			if (Border != null)
			{
				using (Pen pen = new Pen(Border.Brush, Border.Width * 100))
				{
					g.DrawRectangle(pen, page.X, page.Y, page.Width, page.Height);
				}
			}
			if (BorderRight != null)
			{
				using (Pen pen = new Pen(BorderRight.Brush, BorderRight.Width * 100))
				{
					g.DrawLine(pen, page.Right, page.Top, page.Right, page.Bottom);
				}
			}
		}
	}

	/// <summary>
	/// Sections one below the other, SkipAmount apart, across the whole width it is given.
	/// </summary>
	public class LinearSections : ReportSection
	{
		private readonly List<ReportSection> sections = new List<ReportSection>();
		public float SkipAmount;

		/// <summary>
		/// Sets the margin of all four sides.
		/// </summary>
		public float Margin
		{
			get { return MarginLeft; }
			set { MarginLeft = MarginTop = MarginRight = MarginBottom = value; }
		}

		public void AddSection(ReportSection section)
		{
			sections.Add(section);
		}

		protected override SizeF ContentSize(Graphics g, float width, float height)
		{
			float h = 0;
			foreach (ReportSection section in sections)
			{
				h += section.Measure(g, width, height - h).Height + SkipAmount;
			}
			return new SizeF(width, Math.Max(0, h - SkipAmount));
		}

		protected override void DrawContent(Graphics g, RectangleF area)
		{
			float y = area.Y;
			foreach (ReportSection section in sections)
			{
				float h = section.Measure(g, area.Width, area.Bottom - y).Height;
				section.Draw(g, new RectangleF(area.X, y, area.Width, h));
				y += h + SkipAmount;
			}
		}
	}
}
