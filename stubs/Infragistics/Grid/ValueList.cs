// Stand-in for the value-list types of the Infragistics.Win assembly (used by the grid in 002).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
	public enum ValueListDisplayStyle
	{
		Default,
		DisplayText,
		DataValue,
		DisplayTextAndPicture,
		DataValueAndDisplayText
	}

	/// <summary>
	/// A list that maps stored values to the texts shown for them: a ValueList or an UltraDropDown.
	/// </summary>
	public interface IValueList
	{
		object GetValue(string text, ref int index);
		string GetText(object dataValue, ref int index);
	}

	public class ValueListItem
	{
		public object DataValue { get; set; }
		public string DisplayText { get; set; }

		public override string ToString()
		{
			return this.DisplayText ?? (this.DataValue == null ? "" : this.DataValue.ToString());
		}
	}

	public class ValueListItemsCollection : IEnumerable
	{
		private List<ValueListItem> items = new List<ValueListItem>();

		public int Count
		{
			get { return this.items.Count; }
		}

		public ValueListItem this[int index]
		{
			get { return this.items[index]; }
		}

		public int Add(ValueListItem item)
		{
			this.items.Add(item);
			return this.items.Count - 1;
		}

		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}
	}

	public class ValueList : IValueList
	{
		private ValueListItemsCollection valueListItems = new ValueListItemsCollection();

		public ValueList(string key)
		{
			this.Key = key;
			this.SelectedIndex = -1;
		}

		public string Key { get; private set; }
		public ValueListDisplayStyle DisplayStyle { get; set; }

		/// <summary>The index of the item last picked from the list.</summary>
		public int SelectedIndex { get; set; }

		public ValueListItemsCollection ValueListItems
		{
			get { return this.valueListItems; }
		}

		/// <summary>The stored value of the item whose text (or value) is the given text; the text itself if none.</summary>
		public object GetValue(string text, ref int index)
		{
			for (int i = 0; i < this.valueListItems.Count; i++)
			{
				ValueListItem item = this.valueListItems[i];
				if (string.Equals(item.ToString(), text, StringComparison.CurrentCultureIgnoreCase) || (item.DataValue != null && item.DataValue.ToString() == text))
				{
					index = i;
					return item.DataValue;
				}
			}
			index = -1;
			return text;
		}

		public string GetText(object dataValue, ref int index)
		{
			index = -1;
			if (dataValue == null || dataValue == DBNull.Value)
			{
				return "";
			}
			for (int i = 0; i < this.valueListItems.Count; i++)
			{
				ValueListItem item = this.valueListItems[i];
				if (item.DataValue != null && (item.DataValue.Equals(dataValue) || item.DataValue.ToString() == dataValue.ToString()))
				{
					index = i;
					if (this.DisplayStyle == ValueListDisplayStyle.DataValue)
					{
						return dataValue.ToString();
					}
					return item.ToString();
				}
			}
			return dataValue.ToString();
		}
	}

	public class ValueListsCollection : IEnumerable
	{
		private List<ValueList> lists = new List<ValueList>();

		public int Count
		{
			get { return this.lists.Count; }
		}

		public ValueList this[int index]
		{
			get { return this.lists[index]; }
		}

		public ValueList this[string key]
		{
			get
			{
				int i = this.IndexOf(key);
				if (i < 0)
				{
					throw new ArgumentException("No value list has the key '" + key + "'.");
				}
				return this.lists[i];
			}
		}

		public ValueList Add(string key)
		{
			ValueList list = new ValueList(key);
			this.lists.Add(list);
			return list;
		}

		public int IndexOf(string key)
		{
			return this.lists.FindIndex(l => string.Equals(l.Key, key, StringComparison.OrdinalIgnoreCase));
		}

		public IEnumerator GetEnumerator()
		{
			return this.lists.GetEnumerator();
		}
	}
}
