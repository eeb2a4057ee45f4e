using System;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The grid cell whose button was clicked.
	/// </summary>
	public class DataGridCellButtonClickEventArgs : EventArgs
	{
		private int row;
		private int column;

		public DataGridCellButtonClickEventArgs(int row, int column)
		{
			this.row = row;
			this.column = column;
		}

		public int Row
		{
			get { return this.row; }
		}

		public int Column
		{
			get { return this.column; }
		}
	}
}
