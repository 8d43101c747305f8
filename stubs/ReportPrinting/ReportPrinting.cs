// placeholder: reports (stand-in for the ReportPrinting library)
using System.Drawing;
using System.Drawing.Printing;

namespace ReportPrinting
{
	public enum VerticalAlignment { Top, Middle, Center = Middle, Bottom }

	public enum HorizontalAlignment { Left, Center, Right }

	public class ReportDocument : PrintDocument
	{
	}

	public interface IReportMaker
	{
		void MakeDocument(ReportDocument reportDocument);
	}

	public class TextStyle
	{
		public static TextStyle Heading1 = new TextStyle(), Heading2 = new TextStyle(), Heading3 = new TextStyle(), BoldStyle = new TextStyle(), Normal = new TextStyle();
		public bool Bold;
		public Brush Brush;
		public float SizeDelta, MarginBottom, MarginNear;
		public VerticalAlignment VerticalAlignment;

		public static void ResetStyles()
		{
		}
	}

	public abstract class ReportSection
	{
		public float MarginLeft, MarginTop, MarginRight, MarginBottom;
		public VerticalAlignment VerticalAlignment;
		public HorizontalAlignment HorizontalAlignment;
	}

	public class SectionText : ReportSection
	{
		public SectionText(string text, TextStyle style)
		{
		}
	}

	public class SectionImage : ReportSection
	{
		public bool PreserveAspectRatio;

		public SectionImage(Image image)
		{
		}
	}

	public class SectionBox : ReportSection
	{
		public Brush Background;
		public Pen Border, BorderRight;
		public float WidthPercent, HeightPercent, Width, Height, MaxWidth, MaxHeight, Padding, PaddingLeft, PaddingTop, OffsetTop, OffsetLeft;
		public bool UseFullWidth;

		public void AddSection(ReportSection section)
		{
		}
	}

	public class LinearSections : ReportSection
	{
		public float SkipAmount, Margin;

		public void AddSection(ReportSection section)
		{
		}
	}

	public class ReportBuilder
	{
		public ReportBuilder(ReportDocument document)
		{
		}

		public void StartLayeredLayout(bool a, bool b)
		{
		}

		public void AddSection(ReportSection section)
		{
		}

		public void FinishLayeredLayout()
		{
		}
	}
}
