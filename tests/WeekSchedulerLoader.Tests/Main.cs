using System;
using System.IO;
using System.Windows.Forms;

namespace WeekSchedulerLoader.Tests
{
    /// <summary>Steps on the main window that many tests share.</summary>
    static class Main
    {
        /// <summary>Runs a button's click handler, answering the dialogs it opens.</summary>
        public static void Click(FormMain form, string handler, params Action<Form>[] dialogs)
        {
            Ui.Dialogs(() => Ui.Call(form, handler, null, EventArgs.Empty), dialogs);
        }

        public static Table AddTable(FormMain form, string name)
        {
            Click(form, "buttonAddTable_Click",
                Ui.On<FormAddTable>(dialog =>
                {
                    Ui.Get<TextBox>(dialog, "textBoxTableName").Text = name;
                    Ui.Get<Button>(dialog, "buttonCreate").PerformClick();
                }));
            return (Table)Ui.Call(form, "ListBoxTablesGetSelectedTable");
        }

        /// <summary>Selects whole rows of the grid, the first of them current.</summary>
        public static void SelectRows(DataGridView grid, params int[] rows)
        {
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[rows[0]].Cells["relayOrReportName"];
            foreach (int row in rows) grid.Rows[row].Selected = true;
        }

        /// <summary>A relay note with its times and relay 1, so the project is not empty.</summary>
        public static Note AddRelayNote(Table table, FormMain form)
        {
            Project project = Ui.Get<Project>(form, "currProject");
            if (project.relays.Count == 0) project.relays.Add(new Relay { Num = 1, Name = "Звонок" });
            Note note = new Note { Name = "Звонок", TimeOn = new TimeSpan(8, 0, 0), TimeOff = new TimeSpan(8, 0, 5), relay = project.relays[0] };
            table.AddNote(note);
            return note;
        }

        /// <summary>"Экспорт в папку" into dir, answering its folder dialog and its result.</summary>
        public static void ExportToFolder(FormMain form, string dir)
        {
            Ui.Set(form, "selectedDir", dir);
            Click(form, "buttonExportPrgToDir_Click", Ui.ConfirmFolder(), Ui.Press("OK"));
        }

        /// <summary>
        /// "Реакция кнопок" or "Реакция входов": a WAV chosen for one row (and its inverted flag),
        /// then the dialog left by the button named in finish.
        /// </summary>
        public static void BindSound(FormMain form, string button, int row, string wav, bool inverted, string finish)
        {
            Ui.Dialogs(() => Ui.Call(form, button + "_Click", Ui.Get<Button>(form, button), EventArgs.Empty),
                Ui.On<FormBindSndStrArr>(dialog =>
                {
                    DataGridView grid = Ui.Get<DataGridView>(dialog, "dataGridViewSnd");
                    Ui.Dialogs(() => Ui.Call(dialog, "dataGridViewSnd_CellDoubleClick", grid, new DataGridViewCellEventArgs(grid.Columns["sndTrk"].Index, row)),
                        Ui.ChooseFile(wav));
                    if (inverted)
                    {
                        grid.Rows[row].Cells["isInverted"].Value = true;
                        Ui.Call(dialog, "dataGridViewSnd_CellEndEdit", grid, new DataGridViewCellEventArgs(grid.Columns["isInverted"].Index, row));
                    }
                    Ui.Get<Button>(dialog, finish).PerformClick();
                }));
        }

        public static string RepoDir()
        {
            string dir = Path.GetDirectoryName(typeof(Main).Assembly.Location);
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static void DoubleClickCell(FormMain form, DataGridView grid, int row, string column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            Ui.Call(form, "dataGridViewNotes_CellDoubleClick", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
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
