/*
 * Tests the project export into a folder by reading back what it writes. The table CSV files go
 * under tables and the report and bound sounds go under sndfiles, numbered from 1. Most tests run
 * ExportToDir through the main window's folder-export button. Others call it directly, with the
 * second argument true to remove leftovers, or after the progress window's stop button has been
 * pressed. Lines reads one CSV file from the tables subfolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class ExportTests
    {
        static string[] Lines(string dir, string file)
        {
            return File.ReadAllLines(Path.Combine(dir, "tables", file));
        }

        [Fact]
        public void FolderExportWritesTablesAndConvertedSounds()
        {
            string dir = Ui.TempDir();
            string wav = Path.Combine(Ui.TempDir(), "lesson.wav");
            // The source WAV is written with a header two bytes longer than the 44-byte header
            // that the export produces.
            byte[] source = Ui.WriteWav(wav, 8000, Enumerable.Range(0, 500).Select(i => (short)i).ToArray(), 18);

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    // With no notes the project counts as empty, and the button only shows a
                    // message.
                    Main.Click(form, "buttonExportPrgToDir_Click", Ui.Press("OK"));
                    Assert.Equal("Проект пуст. Нет данных для экспорта", Ui.Messages.Single());

                    Table table = Main.AddTable(form, "Будни");
                    Main.AddRelayNote(table, form);
                    // A report note has no TimeOff and no relay, which shows up as empty fields in
                    // its exported row.
                    table.AddNote(new Note { Name = "Урок", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(9, 5, 0), reportTrack = wav });
                    Main.ExportToFolder(form, dir);
                    Assert.StartsWith("Экспорт данных в каталог", Ui.Messages.Last());
                }
            });

            // Tables are numbered from 1 in tableStr.csv.
            Assert.Equal(new[] { "1;Будни" }, Lines(dir, "tableStr.csv"));
            // Seven lines, all 0, because nothing here set weekTables.
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "0", "0" }, Lines(dir, "weektables.csv"));
            // buttons.csv and inputs.csv always get 20 rows, even when nothing is bound.
            Assert.Equal(Enumerable.Repeat("0;", 20), Lines(dir, "buttons.csv"));
            Assert.Equal(Enumerable.Repeat("0;0;", 20), Lines(dir, "inputs.csv"));
            // The first row is the relay note from AddRelayNote, with relay 1. The second row is
            // the report note, whose off time and relay fields are empty.
            Assert.Equal(new[] { "Звонок;8;0;0;8;0;5;1;1;", "Урок;9;5;0;;;;;1;2;" }, Lines(dir, "1.csv"));
            byte[] exported = File.ReadAllBytes(Path.Combine(dir, "sndfiles", "1.wav"));
            // In the standard WAV layout, offset 16 holds the fmt chunk size. 16 there and "data"
            // at offset 36 mean the header was rewritten to 44 bytes while the samples were kept
            // byte for byte.
            Assert.Equal(16, exported[16]);
            Assert.Equal("data", System.Text.Encoding.ASCII.GetString(exported, 36, 4));
            Assert.Equal(source.Skip(46), exported.Skip(44));
        }

        [Fact]
        public void StopButtonOfProgressWindowStopsExport()
        {
            string dir = Ui.TempDir();
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                    // Opening the progress window disables the main form until the export ends.
                    Ui.Call(form, "RunProgressForm");
                    Assert.False(form.Enabled);
                    FormShowExportProgress progress = Ui.Get<FormShowExportProgress>(form, "progressForm");
                    // Stop is pressed before the export starts, so ExportToDir finds the stop
                    // already requested and aborts with a single message.
                    Ui.Get<Button>(progress, "buttonStop").PerformClick();

                    Ui.Dialogs(() => Ui.Call(form, "ExportToDir", dir + "/", false), Ui.Press("OK"));
                    Assert.Equal("Экспорт проекта прерван", Ui.Messages.Single());
                    Assert.True(progress.IsDisposed || !progress.Visible);
                    Assert.True(form.Enabled);
                }
            });
            // The abort happens before any table file is written.
            Assert.False(File.Exists(Path.Combine(dir, "tables", "tableStr.csv")));
        }

        /// <summary>
        /// Seeds tables and sndfiles with a subfolder and files that the export will not write,
        /// plus a file in the root of the chosen folder.
        /// </summary>
        [Fact]
        public void CardExportRemovesWhatItDidNotWrite()
        {
            string dir = Ui.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "tables", "old"));
            File.WriteAllText(Path.Combine(dir, "tables", "old", "1.csv"), "");
            File.WriteAllText(Path.Combine(dir, "tables", "9.csv"), "");
            Directory.CreateDirectory(Path.Combine(dir, "sndfiles"));
            File.WriteAllText(Path.Combine(dir, "sndfiles", "9.wav"), "");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "");

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                    // With true as the second argument, entries under tables and sndfiles that
                    // this export did not write are deleted. Files directly in the chosen folder
                    // are left alone.
                    Ui.Dialogs(() => Ui.Call(form, "ExportToDir", dir + "/", true), Ui.Press("OK"));
                    Assert.StartsWith("Экспорт данных в каталог", Ui.Messages.Single());
                }
            });

            // Ordinal ordering keeps the comparison independent of the culture's sort rules.
            Assert.Equal(new[] { "1.csv", "buttons.csv", "inputs.csv", "tableStr.csv", "weektables.csv" },
                Directory.GetFileSystemEntries(Path.Combine(dir, "tables")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(dir, "sndfiles")));
            Assert.True(File.Exists(Path.Combine(dir, "notes.txt")));
        }

        [Fact]
        public void ButtonAndInputSoundsReachProjectOnSaveOnlyAndAreExported()
        {
            string dir = Ui.TempDir();
            string bell = Path.Combine(dir, "bell.wav");
            Ui.WriteWav(bell, 8000, new short[800]);
            string alarm = Path.Combine(dir, "alarm.wav");
            Ui.WriteWav(alarm, 8000, new short[800]);

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Project project = Ui.Get<Project>(form, "currProject");
                    // Leaving the binding dialog with Cancel must change nothing: the project
                    // stays empty and input 4 stays uninverted.
                    Main.BindSound(form, "buttonBtnActSndFiles", 2, bell, false, "buttonCancel");
                    Main.BindSound(form, "buttonInptActSndFiles", 4, alarm, true, "buttonCancel");
                    Assert.True(project.IsEmpty);
                    Assert.False(project.inputs[4].isInverted);

                    // Only Save and exit copies the chosen sound and the inverted flag into
                    // currProject.
                    Main.BindSound(form, "buttonBtnActSndFiles", 2, bell, false, "buttonSaveAndExit");
                    Main.BindSound(form, "buttonInptActSndFiles", 4, alarm, true, "buttonSaveAndExit");
                    Assert.Equal(bell, Ui.Get<Project>(form, "currProject").speedPlayButtons[2].sndTrkFile);
                    Assert.True(project.inputs[4].isInverted);
                    Main.ExportToFolder(form, dir);
                }
            });

            // Button row 2 refers to exported sound 1, and input row 4 refers to sound 2 with its
            // inverted flag set to 1.
            Assert.Equal("1;", Lines(dir, "buttons.csv")[2]);
            Assert.Equal("2;1;", Lines(dir, "inputs.csv")[4]);
            // alarm.wav already has the layout the export writes, so it is copied unchanged as
            // 2.wav.
            Assert.Equal(File.ReadAllBytes(alarm), File.ReadAllBytes(Path.Combine(dir, "sndfiles", "2.wav")));
        }
    }
}
