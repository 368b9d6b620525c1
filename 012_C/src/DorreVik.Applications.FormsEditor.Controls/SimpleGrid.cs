/*
 * Builds a spreadsheet-like grid of header Labels and TextBox cells on a scrolling control.
 * InitializeGrid creates the controls and stores the cells as per-row lists, which GetStringValue
 * and SetStringValue index by zero-based row and column, so it must run before either is called.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorreVik.Applications.FormsEditor.Controls
{
	public class SimpleGrid : System.Windows.Forms.UserControl
	{
		#region Variables

		/// <summary>
		/// Pixel size of every header and cell; all control positions are multiples of it.
		/// </summary>
		private int cellWidth = 75;
		private int cellHeight = 20;

		private ArrayList rows;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Construction

		public SimpleGrid()
		{
			InitializeComponent();

		}

		#endregion

		#region Dispasing

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// 
			// SimpleGrid
			// 
			this.AutoScroll = true;
			this.BackColor = SystemColors.AppWorkspace;
			this.Name = "SimpleGrid";
			this.Size = new System.Drawing.Size (400, 312);
		}
		#endregion

		//Exposed methods
		public void InitializeGrid(int rows, int columns)
		{
			// Inclusive bound, because index 0 is the blank corner label above the row numbers.
			for(int zz = 0; zz <=columns; zz++)
			{
				Label l = new Label();
				l.Font = new Font("Arial", 11, FontStyle.Bold);
				l.BackColor = Color.Blue;
				l.ForeColor = Color.White;
				l.BorderStyle = BorderStyle.FixedSingle;
				l.TextAlign = ContentAlignment.MiddleCenter;
				l.Size = new Size(cellWidth, cellHeight);
				l.Location = new Point(zz * cellWidth, 0);

				if (zz <= 26)
				{
					// 1 gives 'A' (65) and 26 gives 'Z'.
					l.Text = zz == 0 ? "": string.Format("{0}", (char)((zz - 1) + 65));
				}
				else
				{
					// Past 26 the header uses two letters: 27 gives "AA"; 52, a multiple of 26,
					// takes its first letter from (52-1)/26 and ends in 'Z', giving "AZ".
					l.Text = string.Format("{0}{1}",(char)(zz % 26 != 0 ? ((zz / 26 ) - 1 + 65): ((zz - 1) / 26 ) - 1 + 65) , (char)(zz % 26 == 0 ? 'Z': ((zz % 26) - 1 + 65)));
				}
				l.Parent = this;
			}

			for(int zz = 0; zz < rows; zz++)
			{
				Label l = new Label();
				l.Font = new Font("Arial", 11, FontStyle.Bold);
				l.BackColor = Color.Blue;
				l.ForeColor = Color.White;
				l.BorderStyle = BorderStyle.FixedSingle;
				l.TextAlign = ContentAlignment.MiddleCenter;
				l.Size = new Size(cellWidth, cellHeight);
				// Placed one cell down, below the column headers, and numbered from 1.
				l.Location = new Point(0, zz * cellHeight + cellHeight);
				l.Text = string.Format("{0}", zz + 1);
				l.Parent = this;

			}

			this.rows = new ArrayList(rows);
			for(int z = 0; z < rows; z++)
			{
				ArrayList columnCells = new ArrayList(columns);
				for (int zz = 0; zz < columns; zz++)
				{
					TextBox c = new TextBox();
					// Offset one cell past the row and column headers.
					c.Location = new Point(zz * cellWidth + cellWidth, z * cellHeight + cellHeight);
					c.Size = new Size(cellWidth, cellHeight);
					c.Parent = this;
					
					columnCells.Add(c);
				}

				this.rows.Add(columnCells);
			}
		}
		public string GetStringValue(int row, int column)
		{
			// Indices count cells only, not header labels.
			ArrayList r = rows[row] as ArrayList;

			TextBox t = r[column] as TextBox;
			return t.Text;
		}
		public void SetStringValue(int row, int column, string stringValue)
		{
			ArrayList r = rows[row] as ArrayList;

			TextBox t = r[column] as TextBox;

			t.Text = stringValue;
		}
	}
}
