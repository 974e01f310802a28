/*
 * Tests editing of notes in the main window's grid by calling its handlers directly and checking
 * both the Note objects and the grid's unbound cells. The tests cover adding, naming, timing,
 * retyping, locking and removing notes; copy, cut and paste by key and by context menu; reordering
 * by drag and drop; choosing a report sound from a WAV file; aligning report times; and the error
 * check of the current table. Key calls a key handler with a given key combination.
 * AssertReactions reads the cells that are computed per row instead of bound.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class NotesTests
    {
        /// <summary>
        /// Calls the named handler as if the control had raised KeyDown or KeyUp with these keys.
        /// </summary>
        static void Key(FormMain form, string handler, Control control, Keys keys)
        {
            Ui.Call(form, handler, control, new KeyEventArgs(keys));
        }

        /// <summary>The unbound "Реакция" and "Тип реакции" cells of each row, top to bottom.</summary>
        static void AssertReactions(DataGridView grid, params string[] expected)
        {
            // These two cells are filled in by the form, so they are read from the grid rows, not
            // from the notes.
            Assert.Equal(expected, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["relayOrReportName"].Value + " | " + r.Cells["typeOfNote"].Value));
        }

        [Fact]
        public void NotesAreAddedAfterSelectionNamedTimedRetypedLockedAndRemoved()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Main.Click(form, "buttonAddRelayNote_Click");
                    // The name is trimmed and cut to its first 16 characters: "Звонок на первый
                    // урок" has 21 characters and only "Звонок на первый" is kept.
                    grid.EditingControl.Text = "  Звонок на первый урок ";
                    grid.EndEdit();
                    Assert.Equal("Звонок на первый", table.Notes[0].Name);
                    AssertReactions(grid, "Не назначено | Реле");
                    // With no row selected the report note is appended. After row 0 is selected,
                    // the next relay note is inserted right after it, giving the order relay,
                    // relay, report.
                    Main.Click(form, "buttonAddReportNote_Click");
                    grid.EndEdit();
                    Main.SelectRows(grid, 0);
                    Main.Click(form, "buttonAddRelayNote_Click");
                    grid.EndEdit();
                    Assert.Equal(new[] { "RELAY_NOTE", "RELAY_NOTE", "REPORT_NOTE" }, table.Notes.Select(n => n.TypeOfNote.ToString()));
                    // A report note with no track shows an empty reaction name.
                    AssertReactions(grid, "Не назначено | Реле", "Не назначено | Реле", " | Оповещение");

                    DateTimePicker picker = Ui.Get<DateTimePicker>(form, "dateTimePicker");
                    // Making a timeOff cell current shows the time picker over it.
                    grid.ClearSelection();
                    grid.CurrentCell = grid.Rows[0].Cells["timeOff"];
                    Assert.True(picker.Visible);
                    // Only the time of day of the picker value is stored, and it is shown as
                    // H:mm:ss without a leading zero.
                    picker.Value = new DateTime(2000, 1, 1, 7, 45, 30);
                    Assert.Equal(new TimeSpan(7, 45, 30), table.Notes[0].TimeOff);
                    Assert.Equal("7:45:30", grid.Rows[0].Cells["timeOff"].FormattedValue);
                    // Delete in the picker clears the time to null.
                    Key(form, "dateTimePicker_KeyUp", picker, Keys.Delete);
                    Assert.Null(table.Notes[0].TimeOff);

                    Note relayNote = table.Notes[0];
                    relayNote.relay = new Relay { Num = 1 };
                    relayNote.TimeOff = new TimeSpan(8, 0, 0);
                    // Changing the type through the combo box at index 1 turns the note into a
                    // report and drops its relay and TimeOff, which a report does not use.
                    grid.CurrentCell = grid.Rows[0].Cells["typeOfNote"];
                    grid.BeginEdit(true);
                    ((ComboBox)grid.EditingControl).SelectedIndex = 1;
                    Assert.Equal(Note.TYPE_OF_NOTE.REPORT_NOTE, relayNote.TypeOfNote);
                    Assert.Null(relayNote.relay);
                    Assert.Null(relayNote.TimeOff);

                    // Locking a relay note is refused with a message and the flag stays false,
                    // while a report note can be locked.
                    Ui.Dialogs(() => grid.Rows[1].Cells["locked"].Value = true, Ui.Press("OK"));
                    Assert.Equal("Данный тип записи не блокируется", Ui.Messages.Single());
                    Assert.False(table.Notes[1].Locked);
                    grid.Rows[2].Cells["locked"].Value = true;
                    Assert.True(table.Notes[2].Locked);

                    // Removing rows 0 and 2 asks for confirmation first. Cancel keeps all three
                    // notes, and OK leaves only the middle one.
                    Main.SelectRows(grid, 0, 2);
                    Main.Click(form, "buttonRemoveSelectedNotes_Click", Ui.Press("Cancel"));
                    Assert.Equal(3, table.Notes.Count);
                    Note kept = table.Notes[1];
                    Main.Click(form, "buttonRemoveSelectedNotes_Click", Ui.Press("OK"));
                    Assert.Equal("Действительно удалить выбранные записи?", Ui.Messages.Single());
                    Assert.Equal(new[] { kept }, table.Notes);
                }
            });
        }

        [Fact]
        public void CopyPastesClonesAndCutMovesNotesToAnotherTableOnce()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table weekdays = Main.AddTable(form, "Будни");
                    Note first = Main.AddRelayNote(weekdays, form);
                    Note second = new Note { Name = "Второй", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, reportTrack = "урок.wav" };
                    weekdays.AddNote(second);
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Main.SelectRows(grid, 0);
                    // Ctrl+C then Ctrl+V with row 0 selected inserts a clone after it: equal to
                    // the first note but a different object.
                    Key(form, "dataGridViewNotes_KeyDown", grid, Keys.Control | Keys.C);
                    Main.SelectRows(grid, 0);
                    Key(form, "dataGridViewNotes_KeyDown", grid, Keys.Control | Keys.V);
                    Assert.Equal(3, weekdays.Notes.Count);
                    Assert.NotSame(first, weekdays.Notes[1]);
                    Assert.Equal(first, weekdays.Notes[1]);
                    AssertReactions(grid, "Реле №1 (Звонок) | Реле", "Реле №1 (Звонок) | Реле", "урок | Оповещение");

                    // Cut and pasted above its own place in the same table.
                    Main.SelectRows(grid, 2);
                    // Cutting the last row and pasting after row 0 moves the same object, so the
                    // count stays 3.
                    Key(form, "dataGridViewNotes_KeyDown", grid, Keys.Control | Keys.X);
                    Main.SelectRows(grid, 0);
                    Key(form, "dataGridViewNotes_KeyDown", grid, Keys.Control | Keys.V);
                    Assert.Equal(3, weekdays.Notes.Count);
                    Assert.Same(second, weekdays.Notes[1]);
                    AssertReactions(grid, "Реле №1 (Звонок) | Реле", "урок | Оповещение", "Реле №1 (Звонок) | Реле");

                    ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(form, "contextMenuStripDataGridViewNotes");
                    Action<string> menuClick = item => Ui.Call(form, "contextMenuStripDataGridViewNotes_ItemClicked", menu,
                        new ToolStripItemClickedEventArgs(menu.Items[item]));
                    // After the cut, adding a table makes it current, so the paste goes into it
                    // and the grid shows that table.
                    Main.SelectRows(grid, 1);
                    menuClick("toolStripMenuNoteCut");
                    Table weekend = Main.AddTable(form, "Выходные");
                    menuClick("toolStripMenuNotePaste");
                    Assert.Equal(new[] { second }, weekend.Notes);
                    Assert.DoesNotContain(second, weekdays.Notes);
                    AssertReactions(grid, "урок | Оповещение");

                    // A second paste of the same cut inserts a clone: a cut moves its notes only
                    // once, and the first table keeps its two notes.
                    menuClick("toolStripMenuNotePaste");
                    Assert.Equal(2, weekend.Notes.Count);
                    Assert.NotSame(second, weekend.Notes[1]);
                    Assert.Equal(2, weekdays.Notes.Count);
                    AssertReactions(grid, "урок | Оповещение", "урок | Оповещение");
                }
            });
        }

        [Fact]
        public void DraggingRowReordersNotes()
        {
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    // Three relay notes, with the middle one turned into a report so the rows can
                    // be told apart.
                    Note[] notes = Enumerable.Range(0, 3).Select(i => Main.AddRelayNote(table, form)).ToArray();
                    notes[1].TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE;
                    notes[1].reportTrack = "урок.wav";
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");
                    Main.SelectRows(grid, 0);

                    // A point 5 px inside row 2's name cell is converted to screen coordinates,
                    // because DragEventArgs carries screen coordinates.
                    Rectangle target = grid.GetCellDisplayRectangle(grid.Columns["name"].Index, 2, false);
                    Point screen = grid.PointToScreen(new Point(target.X + 5, target.Y + 5));
                    Ui.Call(grid, "OnDragDrop", new DragEventArgs(new DataObject(grid.SelectedRows), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));

                    // Dragging row 0 onto row 2 puts it just before the note that was under the
                    // cursor. The selection follows it to index 1.
                    Assert.Equal(new[] { notes[1], notes[0], notes[2] }, table.Notes);
                    AssertReactions(grid, "урок | Оповещение", "Реле №1 (Звонок) | Реле", "Реле №1 (Звонок) | Реле");
                    Assert.Equal(new[] { 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                }
            });
        }

        [Fact]
        public void ReportSoundIsChosenFromWavFileAndUnsupportedRateIsRefused()
        {
            // One file at 8000 Hz is accepted, one at 12000 Hz is refused, and a text file with a
            // .wav name is not a WAV at all.
            string dir = Ui.TempDir();
            string good = Path.Combine(dir, "bell.wav");
            Ui.WriteWav(good, 8000, new short[800]);
            string bad = Path.Combine(dir, "odd.wav");
            Ui.WriteWav(bad, 12000, new short[800]);
            string text = Path.Combine(dir, "notwav.wav");
            File.WriteAllText(text, "hello, this is not a wav file at all");

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    table.AddNote(new Note { Name = "Урок", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 0, "relayOrReportName"), Ui.ChooseFile(good));
                    // The cell shows the file name without its extension, and the path is also
                    // added to the project's sndTrkFiles.
                    Assert.Equal("bell", grid.Rows[0].Cells["relayOrReportName"].Value);
                    Assert.Equal(good, table.Notes[0].reportTrack);
                    Assert.Equal(new[] { good }, Ui.Get<Project>(form, "currProject").sndTrkFiles);

                    // An unsupported rate is reported and the note keeps its earlier track.
                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 0, "relayOrReportName"), Ui.ChooseFile(bad), Ui.Press("OK"));
                    Assert.StartsWith("Частота дискретизации Файла \"odd\"", Ui.Messages.Single());
                    Assert.Equal("bell", grid.Rows[0].Cells["relayOrReportName"].Value);
                    Assert.Equal(good, table.Notes[0].reportTrack);

                    Ui.Dialogs(() => Main.DoubleClickCell(form, grid, 0, "relayOrReportName"), Ui.ChooseFile(text), Ui.Press("OK"));
                    // A file that fails parsing is reported with its exception text, and the note
                    // again keeps its earlier track.
                    Assert.StartsWith("Exception: Неверный формат wav файла (chunkSize = ", Ui.Messages.Single());
                    Assert.Equal("bell", grid.Rows[0].Cells["relayOrReportName"].Value);
                    Assert.Equal(good, table.Notes[0].reportTrack);
                }
            });
        }

        [Fact]
        public void AlignedReportsFollowEachOtherAndLockedKeepsItsTime()
        {
            string dir = Ui.TempDir();
            Func<string, int, int, string> wav = (name, rate, samples) =>
            {
                string path = Path.Combine(dir, name + ".wav");
                Ui.WriteWav(path, rate, new short[samples]);
                return path;
            };
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    // 2.5 s at 22050 Hz: the RIFF size 110286 is the bytes CE AE 01 00, a valid UTF-8 pair.
                    Note[] notes =
                    {
                        new Note { TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(10, 0, 0), reportTrack = wav("a", 22050, 55125) },
                        new Note { TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, reportTrack = wav("b", 8000, 9600) },
                        new Note { TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(11, 0, 0), Locked = true, reportTrack = wav("c", 8000, 8000) },
                        new Note { TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, reportTrack = wav("d", 8000, 800) },
                    };
                    foreach (Note note in notes) table.AddNote(note);
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    // Traced: a is 55125 / 22050 = 2.5 s long and starts at 10:00:00, and b is
                    // placed at 10:00:04. c is locked and keeps 11:00:00. c lasts 8000 / 8000 = 1
                    // s, and d is placed at 11:00:02.
                    Main.SelectRows(grid, 0, 1, 2, 3);
                    Main.Click(form, "buttonAlignReports_Click");

                    Assert.Equal(new TimeSpan?[] { new TimeSpan(10, 0, 0), new TimeSpan(10, 0, 4), new TimeSpan(11, 0, 0), new TimeSpan(11, 0, 2) },
                        notes.Select(n => n.TimeOn));
                }
            });
        }

        [Fact]
        public void CheckReportsEachKindOfErrorAndCleanTable()
        {
            string wav = Path.Combine(Ui.TempDir(), "a.wav");
            Ui.WriteWav(wav, 8000, new short[20000]);
            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    Relay relay = new Relay { Num = 1, Name = "Звонок" };
                    Func<string, int, int, Note> relayNote = (name, on, off) =>
                        new Note { Name = name, TimeOn = new TimeSpan(on, 0, 0), TimeOff = new TimeSpan(off, 0, 0), relay = relay };
                    // A note with no times gets both missing-time errors.
                    table.AddNote(new Note { Name = "пусто" });
                    // Its off time of 7:00 is before its on time of 8:00.
                    table.AddNote(relayNote("назад", 8, 7));
                    // The two notes share one relay and meet at 10:00. The check counts that as a
                    // conflict.
                    table.AddNote(relayNote("первый", 9, 10));
                    table.AddNote(relayNote("второй", 10, 11));
                    // a.wav holds 20000 samples at 8000 Hz, which is 2.5 s, so the note starting 2
                    // s later overlaps it.
                    table.AddNote(new Note { Name = "урок", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(12, 0, 0), reportTrack = wav });
                    table.AddNote(new Note { Name = "перемена", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, TimeOn = new TimeSpan(12, 0, 2), reportTrack = wav });

                    Main.Click(form, "buttonCheckForErrorsCurrTable_Click", Ui.Press("OK"));
                    string errors = Ui.Messages.Single();
                    Assert.Contains("Не задано время включения для записи \"пусто\"", errors);
                    Assert.Contains("Не задано время выключения для записи \"пусто\"", errors);
                    Assert.Contains("Выключение реле должно быть позже включения для записи \"назад\"", errors);
                    Assert.Contains("Конфликт временных интервалов реле Реле №1 (Звонок) записей \"первый\" и \"второй\"", errors);
                    Assert.Contains("Конфликт временных интервалов оповещения для записей \"урок\" и \"перемена\"", errors);

                    // The new table becomes current and holds one valid note, and the check looks
                    // only at the current table.
                    Main.AddRelayNote(Main.AddTable(form, "Выходные"), form);
                    Main.Click(form, "buttonCheckForErrorsCurrTable_Click", Ui.Press("OK"));
                    Assert.Equal("Ошибок не обнаружено", Ui.Messages.Single());
                }
            });
        }
    }
}
