/*
 * Checks the main window at start and after tables are added. It covers the captions it reads, the
 * title of a new project, which table gets selected and how it is described, and sorting notes by
 * clicking the time column header.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsNewProjectAndReadsSystemCaptions()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    // yesCaption must be "Yes", the same button text that Ui.Press("Yes") looks
                    // for in message boxes.
                    Assert.Equal("Yes", Ui.Get<string>(form, "yesCaption"));
                    Assert.Equal("Редактор расписания 1.0 -  (Новый проект)", form.Text);
                    Assert.NotNull(form.Icon);
                }
            });
        }

        [Fact]
        public void AddedTableIsSelectedAndDescribed()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    // With two tables added, index 1 being selected shows that each new table
                    // becomes the current one.
                    Main.AddTable(form, "Будни");
                    Main.AddTable(form, "Выходные");

                    ListBox list = Ui.Get<ListBox>(form, "listBoxTables");
                    Assert.Equal(1, list.SelectedIndex);
                    string description = Ui.Get<TextBox>(form, "textBoxTableDescription").Text;
                    Assert.Contains("Название таблицы: Выходные", description);
                    Assert.Contains("Количество записей реле: 0", description);
                }
            });
        }

        [Fact]
        public void ClickingTimeHeaderSortsNotesAscendingThenDescending()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    foreach (int hour in new[] { 9, 7, 8 })
                    {
                        // Hours are added out of order (9, 7, 8), all five seconds past the hour,
                        // which shows in the formatted cell as 8:00:05.
                        Note note = new Note { Name = "n" + hour, TimeOn = new TimeSpan(hour, 0, 5) };
                        table.AddNote(note);
                    }
                    // A note without TimeOn sorts before every timed note in ascending order and
                    // after them in descending order; its relay cell shows "Не назначено".
                    table.AddNote(new Note { Name = "none" });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Main.ClickHeader(grid, "timeOn");
                    Assert.Equal(new[] { "none", "n7", "n8", "n9" }, table.Notes.Select(n => n.Name));
                    Assert.Equal("8:00:05", grid.Rows[2].Cells["timeOn"].FormattedValue);
                    Assert.Equal("Не назначено", grid.Rows[0].Cells["relayOrReportName"].Value);

                    // A second click on the same header reverses the order, and table.Notes itself
                    // is reordered, not just the grid.
                    Main.ClickHeader(grid, "timeOn");
                    Assert.Equal(new[] { "n9", "n8", "n7", "none" }, table.Notes.Select(n => n.Name));
                }
            });
        }
    }
}
