using System;
using System.Windows.Forms;

namespace WeekSchedulerLoader.Tests
{
    /// <summary>Steps on the main window that many tests share.</summary>
    static class Main
    {
        public static Table AddTable(FormMain form, string name)
        {
            Ui.Dialogs(() => Ui.Call(form, "buttonAddTable_Click", null, EventArgs.Empty),
                Ui.On<FormAddTable>(dialog =>
                {
                    Ui.Get<TextBox>(dialog, "textBoxTableName").Text = name;
                    Ui.Get<Button>(dialog, "buttonCreate").PerformClick();
                }));
            return (Table)Ui.Call(form, "ListBoxTablesGetSelectedTable");
        }

        public static void ClickHeader(DataGridView grid, string column)
        {
            int index = grid.Columns[column].Index;
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Ui.Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(index, -1, 5, 5, mouse));
            Application.DoEvents();
        }
    }
}
