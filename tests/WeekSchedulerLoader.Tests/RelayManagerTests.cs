/*
 * Tests the relay manager dialog opened by double-clicking a note's relay cell. It covers adding
 * relays, naming them in its grid, giving the selected one to the note, and keeping it in the
 * saved project. It also checks that long names are cut to 32 characters and that Select with no
 * relay leaves the dialog open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class RelayManagerTests
    {
        /// <summary>
        /// Sets the text of the grid's active editing control and commits the edit, so a cell must
        /// already be in edit mode, as the tests expect right after adding a relay.
        /// </summary>
        static void TypeName(DataGridView grid, string name)
        {
            grid.EditingControl.Text = name;
            grid.EndEdit();
        }

        [Fact]
        public void ChosenRelayIsGivenToNoteAndKeptInProjectFile()
        {
            string file = Path.Combine(Ui.TempDir(), "relays.shdprj");
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    table.AddNote(new Note { Name = "Звонок", TimeOn = new TimeSpan(8, 0, 0), TimeOff = new TimeSpan(8, 0, 5) });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 0, "relayOrReportName"),
                        Ui.On<FormRelayManager>(manager =>
                        {
                            Ui.Get<Button>(manager, "buttonAddRelay").PerformClick();
                            Ui.Get<Button>(manager, "buttonAddRelay").PerformClick();
                            // The name goes to the second relay, the one being edited, with spaces
                            // around it; after reopening it reads back trimmed.
                            TypeName(Ui.Get<DataGridView>(manager, "dataGridViewRelays"), "  Звонок ");
                            Ui.Get<Button>(manager, "buttonSelect").PerformClick();
                        }));

                    Project project = Ui.Get<Project>(form, "currProject");
                    // Relays are numbered from 1 in the order added, and the note gets relay 2,
                    // the one current when Select was pressed.
                    Assert.Equal(new byte[] { 1, 2 }, project.relays.Select(r => r.Num));
                    Assert.Same(project.relays[1], table.Notes[0].relay);
                    // The cell shows the relay's number and its name.
                    Assert.Equal("Реле №2 (Звонок)", grid.Rows[0].Cells["relayOrReportName"].Value);

                    Main.Click(form, "buttonSavePrgAs_Click", Ui.ChooseFile(file));
                    Main.Click(form, "buttonNewPrg_Click");
                    Main.Click(form, "buttonOpenPrg_Click", Ui.ChooseFile(file));

                    project = Ui.Get<Project>(form, "currProject");
                    Relay relay = project.Tables[0].Notes[0].relay;
                    Assert.Equal(2, relay.Num);
                    Assert.Equal("Звонок", relay.Name);
                }
            });
        }

        [Fact]
        public void LongNameIsCutAndSelectingFromEmptyListKeepsDialogOpen()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    table.AddNote(new Note { Name = "Звонок" });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");
                    bool openAfterSelect = false;

                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 0, "relayOrReportName"),
                        Ui.On<FormRelayManager>(manager =>
                        {
                            // Select with an empty list answers a message box, and the dialog must
                            // still be visible afterwards.
                            Ui.Dialogs(() => Ui.Get<Button>(manager, "buttonSelect").PerformClick(), Ui.Press("OK"));
                            openAfterSelect = manager.Visible;
                            Ui.Get<Button>(manager, "buttonAddRelay").PerformClick();
                            TypeName(Ui.Get<DataGridView>(manager, "dataGridViewRelays"), new string('р', 40));
                            // Cancel keeps the added relay in the project but gives none to the
                            // note; the 40-character name comes back as its first 32.
                            Ui.Get<Button>(manager, "buttonCancel").PerformClick();
                        }));

                    Assert.True(openAfterSelect);
                    Assert.Equal(new string('р', 32), Ui.Get<Project>(form, "currProject").relays[0].Name);
                    Assert.Null(table.Notes[0].relay);
                }
            });
        }
    }
}
