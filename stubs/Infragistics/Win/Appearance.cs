// Stand-in for the Infragistics.Win assembly: appearances, their resolved data and the value enums they use.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region Enums

	/// <summary>
	/// A boolean setting that may be left to a default.
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>Not set; the default applies.</summary>
		Default = 0,
		/// <summary>True.</summary>
		True = 1,
		/// <summary>False.</summary>
		False = 2
	}

	/// <summary>
	/// Horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		/// <summary>Not set; the default applies.</summary>
		Default = 0,
		/// <summary>Left.</summary>
		Left = 1,
		/// <summary>Centre.</summary>
		Center = 2,
		/// <summary>Right.</summary>
		Right = 3
	}

	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum VAlign
	{
		/// <summary>Not set; the default applies.</summary>
		Default = 0,
		/// <summary>Top.</summary>
		Top = 1,
		/// <summary>Middle.</summary>
		Middle = 2,
		/// <summary>Bottom.</summary>
		Bottom = 3
	}

	/// <summary>
	/// How the background image is blended.
	/// </summary>
	public enum Alpha
	{
		/// <summary>Not set; the image is drawn as it is.</summary>
		Default = 0,
		/// <summary>The image's transparent parts let the back colour show.</summary>
		Transparent = 1
	}

	/// <summary>
	/// How the background image is placed.
	/// </summary>
	public enum ImageBackgroundStyle
	{
		/// <summary>Not set; the image is stretched over the element.</summary>
		Default = 0,
		/// <summary>The image is drawn at its size in the middle of the element.</summary>
		Centered = 1
	}

	/// <summary>
	/// How text that does not fit is cut.
	/// </summary>
	public enum TextTrimming
	{
		/// <summary>Not set; text that does not fit ends with an ellipsis.</summary>
		Default = 0,
		/// <summary>Text is cut without an ellipsis.</summary>
		None = 1
	}

	/// <summary>
	/// The properties of an appearance; used both to ask for properties and to name a changed one.
	/// </summary>
	[Flags]
	public enum AppearancePropFlags
	{
		/// <summary>Back colour.</summary>
		BackColor = 0x1,
		/// <summary>Back colour when disabled.</summary>
		BackColorDisabled = 0x2,
		/// <summary>Base colour of 3D borders.</summary>
		BorderColor3DBase = 0x4,
		/// <summary>Fore colour.</summary>
		ForeColor = 0x8,
		/// <summary>Fore colour when disabled.</summary>
		ForeColorDisabled = 0x10,
		/// <summary>Cursor.</summary>
		Cursor = 0x20,
		/// <summary>Font name.</summary>
		FontName = 0x40,
		/// <summary>Font size.</summary>
		FontSize = 0x80,
		/// <summary>Bold.</summary>
		FontBold = 0x100,
		/// <summary>Italic.</summary>
		FontItalic = 0x200,
		/// <summary>Underline.</summary>
		FontUnderline = 0x400,
		/// <summary>Strikeout.</summary>
		FontStrikeout = 0x800,
		/// <summary>Every font property.</summary>
		FontData = FontName | FontSize | FontBold | FontItalic | FontUnderline | FontStrikeout,
		/// <summary>Image.</summary>
		Image = 0x1000,
		/// <summary>Background image.</summary>
		ImageBackground = 0x2000,
		/// <summary>Background image when disabled.</summary>
		ImageBackgroundDisabled = 0x4000,
		/// <summary>Blending of the background image.</summary>
		ImageBackgroundAlpha = 0x8000,
		/// <summary>Placement of the background image.</summary>
		ImageBackgroundStyle = 0x10000,
		/// <summary>Horizontal alignment of the image.</summary>
		ImageHAlign = 0x20000,
		/// <summary>Vertical alignment of the image.</summary>
		ImageVAlign = 0x40000,
		/// <summary>Horizontal alignment of the text.</summary>
		TextHAlign = 0x80000,
		/// <summary>Vertical alignment of the text.</summary>
		TextVAlign = 0x100000,
		/// <summary>Trimming of the text.</summary>
		TextTrimming = 0x200000
	}

	#endregion // Enums

	#region IImageListProvider

	/// <summary>
	/// Supplies the image list that an appearance's image index refers to.
	/// </summary>
	public partial interface IImageListProvider
	{
		/// <summary>
		/// The image list, or null.
		/// </summary>
		ImageList ImageList { get; }
	}

	#endregion // IImageListProvider

	#region FontData

	/// <summary>
	/// Font settings; each part left unset takes the base font's value.
	/// </summary>
	[Serializable]
	public partial class FontData
	{
		private string name;
		private float sizeInPoints;
		private DefaultableBoolean bold;
		private DefaultableBoolean italic;
		private DefaultableBoolean underline;
		private DefaultableBoolean strikeout;

		/// <summary>Font name, or null.</summary>
		public string Name { get { return this.name; } set { this.name = value; } }

		/// <summary>Size in points, or 0.</summary>
		public float SizeInPoints { get { return this.sizeInPoints; } set { this.sizeInPoints = value; } }

		/// <summary>Bold.</summary>
		public DefaultableBoolean Bold { get { return this.bold; } set { this.bold = value; } }

		/// <summary>Italic.</summary>
		public DefaultableBoolean Italic { get { return this.italic; } set { this.italic = value; } }

		/// <summary>Underline.</summary>
		public DefaultableBoolean Underline { get { return this.underline; } set { this.underline = value; } }

		/// <summary>Strikeout.</summary>
		public DefaultableBoolean Strikeout { get { return this.strikeout; } set { this.strikeout = value; } }
	}

	#endregion // FontData

	#region AppearanceData

	/// <summary>
	/// A set of appearance values; a value counts as set when it differs from its empty value
	/// (Color.Empty, null, 0 or Default).
	/// </summary>
	[Serializable]
	public partial class AppearanceData
	{
		#region Private Members

		private static readonly AppearancePropFlags[ ] singleProps = new AppearancePropFlags[ ]
		{
			AppearancePropFlags.BackColor, AppearancePropFlags.BackColorDisabled, AppearancePropFlags.BorderColor3DBase,
			AppearancePropFlags.ForeColor, AppearancePropFlags.ForeColorDisabled, AppearancePropFlags.Cursor,
			AppearancePropFlags.FontName, AppearancePropFlags.FontSize, AppearancePropFlags.FontBold,
			AppearancePropFlags.FontItalic, AppearancePropFlags.FontUnderline, AppearancePropFlags.FontStrikeout,
			AppearancePropFlags.Image, AppearancePropFlags.ImageBackground, AppearancePropFlags.ImageBackgroundAlpha,
			AppearancePropFlags.ImageBackgroundStyle, AppearancePropFlags.ImageHAlign, AppearancePropFlags.ImageVAlign,
			AppearancePropFlags.TextHAlign, AppearancePropFlags.TextVAlign, AppearancePropFlags.TextTrimming
		};

		private Color backColor = Color.Empty;
		private Color backColorDisabled = Color.Empty;
		private Color borderColor3DBase = Color.Empty;
		private Color foreColor = Color.Empty;
		private Color foreColorDisabled = Color.Empty;
		[NonSerialized]
		private Cursor cursor;
		private FontData fontData;
		private object image;
		private Image imageBackground;
		private Alpha imageBackgroundAlpha;
		private ImageBackgroundStyle imageBackgroundStyle;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private TextTrimming textTrimming;

		#endregion // Private Members

		#region Properties

		/// <summary>Back colour.</summary>
		public Color BackColor { get { return this.backColor; } set { this.backColor = value; } }

		/// <summary>Back colour when disabled.</summary>
		public Color BackColorDisabled { get { return this.backColorDisabled; } set { this.backColorDisabled = value; } }

		/// <summary>Base colour of 3D borders.</summary>
		public Color BorderColor3DBase { get { return this.borderColor3DBase; } set { this.borderColor3DBase = value; } }

		/// <summary>Fore colour.</summary>
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; } }

		/// <summary>Fore colour when disabled.</summary>
		public Color ForeColorDisabled { get { return this.foreColorDisabled; } set { this.foreColorDisabled = value; } }

		/// <summary>Cursor, or null.</summary>
		public Cursor Cursor { get { return this.cursor; } set { this.cursor = value; } }

		/// <summary>Font settings.</summary>
		public FontData FontData
		{
			get
			{
				if ( null == this.fontData )
					this.fontData = new FontData( );

				return this.fontData;
			}
		}

		/// <summary>True when any font setting is set.</summary>
		public bool HasFontData
		{
			get { return this.HasPropertyBeenSet( AppearancePropFlags.FontData ); }
		}

		/// <summary>Image: an <see cref="System.Drawing.Image"/>, or an index into an image list.</summary>
		public object Image { get { return this.image; } set { this.image = value; } }

		/// <summary>Background image.</summary>
		public Image ImageBackground { get { return this.imageBackground; } set { this.imageBackground = value; } }

		/// <summary>Blending of the background image.</summary>
		public Alpha ImageBackgroundAlpha { get { return this.imageBackgroundAlpha; } set { this.imageBackgroundAlpha = value; } }

		/// <summary>Placement of the background image.</summary>
		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.imageBackgroundStyle; } set { this.imageBackgroundStyle = value; } }

		/// <summary>Horizontal alignment of the image.</summary>
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; } }

		/// <summary>Vertical alignment of the image.</summary>
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; } }

		/// <summary>Horizontal alignment of the text.</summary>
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; } }

		/// <summary>Vertical alignment of the text.</summary>
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; } }

		/// <summary>Trimming of the text.</summary>
		public TextTrimming TextTrimming { get { return this.textTrimming; } set { this.textTrimming = value; } }

		#endregion // Properties

		#region HasPropertyBeenSet

		/// <summary>
		/// Returns true when any of the given properties is set.
		/// </summary>
		public bool HasPropertyBeenSet( AppearancePropFlags props )
		{
			return ( this.SetProps & props ) != 0;
		}

		/// <summary>
		/// The properties that are set.
		/// </summary>
		internal AppearancePropFlags SetProps
		{
			get
			{
				AppearancePropFlags props = 0;

				if ( !this.backColor.IsEmpty ) props |= AppearancePropFlags.BackColor;
				if ( !this.backColorDisabled.IsEmpty ) props |= AppearancePropFlags.BackColorDisabled;
				if ( !this.borderColor3DBase.IsEmpty ) props |= AppearancePropFlags.BorderColor3DBase;
				if ( !this.foreColor.IsEmpty ) props |= AppearancePropFlags.ForeColor;
				if ( !this.foreColorDisabled.IsEmpty ) props |= AppearancePropFlags.ForeColorDisabled;
				if ( null != this.cursor ) props |= AppearancePropFlags.Cursor;
				if ( null != this.image ) props |= AppearancePropFlags.Image;
				if ( null != this.imageBackground ) props |= AppearancePropFlags.ImageBackground;
				if ( Alpha.Default != this.imageBackgroundAlpha ) props |= AppearancePropFlags.ImageBackgroundAlpha;
				if ( ImageBackgroundStyle.Default != this.imageBackgroundStyle ) props |= AppearancePropFlags.ImageBackgroundStyle;
				if ( HAlign.Default != this.imageHAlign ) props |= AppearancePropFlags.ImageHAlign;
				if ( VAlign.Default != this.imageVAlign ) props |= AppearancePropFlags.ImageVAlign;
				if ( HAlign.Default != this.textHAlign ) props |= AppearancePropFlags.TextHAlign;
				if ( VAlign.Default != this.textVAlign ) props |= AppearancePropFlags.TextVAlign;
				if ( TextTrimming.Default != this.textTrimming ) props |= AppearancePropFlags.TextTrimming;

				if ( null != this.fontData )
				{
					if ( null != this.fontData.Name ) props |= AppearancePropFlags.FontName;
					if ( this.fontData.SizeInPoints > 0 ) props |= AppearancePropFlags.FontSize;
					if ( DefaultableBoolean.Default != this.fontData.Bold ) props |= AppearancePropFlags.FontBold;
					if ( DefaultableBoolean.Default != this.fontData.Italic ) props |= AppearancePropFlags.FontItalic;
					if ( DefaultableBoolean.Default != this.fontData.Underline ) props |= AppearancePropFlags.FontUnderline;
					if ( DefaultableBoolean.Default != this.fontData.Strikeout ) props |= AppearancePropFlags.FontStrikeout;
				}

				return props;
			}
		}

		#endregion // HasPropertyBeenSet

		#region Merge

		/// <summary>
		/// Copies into <paramref name="target"/> each requested property that this data sets and the target
		/// does not; each copied property is taken out of <paramref name="requestedProps"/>.
		/// </summary>
		internal void MergeInto( AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			AppearancePropFlags available = this.SetProps & ~target.SetProps;

			foreach ( AppearancePropFlags prop in AppearanceData.singleProps )
			{
				if ( ( requestedProps & prop ) == 0 || ( available & prop ) == 0 )
					continue;

				switch ( prop )
				{
					case AppearancePropFlags.BackColor: target.backColor = this.backColor; break;
					case AppearancePropFlags.BackColorDisabled: target.backColorDisabled = this.backColorDisabled; break;
					case AppearancePropFlags.BorderColor3DBase: target.borderColor3DBase = this.borderColor3DBase; break;
					case AppearancePropFlags.ForeColor: target.foreColor = this.foreColor; break;
					case AppearancePropFlags.ForeColorDisabled: target.foreColorDisabled = this.foreColorDisabled; break;
					case AppearancePropFlags.Cursor: target.cursor = this.cursor; break;
					case AppearancePropFlags.FontName: target.FontData.Name = this.fontData.Name; break;
					case AppearancePropFlags.FontSize: target.FontData.SizeInPoints = this.fontData.SizeInPoints; break;
					case AppearancePropFlags.FontBold: target.FontData.Bold = this.fontData.Bold; break;
					case AppearancePropFlags.FontItalic: target.FontData.Italic = this.fontData.Italic; break;
					case AppearancePropFlags.FontUnderline: target.FontData.Underline = this.fontData.Underline; break;
					case AppearancePropFlags.FontStrikeout: target.FontData.Strikeout = this.fontData.Strikeout; break;
					case AppearancePropFlags.Image: target.image = this.image; break;
					case AppearancePropFlags.ImageBackground: target.imageBackground = this.imageBackground; break;
					case AppearancePropFlags.ImageBackgroundAlpha: target.imageBackgroundAlpha = this.imageBackgroundAlpha; break;
					case AppearancePropFlags.ImageBackgroundStyle: target.imageBackgroundStyle = this.imageBackgroundStyle; break;
					case AppearancePropFlags.ImageHAlign: target.imageHAlign = this.imageHAlign; break;
					case AppearancePropFlags.ImageVAlign: target.imageVAlign = this.imageVAlign; break;
					case AppearancePropFlags.TextHAlign: target.textHAlign = this.textHAlign; break;
					case AppearancePropFlags.TextVAlign: target.textVAlign = this.textVAlign; break;
					case AppearancePropFlags.TextTrimming: target.textTrimming = this.textTrimming; break;
				}

				requestedProps &= ~prop;
			}
		}

		#endregion // Merge

		#region CreateFont

		/// <summary>
		/// Returns a new font made from <paramref name="baseFont"/> with the font settings applied,
		/// or null when no font setting is set. The caller owns the new font.
		/// </summary>
		public Font CreateFont( Font baseFont )
		{
			if ( !this.HasFontData )
				return null;

			FontStyle style = baseFont.Style;

			style = AppearanceData.ApplyStyle( style, FontStyle.Bold, this.fontData.Bold );
			style = AppearanceData.ApplyStyle( style, FontStyle.Italic, this.fontData.Italic );
			style = AppearanceData.ApplyStyle( style, FontStyle.Underline, this.fontData.Underline );
			style = AppearanceData.ApplyStyle( style, FontStyle.Strikeout, this.fontData.Strikeout );

			return new Font( null != this.fontData.Name ? this.fontData.Name : baseFont.Name,
				this.fontData.SizeInPoints > 0 ? this.fontData.SizeInPoints : baseFont.SizeInPoints,
				style, GraphicsUnit.Point );
		}

		private static FontStyle ApplyStyle( FontStyle style, FontStyle part, DefaultableBoolean value )
		{
			if ( DefaultableBoolean.True == value )
				return style | part;

			if ( DefaultableBoolean.False == value )
				return style & ~part;

			return style;
		}

		#endregion // CreateFont

		#region GetImage

		/// <summary>
		/// Returns the image: the <see cref="Image"/> itself when it is an image, the entry of
		/// <paramref name="imageList"/> when it is an index into it, and null otherwise.
		/// </summary>
		public Image GetImage( ImageList imageList )
		{
			Image value = this.image as Image;

			if ( null != value )
				return value;

			if ( this.image is int && null != imageList )
			{
				int index = (int)this.image;

				if ( index >= 0 && index < imageList.Images.Count )
					return imageList.Images[ index ];
			}

			return null;
		}

		#endregion // GetImage
	}

	#endregion // AppearanceData

	#region AppearanceBase

	/// <summary>
	/// A set of appearance settings that tells its listeners when one changes.
	/// </summary>
	[Serializable]
	public abstract partial class AppearanceBase : KeyedSubObjectBase
	{
		private AppearanceData data = new AppearanceData( );

		/// <summary>
		/// Initializes a new appearance without a key.
		/// </summary>
		protected AppearanceBase( )
		{
		}

		/// <summary>
		/// Initializes a new appearance with a key.
		/// </summary>
		protected AppearanceBase( string key ) : base( key )
		{
		}

		#region Properties

		/// <summary>Back colour.</summary>
		public Color BackColor
		{
			get { return this.data.BackColor; }
			set { if ( value != this.data.BackColor ) { this.data.BackColor = value; this.NotifyPropChange( AppearancePropFlags.BackColor ); } }
		}

		/// <summary>Back colour when disabled.</summary>
		public Color BackColorDisabled
		{
			get { return this.data.BackColorDisabled; }
			set { if ( value != this.data.BackColorDisabled ) { this.data.BackColorDisabled = value; this.NotifyPropChange( AppearancePropFlags.BackColorDisabled ); } }
		}

		/// <summary>Base colour of 3D borders.</summary>
		public Color BorderColor3DBase
		{
			get { return this.data.BorderColor3DBase; }
			set { if ( value != this.data.BorderColor3DBase ) { this.data.BorderColor3DBase = value; this.NotifyPropChange( AppearancePropFlags.BorderColor3DBase ); } }
		}

		/// <summary>Fore colour.</summary>
		public Color ForeColor
		{
			get { return this.data.ForeColor; }
			set { if ( value != this.data.ForeColor ) { this.data.ForeColor = value; this.NotifyPropChange( AppearancePropFlags.ForeColor ); } }
		}

		/// <summary>Fore colour when disabled.</summary>
		public Color ForeColorDisabled
		{
			get { return this.data.ForeColorDisabled; }
			set { if ( value != this.data.ForeColorDisabled ) { this.data.ForeColorDisabled = value; this.NotifyPropChange( AppearancePropFlags.ForeColorDisabled ); } }
		}

		/// <summary>Cursor.</summary>
		public Cursor Cursor
		{
			get { return this.data.Cursor; }
			set { if ( value != this.data.Cursor ) { this.data.Cursor = value; this.NotifyPropChange( AppearancePropFlags.Cursor ); } }
		}

		/// <summary>Font settings; setting a part takes effect at the next draw.</summary>
		public FontData FontData
		{
			get { return this.data.FontData; }
		}

		/// <summary>Image: an image, or an index into the image list.</summary>
		public object Image
		{
			get { return this.data.Image; }
			set { if ( !object.Equals( value, this.data.Image ) ) { this.data.Image = value; this.NotifyPropChange( AppearancePropFlags.Image ); } }
		}

		/// <summary>Background image.</summary>
		public Image ImageBackground
		{
			get { return this.data.ImageBackground; }
			set { if ( value != this.data.ImageBackground ) { this.data.ImageBackground = value; this.NotifyPropChange( AppearancePropFlags.ImageBackground ); } }
		}

		/// <summary>Blending of the background image.</summary>
		public Alpha ImageBackgroundAlpha
		{
			get { return this.data.ImageBackgroundAlpha; }
			set { if ( value != this.data.ImageBackgroundAlpha ) { this.data.ImageBackgroundAlpha = value; this.NotifyPropChange( AppearancePropFlags.ImageBackgroundAlpha ); } }
		}

		/// <summary>Placement of the background image.</summary>
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.data.ImageBackgroundStyle; }
			set { if ( value != this.data.ImageBackgroundStyle ) { this.data.ImageBackgroundStyle = value; this.NotifyPropChange( AppearancePropFlags.ImageBackgroundStyle ); } }
		}

		/// <summary>Horizontal alignment of the image.</summary>
		public HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set { if ( value != this.data.ImageHAlign ) { this.data.ImageHAlign = value; this.NotifyPropChange( AppearancePropFlags.ImageHAlign ); } }
		}

		/// <summary>Vertical alignment of the image.</summary>
		public VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set { if ( value != this.data.ImageVAlign ) { this.data.ImageVAlign = value; this.NotifyPropChange( AppearancePropFlags.ImageVAlign ); } }
		}

		/// <summary>Horizontal alignment of the text.</summary>
		public HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set { if ( value != this.data.TextHAlign ) { this.data.TextHAlign = value; this.NotifyPropChange( AppearancePropFlags.TextHAlign ); } }
		}

		/// <summary>Vertical alignment of the text.</summary>
		public VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set { if ( value != this.data.TextVAlign ) { this.data.TextVAlign = value; this.NotifyPropChange( AppearancePropFlags.TextVAlign ); } }
		}

		/// <summary>Trimming of the text.</summary>
		public TextTrimming TextTrimming
		{
			get { return this.data.TextTrimming; }
			set { if ( value != this.data.TextTrimming ) { this.data.TextTrimming = value; this.NotifyPropChange( AppearancePropFlags.TextTrimming ); } }
		}

		#endregion // Properties

		#region MergeData

		/// <summary>
		/// Copies into <paramref name="appData"/> each requested property this appearance sets and
		/// <paramref name="appData"/> does not yet hold; the copied properties are taken out of
		/// <paramref name="requestedProps"/>.
		/// </summary>
		public void MergeData( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( null == appData )
				appData = new AppearanceData( );

			this.data.MergeInto( appData, ref requestedProps );
		}

		#endregion // MergeData

		#region ShouldSerialize

		/// <summary>
		/// Returns true when any property is set.
		/// </summary>
		public bool ShouldSerialize( )
		{
			return this.data.SetProps != 0;
		}

		#endregion // ShouldSerialize
	}

	#endregion // AppearanceBase

	#region Appearance

	/// <summary>
	/// An appearance object.
	/// </summary>
	[Serializable]
	public partial class Appearance : AppearanceBase
	{
		/// <summary>
		/// Initializes a new appearance without a key.
		/// </summary>
		public Appearance( )
		{
		}

		/// <summary>
		/// Initializes a new appearance with a key.
		/// </summary>
		public Appearance( string key ) : base( key )
		{
		}
	}

	#endregion // Appearance

	#region AppearancesCollection

	/// <summary>
	/// The named appearances a control shares between its objects.
	/// </summary>
	[Serializable]
	public partial class AppearancesCollection : KeyedSubObjectsCollectionBase
	{
		private enum PropId
		{
			Appearances
		}

		[NonSerialized]
		private IImageListProvider imageListProvider;

		/// <summary>
		/// Initializes a new collection.
		/// </summary>
		/// <param name="imageListProvider">Supplies the image list that image indexes refer to.</param>
		public AppearancesCollection( IImageListProvider imageListProvider )
		{
			this.imageListProvider = imageListProvider;
		}

		/// <summary>
		/// Supplies the image list that image indexes refer to.
		/// </summary>
		public IImageListProvider ImageListProvider
		{
			get { return this.imageListProvider; }
		}

		/// <summary>
		/// The appearance at <paramref name="index"/>.
		/// </summary>
		public AppearanceBase this[ int index ]
		{
			get { return (AppearanceBase)this.GetItem( index ); }
		}

		/// <summary>
		/// The appearance with the key.
		/// </summary>
		public AppearanceBase this[ string key ]
		{
			get { return (AppearanceBase)this.GetItem( key ); }
		}

		/// <summary>
		/// Adds a new appearance with the key and returns it.
		/// </summary>
		public Appearance Add( string key )
		{
			Appearance appearance = new Appearance( key );

			this.InternalAdd( appearance );
			appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.NotifyPropChange( PropId.Appearances );

			return appearance;
		}

		/// <summary>
		/// Removes every appearance.
		/// </summary>
		public void Clear( )
		{
			foreach ( AppearanceBase appearance in this )
				appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear( );
			this.NotifyPropChange( PropId.Appearances );
		}

		/// <summary>
		/// Passes on a change of one of the appearances.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropId.Appearances, propChange );
		}
	}

	#endregion // AppearancesCollection

	#region AppearanceHolder

	/// <summary>
	/// Holds the appearance of one property of an object, creating it on first use, and passes on its changes
	/// unchanged (their <see cref="PropChangeInfo.Source"/> is the appearance).
	/// </summary>
	[Serializable]
	public partial class AppearanceHolder : SubObjectBase, IDeserializationCallback
	{
		private AppearanceBase appearance;

		[NonSerialized]
		private AppearancesCollection collection;

		/// <summary>
		/// The collection of shared appearances of the owning control.
		/// </summary>
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		/// <summary>
		/// The held appearance; a new one is created when none is held.
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearance )
					this.Appearance = new Appearance( );

				return this.appearance;
			}
			set
			{
				if ( value == this.appearance )
					return;

				if ( null != this.appearance )
					this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.appearance = value;

				if ( null != this.appearance )
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// The held appearance, or null; never creates one.
		/// </summary>
		public AppearanceBase RootAppearance
		{
			get { return this.appearance; }
		}

		/// <summary>
		/// True when an appearance is held.
		/// </summary>
		public bool HasAppearance
		{
			get { return null != this.appearance; }
		}

		/// <summary>
		/// Returns true when the held appearance has settings.
		/// </summary>
		public bool ShouldSerialize( )
		{
			return null != this.appearance && this.appearance.ShouldSerialize( );
		}

		/// <summary>
		/// Lets go of the held appearance, which may be shared and is therefore not disposed.
		/// </summary>
		public void Reset( )
		{
			this.Appearance = null;
		}

		/// <summary>
		/// Passes on a change of the held appearance as it is.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( propChange.Source == this.appearance )
				this.RaisePropChanged( propChange );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.appearance )
			{
				this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
	}

	#endregion // AppearanceHolder
}
