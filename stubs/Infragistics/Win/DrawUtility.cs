// Stand-in for the Infragistics.Win assembly: drawing helpers and the flat-mode highlight colours.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region DrawUtility

	/// <summary>
	/// Measuring, alignment and button-style helpers used by the elements.
	/// </summary>
	public partial class DrawUtility
	{
		private static readonly Bitmap measureBitmap = new Bitmap( 1, 1 );

		private DrawUtility( )
		{
		}

		/// <summary>
		/// Returns a graphics to measure with: the control's when it has a window, otherwise one of a
		/// one-pixel bitmap. Give it back with <see cref="ReleaseCachedGraphics"/>.
		/// </summary>
		public static Graphics GetCachedGraphics( Control control )
		{
			if ( null != control && control.IsHandleCreated && !control.IsDisposed )
				return control.CreateGraphics( );

			lock ( DrawUtility.measureBitmap )
				return Graphics.FromImage( DrawUtility.measureBitmap );
		}

		/// <summary>
		/// Gives back a graphics from <see cref="GetCachedGraphics"/>.
		/// </summary>
		public static void ReleaseCachedGraphics( Graphics graphics )
		{
			if ( null != graphics )
				graphics.Dispose( );
		}

		/// <summary>
		/// Measures a text drawn with <paramref name="flags"/>, wrapping at <paramref name="width"/> when the flags wrap.
		/// </summary>
		public static SizeF MeasureString( Graphics graphics, string text, Font font, int width, TextFormatFlags flags )
		{
			if ( null == text || text.Length == 0 )
				return new SizeF( 0, font.Height );

			return TextRenderer.MeasureText( graphics, text, font, new Size( Math.Max( 1, width ), int.MaxValue ), flags );
		}

		/// <summary>
		/// Returns the text flags elements draw with: no prefix characters, wrapping at word breaks.
		/// </summary>
		public static TextFormatFlags GetGdiDrawStringFlags( UIElement element )
		{
			return TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
		}

		/// <summary>
		/// Returns the button style to draw with: without visual themes a style meant to sit over a theme is drawn
		/// as a plain button, and Default as a 3D button.
		/// </summary>
		public static UIElementButtonStyle AdjustedButtonStyle( UIElementButtonStyle style, UIElement element )
		{
			switch ( style )
			{
				case UIElementButtonStyle.FlatBorderlessOverThemed:
					return UIElementButtonStyle.Button;

				case UIElementButtonStyle.Default:
					return UIElementButtonStyle.Button3D;
			}

			return style;
		}

		/// <summary>
		/// Moves <paramref name="rect"/> across <paramref name="within"/> to the alignment (Default is Left).
		/// </summary>
		public static void AdjustHAlign( HAlign align, ref Rectangle rect, Rectangle within )
		{
			switch ( align )
			{
				case HAlign.Center:
					rect.X = within.X + ( within.Width - rect.Width ) / 2;
					break;

				case HAlign.Right:
					rect.X = within.Right - rect.Width;
					break;

				default:
					rect.X = within.X;
					break;
			}
		}

		/// <summary>
		/// Moves <paramref name="rect"/> down <paramref name="within"/> to the alignment (Default is Top).
		/// </summary>
		public static void AdjustVAlign( VAlign align, ref Rectangle rect, Rectangle within )
		{
			switch ( align )
			{
				case VAlign.Middle:
					rect.Y = within.Y + ( within.Height - rect.Height ) / 2;
					break;

				case VAlign.Bottom:
					rect.Y = within.Bottom - rect.Height;
					break;

				default:
					rect.Y = within.Y;
					break;
			}
		}

		/// <summary>
		/// Moves <paramref name="rect"/> down <paramref name="within"/> by a horizontal alignment turned on its side:
		/// Left is the top, Center the middle and Right the bottom.
		/// </summary>
		public static void AdjustVAlign( HAlign align, ref Rectangle rect, Rectangle within )
		{
			switch ( align )
			{
				case HAlign.Center:
					DrawUtility.AdjustVAlign( VAlign.Middle, ref rect, within );
					break;

				case HAlign.Right:
					DrawUtility.AdjustVAlign( VAlign.Bottom, ref rect, within );
					break;

				default:
					DrawUtility.AdjustVAlign( VAlign.Top, ref rect, within );
					break;
			}
		}
	}

	#endregion // DrawUtility

	#region XPItemColor

	/// <summary>
	/// Highlight colours of items drawn in flat mode, mixed from the system highlight and window colours.
	/// </summary>
	public partial class XPItemColor
	{
		private XPItemColor( )
		{
		}

		/// <summary>Border of an item under the mouse.</summary>
		public static Color HighlightBorder
		{
			get { return SystemColors.Highlight; }
		}

		/// <summary>Back colour of an item under the mouse.</summary>
		public static Color HighlightMouseOver
		{
			get { return XPItemColor.Mix( SystemColors.Highlight, SystemColors.Window, 0.3 ); }
		}

		/// <summary>Back colour of an item pressed with the mouse over it.</summary>
		public static Color HighlightMouseDown
		{
			get { return XPItemColor.Mix( SystemColors.Highlight, SystemColors.Window, 0.55 ); }
		}

		private static Color Mix( Color color, Color background, double share )
		{
			return Color.FromArgb(
				(int)( color.R * share + background.R * ( 1 - share ) ),
				(int)( color.G * share + background.G * ( 1 - share ) ),
				(int)( color.B * share + background.B * ( 1 - share ) ) );
		}
	}

	#endregion // XPItemColor
}
