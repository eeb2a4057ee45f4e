/*
 * Declares the handler signature for cell-button click events that carry
 * DataGridCellButtonClickEventArgs.
 */
namespace Lanrovan.Controls
{
    public delegate void DataGridCellButtonClickEventHandler(object sender, DataGridCellButtonClickEventArgs e);
}
