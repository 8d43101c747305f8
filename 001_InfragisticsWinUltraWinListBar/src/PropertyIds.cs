namespace Infragistics.Win.UltraWinListBar
{
	/// <summary> 
	/// PropertyIds enumeration
	/// </summary>
	public enum PropertyIds
	{       
        /// <summary>
        /// An enumeration representing the Orientation property.
        /// </summary>
        Orientation = 1,

        /// <summary>
        /// An enumeration representing the Groups property.
        /// <p>Groups property is a collection of the visual groups that appear in the UltraListBar.</p>
        /// </summary>
        Groups = 2,

        /// <summary>
        /// An enumeration representing the Group property.
        /// <p>Group property is represents a collection of visual items that visually resemble a shortcut bar.Group is a visual entity in the UltraListBar.<seealso cref="UltraListBar.Groups">Groups Property</seealso>.</p>
        /// </summary>
        Group = 3, 

        /// <summary>
        /// An enumeration representing the Items property.
        /// <p>Item property is collection of the visual items that appear inside a group. item is a visual entity in the UltraListBar.</p>
        /// </summary>
		Items = 4,

        /// <summary>
        /// An enumeration representing the Item property.
        /// <p>Item is a visual entity that appears inside a <see cref="Group"/> in the UltraListBar.</p>
        /// </summary>
		Item = 5,

        /// <summary>
        /// An enumeration representing the Selected property.
        /// <p>Selected indicates whether a particular visual entity (Group) is selected.</p>
        /// </summary>
        Selected = 6,

        /// <summary>
        /// An enumeration representing the Style property.
        /// <p>Style determines whether the resolved versions of the <see cref="Group"/> and <see cref="Item"/> objects appear in Large or Small groups. This property is ignored for groups.</p>
        /// </summary>
        Style = 7, 

        /// <summary>
        /// An enumeration representing the Appearance property.
        /// <p>Appearance property determines the appearance of the UltraListbar visual entities.</p>
        /// </summary>
        Appearance = 8,

        /// <summary>
        /// An enumeration representing the ItemAppearance property.
        /// <p>ItemAppearance property determines the appearance of the items.</p>
        /// </summary>
        ItemAppearance = 9,

        /// <summary>
        /// An enumeration representing the Text property.
        /// <p>Text property determines the text that appears on the visual items of the listbar i.e. Groups and Items.</p>
        /// </summary>
        Text = 10,

        /// <summary>
        /// An enumeration representing the LargeImageIndex property.
        /// <p>LargeImageIndex property, applicable on items, the index in the LargeImageList to be displayed in the Item when they are displayed with Large Icons.</p>
        /// </summary>
		LargeImageIndex = 11, 

        /// <summary>
        /// An enumeration representing the SmallImageIndex property.
        /// <p>SmallImageIndex property, applicable on the items, specifies the image in the SmallImageList to be displayed when the item when they are rendered as small icons.</p>
        /// </summary>
		SmallImageIndex = 12,
        
        /// <summary>
        /// An enumeration representing the HeaderAppearance property.
        /// <p>HeaderAppearance property specifies the Appearances of a group's header</p>
        /// </summary>
        HeaderAppearance= 13,

        /// <summary>
        /// An enumeration representing the Appearances property.
        /// <p>Appearances property contains all the appearances the UltraListBar has.</p>
        /// </summary>
		Appearances = 14,

        /// <summary>
        /// An enumeration representing the BorderStyle property.
        /// <p>BorderStyle of the UltraListBar control.</p>
        /// </summary>
		BorderStyle = 15,

        /// <summary>
        /// An enumeration representing the DefaultIcon property.
        /// <p>DefaultIcon property determines whether the items are rendered in Small icons or large icons.</p>
        /// </summary>
		DefaultIcon = 16,

        /// <summary>
        /// An enumeration representing the DefaultStyle property.
        /// <p>DefaultStyle property determines whether display style used for the items when a cell is resolved. This property has no effect for Group.</p>
        /// </summary>
		DefaultStyle = 17,

        /// <summary>
        /// An enumeration representing the SmallImageList property.
        /// <p>SmallImageList property provides a collection of Images that are displayed in the Items when they are rendered as small icons.</p>
        /// </summary>
		SmallImageList = 18,
        
        /// <summary>
        /// An enumeration representing the LargeImageList property.
        /// <p>LargeImageList property provides a collection of Images that are displayed in the Items when they are rendered as large icons.</p>
        /// </summary>
		LargeImageList = 19,

        /// <summary>
        /// An enumeration representing the GroupButtonStyle property.
        /// <p>GroupButtonStyle property specifies the style associated with the output when a group is a button</p>
        /// </summary>
		GroupButtonStyle = 20,

        /// <summary>
        /// An enumeration representing the ItemButtonStyle property.
        /// <p>ItemButtonStyle property specifies the style associated with the output when a item is a button</p>
        /// </summary>
		ItemButtonStyle = 21,

        /// <summary>
        /// An enumeration representing the ShowContextMenus property.
        /// <p>ShowContextMenus property forces UltraListBar to show default context menus as a result of a right-click.</p>
        /// </summary>
        ShowContextMenus = 22,

        /// <summary>
        /// An enumeration representing the GroupHeadersVisible property.
        /// <p>GroupHeadersVisible property determines whether the group headers are displayed.When False the group headers are hidden and only a portion of the active group is visible along with the group navigation buttons at the lower end of the listbar.<seealso cref="Orientation"/></p>
        /// </summary>
        GroupHeadersVisible = 23
	}
}
