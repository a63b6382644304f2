/*
 * Maps a client-area point in a Windows Forms ListView to the cell under it. GetCell finds the row
 * with GetItemAt, then walks the columns from the item's left edge, adding up widths until x falls
 * inside one. It returns the cell's item, index, column and rectangle, or null when the point hits
 * no row or lies past the last column.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PridaLix
{
    public class ListViewCell
    {
        public ListViewItem Item { get; set; }

        public int ItemIndex { get; set; }

        public ColumnHeader Column { get; set; }

        public Rectangle Bounds { get; set; }
    }

    public class ListViewCellLocator
    {
        [DllImport("user32", EntryPoint = "GetScrollPos")]
        public static extern int GetScrollPos(int hwnd, int nBar);

        public static ListViewCell GetCell(ListView listView, int x, int y)
        {
            ListViewCell cell = new ListViewCell();
            cell.Item = listView.GetItemAt(x, y);
            if (cell.Item == null)
            {
                return null;
            }
            cell.ItemIndex = cell.Item.Index;

            int left = cell.Item.GetBounds(ItemBoundsPortion.Entire).Left;
            // Reads the horizontal scroll offset; the item's left bound already reflects it, so x
            // is compared against column edges in client coordinates.
            int hscroll = GetScrollPos(listView.Handle.ToInt32(), 0);
            // Columns are checked in collection order. With the left edge at 0 and widths 100 and
            // 80, x = 150 misses column 0 (0-99) and matches column 1 (100-179), which gives
            // bounds X 100 and width 80.
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                if (x >= left && x < left + listView.Columns[i].Width)
                {
                    cell.Column = listView.Columns[i];
                    Rectangle rect = cell.Item.GetBounds(ItemBoundsPortion.Entire);
                    cell.Bounds = new Rectangle(left, rect.Y, listView.Columns[i].Width, rect.Height);
                    break;
                }
                left += listView.Columns[i].Width;
            }
            if (cell.Column == null)
            {
                return null;
            }
            return cell;
        }
    }
}
