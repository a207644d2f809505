// Stand-in for the columns, rows and cell styles of the commercial C1FlexGrid grid control, written
// from MyDBApp's calls on a DataGridView. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// Only two alignments exist here; the library's TextAlignEnum also has top, bottom, right and
	/// general variants.
	/// </summary>
	public enum TextAlignEnum
	{
		LeftCenter = DataGridViewContentAlignment.MiddleLeft,
		CenterCenter = DataGridViewContentAlignment.MiddleCenter
	}

	public class ColumnCollection
	{
		private readonly List<Column> columns = new List<Column>();
		private readonly int fixedCount;
		private readonly int defaultWidth;
		private C1FlexGrid grid;

		// The layout sets column widths, as in "0{Width:40;}".
		public ColumnCollection(int count, int fixedCount, int minWidth, int maxWidth, int frozenCount, int defaultWidth, string layout)
		{
			this.fixedCount = fixedCount;
			this.defaultWidth = defaultWidth;
			Count = count;
			foreach (Match match in Regex.Matches(layout, @"(\d+)\{Width:(\d+);\}"))
			{
				columns[int.Parse(match.Groups[1].Value)].Width = int.Parse(match.Groups[2].Value);
			}
		}

		public Column this[int index]
		{
			get { return columns[index]; }
		}

		// The columns that stay keep their settings.
		public int Count
		{
			get { return columns.Count; }
			set
			{
				while (columns.Count > value)
				{
					if (grid != null)
					{
						grid.Columns.Remove(columns[columns.Count - 1]);
					}
					columns.RemoveAt(columns.Count - 1);
				}
				while (columns.Count < value)
				{
					Column column = new Column { Width = defaultWidth };
					if (columns.Count < fixedCount)
					{
						column.ReadOnly = true;
						column.Frozen = true;
						column.DefaultCellStyle.BackColor = SystemColors.Control;
					}
					columns.Add(column);
					if (grid != null)
					{
						grid.Columns.Add(column);
					}
				}
			}
		}

		internal void Attach(C1FlexGrid grid)
		{
			this.grid = grid;
			grid.Columns.Clear();
			grid.Columns.AddRange(columns.ToArray());
		}
	}

	public class Column : DataGridViewColumn
	{
		private IDictionary dataMap;

		public Column() : base(new Cell())
		{
			ValueType = typeof(object);
			SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		public Type DataType { get; set; }

		// Key to shown text: a cell holding a key shows its text, and editing offers the texts.
		public IDictionary DataMap
		{
			get { return dataMap; }
			set
			{
				dataMap = value;
				if (DataGridView != null)
				{
					DataGridView.InvalidateColumn(Index);
				}
			}
		}

		public int WidthDisplay
		{
			get { return Visible ? Width : 0; }
		}

		public TextAlignEnum TextAlign
		{
			get { return (TextAlignEnum)DefaultCellStyle.Alignment; }
			set { DefaultCellStyle.Alignment = (DataGridViewContentAlignment)value; }
		}

		public TextAlignEnum TextAlignFixed
		{
			get { return (TextAlignEnum)HeaderCell.Style.Alignment; }
			set { HeaderCell.Style.Alignment = (DataGridViewContentAlignment)value; }
		}

		// A value is converted to DataType where it can be, else kept as it is.
		internal object Coerce(object value)
		{
			if (DataType == null || value == null || DataType.IsInstanceOfType(value))
			{
				return value;
			}
			try
			{
				return Convert.ChangeType(value, DataType);
			}
			catch (Exception)
			{
				return value;
			}
		}
	}

	public class Cell : DataGridViewTextBoxCell
	{
		private IDictionary Map
		{
			get { return OwningColumn is Column ? ((Column)OwningColumn).DataMap : null; }
		}

		public override Type EditType
		{
			get { return Map == null ? base.EditType : typeof(DataGridViewComboBoxEditingControl); }
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			ComboBox box = DataGridView.EditingControl as ComboBox;
			if (box == null)
			{
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
				return;
			}
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.Clear();
			foreach (object text in Map.Values)
			{
				box.Items.Add(text);
			}
			box.SelectedItem = initialFormattedValue;
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			return Convert.ToString(value != null && Map != null && Map.Contains(value) ? Map[value] : value);
		}

		// A chosen text is stored as its key; text that does not convert to the column's type leaves the cell as it was.
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			Column column = (Column)OwningColumn;
			if (column.DataMap != null)
			{
				foreach (DictionaryEntry entry in column.DataMap)
				{
					if (Equals(entry.Value, formattedValue))
					{
						return entry.Key;
					}
				}
			}
			object value = column.Coerce(formattedValue);
			return column.DataType == null || column.DataType.IsInstanceOfType(value) ? value : Value;
		}
	}

	public class RowCollection
	{
		private readonly C1FlexGrid grid;

		internal RowCollection(C1FlexGrid grid)
		{
			this.grid = grid;
		}

		public int Count
		{
			// Row 0 is always the single header row here, so Count is the data rows plus one and
			// Remove(i) removes data row i-1; the library's grid can set other counts of fixed
			// rows through Rows.Fixed.
			get { return grid.GridRows.Count + 1; }
			set
			{
				while (grid.GridRows.Count > value - 1)
				{
					grid.GridRows.RemoveAt(grid.GridRows.Count - 1);
				}
				if (grid.GridRows.Count < value - 1)
				{
					grid.GridRows.Add(value - 1 - grid.GridRows.Count);
				}
			}
		}

		public Row this[int index]
		{
			get { return new Row(grid, index); }
		}

		public void Remove(int index)
		{
			grid.GridRows.RemoveAt(index - 1);
		}
	}

	public class Row
	{
		private readonly C1FlexGrid grid;
		private readonly int index;

		internal Row(C1FlexGrid grid, int index)
		{
			this.grid = grid;
			this.index = index;
		}

		public int Height
		{
			get { return index == 0 ? grid.ColumnHeadersHeight : grid.GridRows[index - 1].Height; }
			set
			{
				if (index == 0)
				{
					grid.ColumnHeadersHeight = value;
				}
				else
				{
					grid.GridRows[index - 1].Height = value;
				}
			}
		}

		public int HeightDisplay
		{
			get { return Height; }
			set { Height = value; }
		}
	}

	public class CellStyle : DataGridViewCellStyle
	{
		public bool WordWrap
		{
			get { return WrapMode == DataGridViewTriState.True; }
			set { WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
		}
	}

	// The layout names the styles to make, separated by tabs; Normal is the grid's default style.
	public class CellStyleCollection
	{
		private readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

		public CellStyleCollection(string layout)
		{
			foreach (string name in layout.Split('\t'))
			{
				Add(name);
			}
		}

		public CellStyle Normal
		{
			get { return styles["Normal"]; }
		}

		// A name that exists gives back that style.
		public CellStyle Add(string name)
		{
			CellStyle style;
			if (!styles.TryGetValue(name, out style))
			{
				style = new CellStyle();
				styles.Add(name, style);
			}
			return style;
		}
	}
}
