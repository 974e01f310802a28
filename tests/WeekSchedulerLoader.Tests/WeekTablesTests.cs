/*
 * Tests the dialog that assigns created tables to the seven week days by driving FormMain through
 * the Ui and Main helpers. One test binds two days, saves, exports and checks weektables.csv. The
 * other checks the message shown when no table exists, and checks that Cancel leaves the project's
 * weekTables unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class WeekTablesTests
    {
        /// <summary>
        /// Clicks the main form's bind button and runs the given steps against the
        /// FormBindTablesToWeekTables dialog it opens.
        /// </summary>
        static void Bind(FormMain form, Action<FormBindTablesToWeekTables> steps)
        {
            Main.Click(form, "buttonBindTablesToWeekTables_Click", Ui.On(steps));
        }

        [Fact]
        public void BoundDaysAreExportedAsTableNumbers()
        {
            string dir = Ui.TempDir();
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                    Main.AddTable(form, "Выходные");

                    Bind(form, dialog =>
                    {
                        DataGridView grid = Ui.Get<DataGridView>(dialog, "dataGridViewWeekTables");
                        Assert.Equal("Понедельник", grid.Rows[0].Cells["weekDay"].Value);
                        grid.Rows[0].Cells["weekTable"].Value = "Будни";
                        // Row 5 is the sixth day, counting from Monday at row 0.
                        grid.Rows[5].Cells["weekTable"].Value = "Выходные";
                        Ui.Get<Button>(dialog, "buttonSaveAndExit").PerformClick();
                    });
                    Main.ExportToFolder(form, dir);
                }
            });

            // One line per day in grid order, where the first table added is written as 1, the
            // second as 2, and unbound days as 0.
            Assert.Equal(new[] { "1", "0", "0", "0", "0", "2", "0" }, File.ReadAllLines(Path.Combine(dir, "tables", "weektables.csv")));
        }

        [Fact]
        public void CancelKeepsBindingsAndNoTableGivesMessage()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    // With no table created, the click yields a single message, which is answered
                    // with OK.
                    Main.Click(form, "buttonBindTablesToWeekTables_Click", Ui.Press("OK"));
                    Assert.Equal("Еще не создано ни одной таблицы", Ui.Messages.Single());

                    Table table = Main.AddTable(form, "Будни");
                    Project project = Ui.Get<Project>(form, "currProject");
                    // Index 2 is set directly on the project, so the check below shows that the
                    // dialog loads existing bindings into its grid.
                    project.weekTables[2] = table;
                    Bind(form, dialog =>
                    {
                        DataGridView grid = Ui.Get<DataGridView>(dialog, "dataGridViewWeekTables");
                        Assert.Equal("Будни", grid.Rows[2].Cells["weekTable"].Value);
                        grid.Rows[2].Cells["weekTable"].Value = "";
                        grid.Rows[0].Cells["weekTable"].Value = "Будни";
                        Ui.Get<Button>(dialog, "buttonCancel").PerformClick();
                    });

                    // Both grid edits were made before Cancel, yet index 2 still holds the table
                    // and index 0 is still null, so nothing was written back.
                    Assert.Equal(new[] { null, null, table, null, null, null, null }, project.weekTables);
                }
            });
        }
    }
}
