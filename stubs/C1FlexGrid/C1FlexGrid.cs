// Stand-in for the commercial C1FlexGrid grid control, which no registry serves: a DataGridView with
// only the members that MyDBApp calls, written from those calls. Row 0 is the fixed header row (the
// DataGridView's column headers) and column 0 the fixed column. See README.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	public class RowColEventArgs : EventArgs
	{
		public RowColEventArgs(int row, int col)
		{
			Row = row;
			Col = col;
		}

		public int Row { get; private set; }

		public int Col { get; private set; }
	}

	/// <summary>
	/// Holds only the row bounds r1 and r2; C1FlexGrid's CellRange also carries the column bounds
	/// c1 and c2.
	/// </summary>
	public struct CellRange
	{
		public int r1;
		public int r2;
	}

	[Flags]
	public enum PrintGridFlags
	{
		FitToPageWidth = 1,
		ShowPageSetupDialog = 2,
		ShowPrintDialog = 4
	}

	public class PrintParameters
	{
		public PrintParameters()
		{
			PrintDocument = new PrintDocument();
			HeaderFont = FooterFont = Control.DefaultFont;
		}

		public PrintDocument PrintDocument { get; private set; }

		public Font HeaderFont { get; set; }

		public Font FooterFont { get; set; }
	}

	public class C1FlexGrid : DataGridView
	{
		private ColumnCollection cols;
		private CellStyleCollection styles;
		private bool printFit;
		private string printHeader, printFooter;
		private int printPage;
		private object valueBeforeEdit;

		public C1FlexGrid()
		{
			Rows = new RowCollection(this);
			PrintParameters = new PrintParameters();
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			RowHeadersVisible = false;
		}

		public event RowColEventHandler BeforeEdit;
		public event RowColEventHandler AfterEdit;
		public event EventHandler ChangeEdit;
		public event EventHandler LeaveCell;

		public ColumnCollection Cols
		{
			get { return cols; }
			set
			{
				cols = value;
				cols.Attach(this);
			}
		}

		public new RowCollection Rows { get; private set; }

		internal DataGridViewRowCollection GridRows
		{
			get { return base.Rows; }
		}

		public CellStyleCollection Styles
		{
			get { return styles; }
			set
			{
				styles = value;
				styles.Normal.ApplyStyle(DefaultCellStyle);
				DefaultCellStyle = styles.Normal;
			}
		}

		public PrintParameters PrintParameters { get; private set; }

		public new object this[int row, int col]
		{
			get { return row == 0 ? Columns[col].HeaderText : base.Rows[row - 1].Cells[col].Value; }
			set
			{
				if (row == 0)
				{
					Columns[col].HeaderText = Convert.ToString(value);
					Invalidate();
				}
				else
				{
					base.Rows[row - 1].Cells[col].Value = cols[col].Coerce(value);
				}
			}
		}

		public int Row
		{
			get { return CurrentCell == null ? -1 : CurrentCell.RowIndex + 1; }
		}

		public int Col
		{
			get { return CurrentCell == null ? -1 : CurrentCell.ColumnIndex; }
		}

		// The rows that the user has selected, top to bottom.
		public CellRange Selection
		{
			get
			{
				CellRange range = new CellRange { r1 = Row, r2 = Row };
				foreach (DataGridViewCell cell in SelectedCells)
				{
					range.r1 = Math.Min(range.r1, cell.RowIndex + 1);
					range.r2 = Math.Max(range.r2, cell.RowIndex + 1);
				}
				return range;
			}
		}

		// Zero, or negative by the distance scrolled.
		public Point ScrollPosition
		{
			get { return new Point(-HorizontalScrollingOffset, -VerticalScrollingOffset); }
		}

		public Control Editor
		{
			get { return EditingControl; }
		}

		// Ends any edit and moves the cursor there; a hidden cell cannot take the cursor and leaves it.
		public void Select(int row, int col)
		{
			EndEdit();
			if (row > 0 && row < Rows.Count && Columns[col].Visible)
			{
				CurrentCell = base.Rows[row - 1].Cells[col];
			}
		}

		public void AutoSizeRow(int row)
		{
			AutoResizeRow(row - 1, DataGridViewAutoSizeRowMode.AllCells);
		}

		public void SetCellStyle(int row, int col, CellStyle style)
		{
			base.Rows[row - 1].Cells[col].Style = style;
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			valueBeforeEdit = base.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (BeforeEdit != null)
			{
				BeforeEdit(this, new RowColEventArgs(e.RowIndex + 1, e.ColumnIndex));
			}
		}

		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			// an edit that leaves the value as it was is no edit
			if (AfterEdit != null && !Equals(valueBeforeEdit, base.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
			{
				AfterEdit(this, new RowColEventArgs(e.RowIndex + 1, e.ColumnIndex));
			}
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);
			e.Control.TextChanged -= EditorTextChanged;
			e.Control.TextChanged += EditorTextChanged;
		}

		private void EditorTextChanged(object sender, EventArgs e)
		{
			if (ChangeEdit != null && EditingControl != null)
			{
				ChangeEdit(this, e);
			}
		}

		/// <summary>
		/// Raises LeaveCell after the current cell has changed, so Row and Col already give the new
		/// cell; C1FlexGrid raises LeaveCell before the cursor moves, while they still give the old
		/// cell.
		/// </summary>
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (LeaveCell != null)
			{
				LeaveCell(this, e);
			}
		}

		// Shows the dialogs that the flags ask for, then prints the visible columns of every row, the header
		// row and the header text on each page and the footer below, where {0} is the page and {1} the count.
		// Tabs split the header and footer into left, centred and right parts.
		public bool PrintGrid(string docName, PrintGridFlags flags, string header, string footer)
		{
			PrintDocument document = PrintParameters.PrintDocument;
			document.DocumentName = docName;
			if ((flags & PrintGridFlags.ShowPageSetupDialog) != 0 && new PageSetupDialog { Document = document }.ShowDialog(this) != DialogResult.OK)
			{
				return false;
			}
			if ((flags & PrintGridFlags.ShowPrintDialog) != 0 && new PrintDialog { Document = document }.ShowDialog(this) != DialogResult.OK)
			{
				return false;
			}
			printFit = (flags & PrintGridFlags.FitToPageWidth) != 0;
			printHeader = header;
			printFooter = footer;
			printPage = 0;
			document.PrintPage += PrintPage;
			try
			{
				document.Print();
			}
			finally
			{
				document.PrintPage -= PrintPage;
			}
			return true;
		}

		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			RectangleF area = e.MarginBounds;
			float headerHeight = PrintParameters.HeaderFont.GetHeight(g) * 2;
			float footerHeight = PrintParameters.FooterFont.GetHeight(g) * 2;
			int width = 0;
			foreach (DataGridViewColumn column in Columns)
			{
				width += column.Visible ? column.Width : 0;
			}
			float scale = printFit ? area.Width / width : 1;

			// the first row of each page, with the header row repeated on each
			List<int> starts = new List<int> { 1 };
			float room = (area.Height - headerHeight - footerHeight) / scale - Rows[0].Height, used = 0;
			for (int row = 1; row < Rows.Count; row++)
			{
				if (used + Rows[row].Height > room && row > starts[starts.Count - 1])
				{
					starts.Add(row);
					used = 0;
				}
				used += Rows[row].Height;
			}
			int end = printPage + 1 < starts.Count ? starts[printPage + 1] : Rows.Count;

			DrawParts(g, printHeader, PrintParameters.HeaderFont, new RectangleF(area.X, area.Y, area.Width, headerHeight));
			GraphicsState state = g.Save();
			g.TranslateTransform(area.X, area.Y + headerHeight);
			g.ScaleTransform(scale, scale);
			float y = PrintRow(g, 0, 0);
			for (int row = starts[printPage]; row < end; row++)
			{
				y += PrintRow(g, row, y);
			}
			g.Restore(state);
			DrawParts(g, string.Format(printFooter, printPage + 1, starts.Count), PrintParameters.FooterFont,
				new RectangleF(area.X, area.Bottom - footerHeight / 2, area.Width, footerHeight / 2));
			e.HasMorePages = ++printPage < starts.Count;
		}

		private float PrintRow(Graphics g, int row, float y)
		{
			float x = 0;
			int height = Rows[row].Height;
			foreach (DataGridViewColumn column in Columns)
			{
				if (!column.Visible)
				{
					continue;
				}
				RectangleF cell = new RectangleF(x, y, column.Width, height);
				g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
				object text = row == 0 ? column.HeaderText : base.Rows[row - 1].Cells[column.Index].FormattedValue;
				g.SetClip(cell);
				PrintText(g, Convert.ToString(text), Font, cell, StringAlignment.Near);
				g.ResetClip();
				x += column.Width;
			}
			return height;
		}

		private static void DrawParts(Graphics g, string text, Font font, RectangleF area)
		{
			string[] parts = text.Split('\t');
			for (int i = 0; i < parts.Length && i < 3; i++)
			{
				PrintText(g, parts[i], font, area, (StringAlignment)i);
			}
		}

		// Text goes to the page as outlines: Mono's printer graphics misplace and drop text that DrawString draws.
		private static void PrintText(Graphics g, string text, Font font, RectangleF area, StringAlignment alignment)
		{
			using (StringFormat format = new StringFormat { Alignment = alignment })
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddString(text, font.FontFamily, (int)font.Style, font.SizeInPoints * 100 / 72, area, format);
				g.FillPath(Brushes.Black, path);
			}
		}
	}
}
