// Stand-in for the enums, event handlers and event arguments of the Infragistics.Win.UltraWinGrid assembly.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>How far a cell may be used, from most to least: ordered so that the larger value wins.</summary>
	public enum Activation
	{
		AllowEdit,
		ActivateOnly,
		NoEdit,
		Disabled
	}

	/// <summary>
	/// Only a few column styles exist in this stub; the Infragistics enum also has edit, calendar,
	/// tri-state check box and other styles.
	/// </summary>
	public enum ColumnStyle
	{
		Default,
		Button,
		CheckBox,
		DropDown,
		DropDownList
	}

	public enum ButtonDisplayStyle
	{
		Default,
		Always
	}

	public enum FilterClearButtonLocation
	{
		Default,
		Row,
		RowAndCell,
		RowAndCellWithData,
		Hidden
	}

	public enum FilterUIType
	{
		Default,
		FilterRow
	}

	public enum FilterOperatorDefaultValue
	{
		Default,
		Contains
	}

	/// <summary>The comparisons of a column filter condition (ColumnFiltersCollection.Add).</summary>
	public enum FilterComparisonOperator
	{
		Equals,
		NotEquals,
		Contains,
		DoesNotContain,
		StartsWith,
		EndsWith,
		GreaterThan,
		GreaterThanOrEqualTo,
		LessThan,
		LessThanOrEqualTo
	}

	public enum HeaderClickAction
	{
		Default,
		SortSingle,
		SortMulti
	}

	public enum RowUpdateCancelAction
	{
		CancelUpdate,
		RetainDataAndActivation
	}

	public enum ScrollStyle
	{
		Deferred,
		Immediate
	}

	public enum TabNavigation
	{
		NextCell,
		NextControl
	}

	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public class CancelableCellEventArgs : CancelEventArgs
	{
		public CancelableCellEventArgs(UltraGridCell cell)
		{
			this.Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			this.Layout = layout;
		}

		public UltraGridLayout Layout { get; private set; }
	}

	/// <summary>
	/// Lacks the ReInitialize flag of the Infragistics arguments, which tells a row's first
	/// initialization from a repeat.
	/// </summary>
	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}
}
