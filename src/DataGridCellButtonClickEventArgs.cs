using System;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The grid cell whose button was clicked.
	/// </summary>
	public class DataGridCellButtonClickEventArgs : EventArgs
	{
	}
}
