/*
 * Tests table handling in the main window: the add and rename dialogs, moving and removing tables,
 * and the description box. NameTable builds the handler that fills in the table name dialog and
 * presses Create. Message boxes raised by that press are answered by the handlers passed to it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class TablesTests
    {
        /// <summary>
        /// Returns a handler for the table name dialog. It types the name, presses Create with
        /// answers taking any message box, and presses Cancel if the dialog is still shown, as
        /// after a refused name.
        /// </summary>
        static Action<Form> NameTable(string name, params Action<Form>[] answers)
        {
            return Ui.On<FormAddTable>(dialog =>
            {
                Ui.Get<TextBox>(dialog, "textBoxTableName").Text = name;
                Ui.Dialogs(() => Ui.Get<Button>(dialog, "buttonCreate").PerformClick(), answers);
                if (dialog.Visible) Ui.Get<Button>(dialog, "buttonCancel").PerformClick();
            });
        }

        [Fact]
        public void AddTableRefusesEmptyAndDuplicateNamesAndCutsLongOnes()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Project project = Ui.Get<Project>(form, "currProject");
                    // A name of only spaces is refused with a message, and no table is made.
                    Main.Click(form, "buttonAddTable_Click", NameTable("   ", Ui.Press("OK")));
                    Assert.Equal("Пустое название для таблицы не допустимо", Ui.Messages.Single());
                    Assert.Empty(project.Tables);

                    // The 28-character name is cut to its first 16, "Расписание звонк".
                    Main.Click(form, "buttonAddTable_Click", NameTable("Расписание звонков на неделю"));
                    Assert.Equal("Расписание звонк", project.Tables[0].Name);

                    // "Расписание звонков" has 18 characters; cut to 16 it equals the existing
                    // name, so it is refused as a duplicate.
                    Main.Click(form, "buttonAddTable_Click", NameTable("Расписание звонков", Ui.Press("OK")));
                    Assert.Equal("Таблица с таким именем уже существует", Ui.Messages.Single());
                    Assert.Single(project.Tables);
                }
            });
        }

        [Fact]
        public void TablesAreRenamedMovedRemovedAndDescribed()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Project project = Ui.Get<Project>(form, "currProject");
                    ListBox list = Ui.Get<ListBox>(form, "listBoxTables");
                    Table first = Main.AddTable(form, "Будни");
                    Table second = Main.AddTable(form, "Выходные");

                    // Moving the selected second table up swaps the two, and the selection follows
                    // it; moving it down restores the order.
                    Main.Click(form, "buttonMoveTableUp_Click");
                    Assert.Equal(new[] { second, first }, project.Tables);
                    Assert.Equal(0, list.SelectedIndex);
                    Main.Click(form, "buttonMoveTableDown_Click");
                    Assert.Equal(new[] { first, second }, project.Tables);
                    Assert.Equal(1, list.SelectedIndex);

                    // Edit renames the selected table, which is the second one again after the
                    // move down.
                    Main.Click(form, "buttonEditTable_Click", NameTable("Суббота"));
                    Assert.Equal("Суббота", second.Name);

                    // Two relay notes and one report note go to the selected table, and the
                    // description counts them in total and by type.
                    Main.Click(form, "buttonAddRelayNote_Click");
                    Main.Click(form, "buttonAddRelayNote_Click");
                    Main.Click(form, "buttonAddReportNote_Click");
                    string description = Ui.Get<TextBox>(form, "textBoxTableDescription").Text;
                    Assert.Contains("Название таблицы: Суббота", description);
                    Assert.Contains("Количество записей (общее): 3", description);
                    Assert.Contains("Количество записей реле: 2", description);
                    Assert.Contains("Количество записей оповещения: 1", description);

                    // Cancel on the confirmation keeps both tables; OK removes the selected one,
                    // Суббота.
                    Main.Click(form, "buttonRemoveTable_Click", Ui.Press("Cancel"));
                    Assert.Equal(2, project.Tables.Count);
                    Main.Click(form, "buttonRemoveTable_Click", Ui.Press("OK"));
                    Assert.Equal("Удалить выбранную таблицу?", Ui.Messages.Single());
                    Assert.Equal(new[] { first }, project.Tables);
                }
            });
        }
    }
}
