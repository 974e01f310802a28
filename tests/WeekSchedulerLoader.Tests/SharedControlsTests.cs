/*
 * Covers two reusable controls: the drive picker dialog and the drag-and-drop grid. With its
 * removable-only filter off, the picker must list one row per ready drive and refuse a drive that
 * is not FAT32 while staying open. The grid's copy, cut, paste and drop are checked by the order
 * of its row names.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class SharedControlsTests
    {
        [Fact]
        public void AllDrivesAreListedAndNonFat32DriveIsRefused()
        {
            Ui.Run(() =>
            {
                bool openAfterSelect = false;
                int rows = 0;
                Ui.Dialogs(() => new FormSelectDsk().ShowDialog(), Ui.On<FormSelectDsk>(dialog =>
                {
                    Ui.Get<CheckBox>(dialog, "checkBoxShowOnlyRemovableDrives").Checked = false;
                    DataGridView grid = Ui.Get<DataGridView>(dialog, "dataGridViewDskDrives");
                    // The header text is checked once the filter is off, the state in which all
                    // drives are listed.
                    Assert.Equal("Съемный", grid.Columns["removableState"].HeaderText);
                    rows = grid.Rows.Count;
                    grid.Rows[0].Selected = true;
                    // Row 0 is expected to be a non-FAT32 drive, so Select answers a message box
                    // and the dialog stays open.
                    Ui.Dialogs(() => Ui.Get<Button>(dialog, "buttonSelect").PerformClick(), Ui.Press("OK"));
                    openAfterSelect = dialog.Visible;
                    Ui.Get<Button>(dialog, "buttonCancel").PerformClick();
                }));

                Assert.Equal(System.IO.DriveInfo.GetDrives().Count(d => d.IsReady), rows);
                Assert.Equal("Выбранный диск имеет файловую систему \nотличную от FAT32.", Ui.Messages.Single());
                Assert.True(openAfterSelect);
            });
        }

        [Fact]
        public void CopiedRowIsPastedBelowCutRowIsMovedAndDraggedRowGoesToEnd()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    DragDropAbleDataGridView grid = new DragDropAbleDataGridView { AllowUserToAddRows = false };
                    grid.Columns.Add("name", "name");
                    foreach (string name in new[] { "A", "B", "C" }) grid.Rows.Add(name);
                    form.Controls.Add(grid);
                    form.Show();
                    Func<string[]> names = () => grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();

                    Select(grid, 0);
                    // CopySelected(false) copies: pasting with the first A selected inserts the
                    // copy just below it, giving A, A, B, C.
                    grid.CopySelected(false);
                    grid.PasteSelected();
                    Assert.Equal(new[] { "A", "A", "B", "C" }, names());

                    Select(grid, 2);
                    // CopySelected(true) cuts B; pasting with row 3 (C) current moves B below C,
                    // so no duplicate remains: A, A, C, B.
                    grid.CopySelected(true);
                    Select(grid, 3);
                    grid.PasteSelected();
                    Assert.Equal(new[] { "A", "A", "C", "B" }, names());

                    // Dropped in the empty space below the last row.
                    Select(grid, 0);
                    System.Drawing.Point below = grid.PointToScreen(new System.Drawing.Point(20, grid.Height - 5));
                    // OnDragDrop is called directly, with a drop point 5 pixels above the grid's
                    // bottom edge and below every row, so the selected first A goes to the end.
                    Ui.Call(grid, "OnDragDrop", new DragEventArgs(new DataObject(grid.SelectedRows), 0, below.X, below.Y, DragDropEffects.Move, DragDropEffects.Move));
                    Assert.Equal(new[] { "A", "C", "B", "A" }, names());
                }
            });
        }

        /// <summary>
        /// Makes the row both the current row and the only selected one; the current cell is set
        /// before the selection is cleared and set.
        /// </summary>
        static void Select(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        }
    }
}
