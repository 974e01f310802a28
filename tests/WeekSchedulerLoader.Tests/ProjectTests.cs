/*
 * Exercises the main window's project lifecycle through its private click handlers: dropping
 * changes on New, Save As, and Save with errors, reopening a saved file, and closing with settings
 * kept for the next start. Each test runs on the shared UI thread through Ui.Run. Every dialog a
 * click opens is answered by the handlers passed after it, in order, and the message texts are
 * then checked through Ui.Messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    /// <summary>New project, save and open, settings and closing of the main window.</summary>
    public class ProjectTests
    {
        [Fact]
        public void NewProjectAsksBeforeDroppingChanges()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);

                    // Cancel on the "project changed" prompt must keep the one table; OK
                    // afterwards resets to an empty project titled as new.
                    Main.Click(form, "buttonNewPrg_Click", Ui.Press("Cancel"));
                    Assert.StartsWith("Проект был изменен", Ui.Messages.Single());
                    Assert.Single(Ui.Get<Project>(form, "currProject").Tables);

                    Main.Click(form, "buttonNewPrg_Click", Ui.Press("OK"));
                    Assert.Empty(Ui.Get<Project>(form, "currProject").Tables);
                    Assert.EndsWith("(Новый проект)", form.Text);
                }
            });
        }

        [Fact]
        public void SavedProjectOpensEqual()
        {
            string dir = Ui.TempDir();
            string file = Path.Combine(dir, "school.shdprj");
            Directory.CreateDirectory(Path.Combine(dir, "snd"));
            string inside = Path.Combine(dir, "snd", "lesson.wav");
            // One sound sits under the project folder and one outside it. The inner one is stored
            // as $PROJ_DIR/snd/lesson.wav, while the outer one keeps its absolute path.
            Ui.WriteWav(inside, 8000, new short[800]);
            string outside = Path.Combine(Ui.TempDir(), "bell.wav");
            Ui.WriteWav(outside, 8000, new short[800]);

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    Main.AddRelayNote(table, form);
                    Main.Click(form, "buttonSavePrgAs_Click", Ui.ChooseFile(file));
                    Assert.EndsWith("(school)", form.Text);

                    table.AddNote(new Note { Name = "Урок", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(9, 0, 0) });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");
                    // Double-clicking the name cell of the report note in row 1 opens a file
                    // dialog, which picks the sound inside the project folder.
                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 1, "relayOrReportName"), Ui.ChooseFile(inside));
                    Project project = Ui.Get<Project>(form, "currProject");
                    // Putting the table in weekTables slot 0 lets the reopened project be checked
                    // to point that slot at the very Table object in Tables[0].
                    project.weekTables[0] = table;
                    // Sounds are bound to speed-play button 3 and to input 1, the latter inverted,
                    // so both travel through the saved file.
                    Main.BindSound(form, "buttonBtnActSndFiles", 3, outside, false, "buttonSaveAndExit");
                    Main.BindSound(form, "buttonInptActSndFiles", 1, inside, true, "buttonSaveAndExit");
                    Main.Click(form, "buttonSavePrg_Click");
                    // A clone made right after saving is the expected state, both for the reopened
                    // project and for the one kept after a failed open.
                    Project saved = (Project)project.Clone();
                    Project other = (Project)project.Clone();
                    other.inputs[1].isInverted = false;
                    other.sndTrkFiles.Clear();
                    Assert.True(project.inputs[1].isInverted);
                    Assert.NotEmpty(project.sndTrkFiles);

                    Main.Click(form, "buttonNewPrg_Click");
                    // Opening replaces currProject with the object read from the file, so it is
                    // fetched again below.
                    Main.Click(form, "buttonOpenPrg_Click", Ui.ChooseFile(file));

                    project = Ui.Get<Project>(form, "currProject");
                    Assert.Equal(@"$PROJ_DIR/snd/lesson.wav", project.Tables[0].Notes[1].reportTrack);
                    Assert.Same(project.Tables[0], project.weekTables[0]);
                    Assert.Equal(saved, project);
                    Assert.Equal(outside, project.speedPlayButtons[3].sndTrkFile);
                    Assert.True(project.inputs[1].isInverted);
                    Assert.Equal(@"$PROJ_DIR/snd/lesson.wav", project.inputs[1].sndTrkFile);
                    // Equals is checked both ways between a Project and a Table: neither type
                    // counts the other as equal.
                    Assert.False(project.Equals(project.Tables[0]));
                    Assert.False(project.Tables[0].Equals(project));

                    string damaged = Path.Combine(dir, "damaged.shdprj");
                    File.WriteAllText(damaged, "not a project");
                    // A file that is not a project must give one message starting "Exception: "
                    // and leave the current project and its path as they were.
                    Main.Click(form, "buttonOpenPrg_Click", Ui.ChooseFile(damaged), Ui.Press("OK"));
                    Assert.StartsWith("Exception: ", Ui.Messages.Single());
                    Assert.Equal(saved, project);
                    Assert.Equal(file, Ui.Get<string>(form, "projectFilePath"));
                }
            });
        }

        [Fact]
        public void SavingProjectWithErrorsAsksAndOnlyYesSaves()
        {
            string file = Path.Combine(Ui.TempDir(), "errors.shdprj");
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                    Main.Click(form, "buttonSavePrgAs_Click", Ui.ChooseFile(file));
                    // Save As has just written a valid file; the second table gets a note with
                    // only a name, the case this test saves with errors.
                    Main.AddTable(form, "Выходные").AddNote(new Note { Name = "Свет" });

                    // No and Cancel on the warning both leave the file as Save As wrote it; only
                    // Yes writes the second table.
                    Main.Click(form, "buttonSavePrg_Click", Ui.Press("No"));
                    Assert.Contains("нажмите кнопку \"Yes\"", Ui.Messages.Single());
                    Assert.DoesNotContain("Выходные", File.ReadAllText(file));
                    Main.Click(form, "buttonSavePrg_Click", Ui.Press("Cancel"));
                    Assert.DoesNotContain("Выходные", File.ReadAllText(file));

                    Main.Click(form, "buttonSavePrg_Click", Ui.Press("Yes"));
                    Assert.Contains("Выходные", File.ReadAllText(file));
                }
            });
        }

        [Fact]
        public void ClosingStoresSettingsThatNextStartReads()
        {
            string dir = Ui.TempDir();
            string file = Path.Combine(dir, "settings.shdprj");
            Ui.Run(() =>
            {
                FormMain form = Ui.StartMain();
                Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                Main.Click(form, "buttonSavePrgAs_Click", Ui.ChooseFile(file));
                // selectedDir is set by hand so the next start can be seen to read it back from
                // the stored settings.
                Ui.Set(form, "selectedDir", dir);
                // Close runs inside Dialogs with no handlers, so any prompt on closing fails the
                // test; the project was just saved.
                Ui.Dialogs(() => form.Close());
                Assert.True(form.IsDisposed);

                using (FormMain next = Ui.StartMain())
                {
                    Assert.Equal(file, Ui.Get<string>(next, "projectFilePath"));
                    Assert.Equal(dir, Ui.Get<string>(next, "selectedDir"));
                }
            });
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksAndCancelKeepsWindow()
        {
            Ui.Run(() =>
            {
                FormMain form = Ui.StartMain();
                Main.AddRelayNote(Main.AddTable(form, "Будни"), form);

                // Cancel on the unsaved-changes prompt keeps the window shown; OK then lets Close
                // go on and dispose it.
                Ui.Dialogs(() => form.Close(), Ui.Press("Cancel"));
                Assert.StartsWith("Проект был изменен", Ui.Messages.Single());
                Assert.True(form.Visible);

                Ui.Dialogs(() => form.Close(), Ui.Press("OK"));
                Assert.True(form.IsDisposed);
            });
        }
    }
}
