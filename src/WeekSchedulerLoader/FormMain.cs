/*
 * Edits a week schedule project in one window. A project holds named tables of relay notes, which
 * have on and off times and a relay, and report notes, which have a start time and a WAV file. It
 * also holds sound files bound to buttons and inputs. The list box is bound to the project's table
 * list and the grid to the selected table's notes; the reaction and type columns are filled in by
 * hand. Sound paths are stored in one project list, and a track's number is its 1-based place in
 * that list. Saving writes XML, while export writes CSV files and numbered WAV files on a worker
 * thread; a snapshot taken at each open or save tells whether anything changed since.
 */
namespace WeekSchedulerLoader
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class FormMain : Form
    {
        /// <summary>
        /// Signature that CloseForm and UpdateForm use to run themselves again on the UI thread
        /// through Invoke, because the export thread calls them.
        /// </summary>
        private delegate void FormCallback(Form form);

        /// <summary>
        /// Block size in bytes for FilesAreEqual. Each read fills one block, which is then compared
        /// as a single 64-bit value.
        /// </summary>
        private const int BYTES_TO_READ = 8;

        /// <summary>
        /// Full path of the open project file. RetAbsolutePath and RetRelativePath take its
        /// directory as the base for marker paths, the open and save dialogs start in that folder,
        /// and StoreSettings saves the path for the next run.
        /// </summary>
        private string projectFilePath;

        /// <summary>
        /// Resource string IDs that LoadSettings reads from User32.dll; each loaded text lands in
        /// the caption field with the matching name.
        /// </summary>
        const uint OK_CAPTION = 800;
        const uint CANCEL_CAPTION = 801;
        const uint ABORT_CAPTION = 802;
        const uint RETRY_CAPTION = 803;
        const uint IGNORE_CAPTION = 804;
        const uint YES_CAPTION = 805;
        const uint NO_CAPTION = 806;
        const uint CLOSE_CAPTION = 807;
        const uint HELP_CAPTION = 808;
        const uint TRYAGAIN_CAPTION = 809;
        const uint CONTINUE_CAPTION = 810;

        /// <summary>
        /// True while the project has no file of its own. CreateNewProject sets it, and opening or
        /// saving clears it. While it is set, SaveProject turns into Save As and the caption shows
        /// the new-project name.
        /// </summary>
        static bool firstLaunch = false;
        /// <summary>
        /// Clone made by CreateSavePoint after each open or save. HasBeenChanges compares the live
        /// project with it to decide whether to warn about losing edits.
        /// </summary>
        Project storedProject = null;

        /// <summary>
        /// Error text that CheckForTableErrors builds up across one or more tables.
        /// ShowPrjTableErrors shows it and then empties it, so the next check starts blank.
        /// </summary>
        private string PrjTablesErrors = "";

        private static string newPrgName = "Новый проект";

        private static string defaultCaption = "Редактор расписания ";

        /// <summary>
        /// Feature flags from the application settings. The constructor, InitDataGridView and the
        /// table description use them to hide or show the relay and report parts of the window.
        /// </summary>
        private static bool REELAY_PRESENT = Properties.Settings.Default.REELAY_PRESENT;

        private static bool REPORT_PRESENT = Properties.Settings.Default.REPORT_PRESENT;

        string defaultPath = Application.StartupPath;
        /// <summary>
        /// Marker that stands for the project file's directory at the start of a stored sound path.
        /// Paths that contain it are relative to the project folder.
        /// </summary>
        string relPathCode = "$PROJ_DIR";
        /// <summary>
        /// Binary settings file next to the program. It holds the last project path, the export
        /// folder and the COM port, in that order.
        /// </summary>
        string settingsFilePath = Application.StartupPath + @"\settings.ini";

        private string PRJ_FILE_EXT = Properties.Settings.Default.PRJ_FILE_EXT;

        /// <summary>
        /// Items of the note type combo box. Index 0 maps to a relay note and index 1 to a report
        /// note, both in CellEndEdit and in StoreNoteTypeToDataGridViewRow.
        /// </summary>
        private string[] typeOfNoteStr = { "Реле", "Оповещение" }; // элементы комбобокса

		/// <summary>
		/// Header image of the lock column. It is loaded on the first header paint and then reused.
		/// </summary>
		private Image trackLockedImage;

        private Project currProject;

        /// <summary>
        /// Drive chosen in the drive dialog. ExportToSD reads it later on the worker thread.
        /// </summary>
        private DriveInfo selectedDrive;

        /// <summary>
        /// Target folder of folder export. After a folder is picked it ends in a backslash, so
        /// sub-folder names can be appended directly.
        /// </summary>
        private string selectedDir;

        /// <summary>
        /// Serial port name. It is passed to the COM export dialog, replaced by the dialog's choice
        /// on OK and saved on closing.
        /// </summary>
        private string COM_Port;

        private string okCaption;
        private string cancelCaption;
        private string abortCaption;
        private string retryCaption;
        private string ignoreCaption;
        private string yesCaption;
        private string noCaption;
        private string closeCaption;
        private string helpCaption;
        private string tryAgainCaption;
        private string contCaption;

        /// <summary>
        /// Progress window of the running export. The worker thread reaches it only through the
        /// Invoke-based helpers.
        /// </summary>
        private FormShowExportProgress progressForm;

        /// <summary>
        /// Timer created on the first cell double click. Its tick sets allowDrop again after a
        /// short delay.
        /// </summary>
        private System.Windows.Forms.Timer timer;

		/// <summary>
		/// Gate for turning grid drag and drop back on. It is false right after a double click and
		/// true again once the timer ticks; MouseUp and MouseLeave check it.
		/// </summary>
		private bool allowDrop;

        /// <summary>
        /// Guard that stops ListBoxTablesShowSelectedTableDescr from refreshing again when its own
        /// refresh raises SelectedIndexChanged.
        /// </summary>
        private bool listBoxTablesRefreshing;

        /// <summary>
        /// Notes taken by the last copy or cut, held by reference. A paste clones them, or moves
        /// them after a cut.
        /// </summary>
        private SortableBindingList<Note> dataGridBuffer = new SortableBindingList<Note>();

        /// <summary>
        /// List the cut notes came from, so a paste can remove them from it even when another table
        /// is shown by then.
        /// </summary>
        private SortableBindingList<Note> src = new SortableBindingList<Note>();

        private object oldValue;

        /// <summary>
        /// Index last picked in the note type combo box. NoteTypeComboBox_SelectedIndexChanged
        /// writes it and CellEndEdit reads it.
        /// </summary>
        private int noteTypeSelectedIndex;

        /// <summary>
        /// True between a cut and the next paste. While it is set, paste moves the buffered notes
        /// instead of cloning them.
        /// </summary>
        private bool copyWithRemoving;

        private Player player = new Player();

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ContextMenuStrip contextMenuStripDataGridViewNotes;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuNoteCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuNotePaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private DragDropAbleDataGridView dataGridViewNotes;
        private System.Windows.Forms.Label labelTablesList;
        private System.Windows.Forms.Button buttonExportPrgToDsk;
        private System.Windows.Forms.Button buttonNewPrg;
        private System.Windows.Forms.Button buttonRemoveTable;
        private System.Windows.Forms.Button buttonAddTable;
        private System.Windows.Forms.Button buttonMoveTableDown;
        private System.Windows.Forms.Button buttonMoveTableUp;
        private System.Windows.Forms.Button buttonEditTable;
        private System.Windows.Forms.TextBox textBoxTableDescription;
        private System.Windows.Forms.Button buttonOpenPrg;
        private System.Windows.Forms.Button buttonSavePrgAs;
        private System.Windows.Forms.Button buttonSavePrg;
        private System.Windows.Forms.ListBox listBoxTables;
        public System.Windows.Forms.ContextMenuStrip contextMenuStripListBoxTables;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuTableMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuTableMoveDown;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuTableDelete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuTableEdit;
        private System.Windows.Forms.Button buttonRemoveSelectedNotes;
        private System.Windows.Forms.Button buttonAddRelayNote;
        private System.Windows.Forms.Button buttonGetSoundtrackID;
        private System.Windows.Forms.GroupBox groupBoxTableDescription;
        private System.Windows.Forms.Button buttonCheckForErrorsCurrTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuTableAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuRelayNoteAdd;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuNoteDelete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlignReports;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuNoteCut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Button buttonExportPrgToDir;
        private System.Windows.Forms.Button buttonAlignReports;
        private System.Windows.Forms.Button buttonAddReportNote;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuReportNoteAdd;
        private System.Windows.Forms.Button buttonExpThrCOM;
        private System.Windows.Forms.Button buttonBindTablesToWeekTables;
        private System.Windows.Forms.Button buttonInptActSndFiles;
        private System.Windows.Forms.Button buttonBtnActSndFiles;
        private System.Windows.Forms.Button buttonPlayStop;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.DateTimePicker dateTimePicker;

        /// <summary>
        /// Win32 imports that LoadSettings uses to load string resources from User32.dll into a
        /// StringBuilder.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);
        [DllImport("kernel32")]
        static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// firstLaunch is set only when the new project is created, so a cancelled discard leaves
        /// Save writing to the open project's file.
        /// </summary>
        private bool CreateNewProject()
        {
            bool res = false;

            // With no project open there is nothing to lose. Otherwise the user must agree to drop
            // any unsaved changes before a new project replaces the current one.
            if (currProject == null)
            {
                res = true;
            }
            else
            {
                res = PreventForCreationNewProject();
            }

            if (res == true)
            {
                firstLaunch = true;
                // The list box and the grid are set up again for the fresh project's lists, and
                // then the description and caption follow.
                currProject = new Project();
                InitListBoxTables();
                InitDataGridView();
                ListBoxTablesShowSelectedTableDescr();
                ShowPrjNameOnCaption();
            }

            return res;
        }

        /// <summary>
        /// Builds the window caption from defaultCaption, then the assembly's major and minor
        /// version followed by " - ", then the project name in parentheses. An unsaved project, or
        /// a path with no file name, shows newPrgName instead.
        /// </summary>
        private void ShowPrjNameOnCaption()
        {
            string tmpProjectFileName;

            if (firstLaunch == true)
            {
                tmpProjectFileName = newPrgName;
            }
            else
            {
                tmpProjectFileName = System.IO.Path.GetFileNameWithoutExtension(projectFilePath);
            }

            if (tmpProjectFileName == null || tmpProjectFileName == "")
            {
                tmpProjectFileName = newPrgName;
            }

			string shortVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major
				+ "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor + " - ";

            Text = defaultCaption + shortVer + " (" + tmpProjectFileName + ")";
        }

        private void AddTable()
        {
            // The dialog is given the current table list. A new table is added only on OK, and
            // selecting the last entry makes it the current table and binds the grid to it.
            FormAddTable frm = new FormAddTable();
            frm.tables = currProject.GetTables();
            frm.Icon = this.Icon;
            frm.ShowDialog();

            if (frm.dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Table tmpTable = new Table(frm.TableName);

                currProject.AddTable(tmpTable);
                ListBoxTablesSelectLastTable();
            }
        }

        private void BindTablesToWeekTables()
        {
            // Needs at least one table. The dialog works on a shallow copy of the weekday array,
            // so Cancel leaves the project's bindings as they were, while OK replaces the array.
            if (currProject.Tables.Count == 0)
            {
                MessageBox.Show("Еще не создано ни одной таблицы", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            FormBindTablesToWeekTables frm = new FormBindTablesToWeekTables();
            frm.weekTables = (Table[])currProject.weekTables.Clone();
            frm.tables = currProject.Tables;
            frm.Icon = this.Icon;
            frm.ShowDialog();
            if (frm.dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                currProject.weekTables = frm.weekTables;
            }
        }

        /// <summary>
        /// Edits one of the project's Input arrays, either the buttons or the inputs, in a dialog.
        /// The dialog gets clones with absolute paths, so Cancel changes nothing. On OK the ref
        /// parameter replaces the project's own array field with the dialog's array.
        /// </summary>
        private void BindSndStrArrayToSndTracks(ref Input[] arr, string caption, bool hasInvertProp)
        {
            // Stops playback before the modal dialog opens.
            StopPlaying();

            FormBindSndStrArr frm = new FormBindSndStrArr();

            frm.Text = caption;
            frm.arr = new Input[arr.Length];
            for (int i = 0; i < arr.Length; ++i)
            {
                frm.arr[i] = (Input)arr[i].Clone();
            }
            frm.hasInvertProp = hasInvertProp;

            for (int i = 0; i < arr.Length; ++i)
            {
                frm.arr[i].sndTrkFile = RetAbsolutePath(arr[i].sndTrkFile);
            }

            frm.Icon = this.Icon;
            frm.ShowDialog();
            if (frm.dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                arr = frm.arr;
                // Drops tracks that nothing refers to. The loop then turns each chosen path back
                // into its stored form and registers it in sndTrkFiles, so every bound file has a
                // track number for export.
                RemoveUnusedSoundTracks();
                for (int i = 0; i < arr.Length; ++i)
                {
                    GetNumTrackFiles(ref arr[i].sndTrkFile);
                }
            }
        }

        /// <summary>
        /// Keeps in sndTrkFiles only paths that some note's reportTrack, a speed play button or an
        /// input uses, compared as exact strings. That is why paths are stored in one normalised
        /// form. Unused entries are collected first and removed after the scan, so the list is not
        /// changed while it is being enumerated.
        /// </summary>
        private void RemoveUnusedSoundTracks()
        {
            if (currProject.sndTrkFiles == null) return;

            List<string> unusedTracks = new List<string>();
            bool found;

            foreach (string trackStr in currProject.sndTrkFiles)
            {
                found = false;

                foreach (Table table in currProject.GetTables())
                {
                    foreach (Note note in table.Notes)
                    {
                        if (note.reportTrack == trackStr)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found) break;
                }

                if (!found)
                {
                    foreach (Input btn in currProject.speedPlayButtons)
                    {
                        if (btn.sndTrkFile == trackStr)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    foreach (Input inp in currProject.inputs)
                    {
                        if (inp.sndTrkFile == trackStr)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found == false)
                {
                    unusedTracks.Add(trackStr);
                }
            }

            // Each unused path is removed by value, which takes out its first matching entry.
            foreach (string track in unusedTracks)
            {
                if (currProject.sndTrkFiles != null)
                {
                    currProject.sndTrkFiles.Remove(track);
                }
            }

            unusedTracks.Clear();
        }

        /// <summary>
        /// Returns the 1-based number of a sound file in sndTrkFiles and adds the file when it is
        /// missing; 0 means no path or a full list. The path, and every stored entry, is turned
        /// into its marker form, so one file matches one entry. Example: with the project in C:\p,
        /// C:\p\b.wav becomes $PROJ_DIR\b.wav; if the list holds only $PROJ_DIR\a.wav, the new path
        /// is appended and 2 is returned. Export names WAV files by these numbers.
        /// </summary>
        private UInt16 GetNumTrackFiles(ref string filePath)
        {
            if (filePath == null || filePath == "")
            {
                return 0;
            }

            RetRelativePath(ref filePath);


            for (int i = 0; i < currProject.sndTrkFiles.Count; ++i)
            {
                string item = currProject.sndTrkFiles[i];
                // Stored entries are normalised in place, so older absolute entries inside the
                // project folder take the marker form too.
                RetRelativePath(ref item);
                currProject.sndTrkFiles[i] = item;

                if (item.Equals(filePath, StringComparison.Ordinal))
                {
                    return (ushort)(currProject.sndTrkFiles.IndexOf(item) + 1);
                }
            }

            // Numbers must fit in UInt16, so the list stops growing at ushort.MaxValue - 1
            // entries. The user is told, and 0 is returned.
            if (currProject.sndTrkFiles.Count >= ushort.MaxValue - 1)
            {
                MessageBox.Show("Превышено максимальное количество записей для данной таблицы",
                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return 0;
            }
            currProject.sndTrkFiles.Add(filePath);

            return (ushort) (currProject.sndTrkFiles.IndexOf(filePath) + 1);
        }

        /// <summary>
        /// Opens the relay manager on the project's own relay list, which is created empty when
        /// missing. The chosen relay replaces the note's relay only on OK. The description is
        /// rebuilt from the resulting relay either way, so the cell is rewritten even after Cancel.
        /// </summary>
        private void GetNoteRelay(ref Relay relay, ref object relayDescr)
        {
            if (currProject.relays == null)
            {
                currProject.relays = new SortableBindingList<Relay>();
            }
            FormRelayManager frm = new FormRelayManager();
            frm.relays = currProject.relays;

            frm.Icon = this.Icon;
            frm.selectedRelay = relay;

            frm.ShowDialog();
            if (frm.dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                relay = frm.selectedRelay;
            }

            relayDescr = Relay.GetRelayDescr(relay);
        }

        /// <summary>
        /// Returns true, after telling the user, when no usable table is selected or the selected
        /// table has no notes. Callers stop when it returns true.
        /// </summary>
        private bool CheckForEmptyNotes()
        {
            if (CheckForEmptySelectedTable())
            {
                return true;
            }

            Table table = ListBoxTablesGetSelectedTable();
            if (table.Notes.Count == 0)
            {
                MessageBox.Show("Текущая таблица еще не содержит записей", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only when a non-empty project differs from its last snapshot and the user
        /// declines to lose the changes. Callers stop on false, and closing is cancelled.
        /// </summary>
        private bool PreventForCreationNewProject()
        {
            if (currProject.IsEmpty == false)
            {
                if (HasBeenChanges() == true)
                {
                    DialogResult dr = MessageBox.Show("Проект был изменен. Все несохраненные данные будут утеряны. Подтверждаете выполнение операции?",
                            "Вопрос", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dr != System.Windows.Forms.DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds every problem of one table to PrjTablesErrors without showing anything. Report
        /// notes need a start time, no off time and an existing sound file; relay notes need both
        /// times. Then relay notes on the same relay and all report notes are checked in pairs for
        /// overlapping intervals.
        /// </summary>
        private void CheckForTableErrors(Table table)
        {
            if (table == null) return;

            StopPlaying();

            if (table.Name == "" || table.Name == null)
            {
                PrjTablesErrors += "Пустое название таблицы" + Environment.NewLine;
            }

            SortableBindingList<Note> notes = table.Notes;

            foreach (Note note in notes)
            {
                // A null name becomes empty, so the messages below can be built and the empty name
                // is reported.
                if (note.Name == null) note.Name = "";

                string noteDescr = "\"" + note.Name + "\" таблицы \"" + table.Name + "\"";

                if (note.Name == "")
                {
                    PrjTablesErrors += "Пустое название записи №" + (notes.IndexOf(note) + 1)  + " таблицы " +
                                        table.Name + Environment.NewLine;
                }

                if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                {
                    if (note.TimeOn == null)
                    {
                        PrjTablesErrors += "Не задано время оповещения для записи " + noteDescr + Environment.NewLine;
                    }

                    if (note.TimeOff != null)
                    {
                        PrjTablesErrors += "Недопустимый параметр - время выключения для записи " +
                            noteDescr + Environment.NewLine;
                    }

                    if (note.reportTrack == null)
                    {
                        PrjTablesErrors += "Не задан звуковой файл оповещения для записи " +
                            noteDescr + Environment.NewLine;
                    }

                    if (note.reportTrack != null)
                    {
                        string soundfilePath = RetAbsolutePath(note.reportTrack);
                        if (File.Exists(soundfilePath) == false)
                        {
                            PrjTablesErrors += "Не найден звуковой файл оповещения для записи " +
                            noteDescr + Environment.NewLine + soundfilePath + Environment.NewLine;
                        }
                    }

                }
                else if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    if (note.TimeOn == null)
                    {
                        PrjTablesErrors += "Не задано время включения для записи " + noteDescr + Environment.NewLine;
                    }

                    if (note.TimeOff == null)
                    {
                        PrjTablesErrors += "Не задано время выключения для записи " + noteDescr + Environment.NewLine;
                    }
                }

            }

            // Each relay note with both times and a relay numbered other than 0 is compared with
            // every later note on the same relay. A note whose off time is not after its on time
            // is reported instead of compared.
            foreach (Note firstNote in notes)
            {
                if (firstNote.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE &&
                    firstNote.relay != null && firstNote.TimeOn != null &&
                    firstNote.TimeOff != null && firstNote.relay.Num != 0)
                {
                    double firstElem_TimeOn = firstNote.TimeOn.Value.TotalSeconds;
                    double firstElem_TimeOff = firstNote.TimeOff.Value.TotalSeconds;

                    // An off time of 0:00:00 on the first note of a pair counts as the end of the
                    // day, 86400 s.
                    if (firstElem_TimeOff == 0) firstElem_TimeOff = 24 * 3600;

                    string firstNoteDescr = "";

                    if (firstElem_TimeOff <= firstElem_TimeOn)
                    {
                        firstNoteDescr = "\"" + firstNote.Name + "\" таблицы \"" + table.Name + "\"";

                        PrjTablesErrors += "Выключение реле должно быть позже включения для записи " +
                            firstNoteDescr + Environment.NewLine;
                    }
                    else
                    {
                        for (int ind = notes.IndexOf(firstNote) + 1; ind < notes.Count; ++ind)
                        {
                            Note secondNote = notes[ind];

                            if (secondNote.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE &&
                                secondNote.relay != null && secondNote.TimeOn != null &&
                                secondNote.TimeOff != null && firstNote.relay.Num == secondNote.relay.Num)
                            {
                                bool interseption = false;

                                double secondElem_TimeOn = secondNote.TimeOn.Value.TotalSeconds;
                                double secondElem_TimeOff = secondNote.TimeOff.Value.TotalSeconds;

                                // Intervals include their end points, so touching intervals
                                // conflict. Example: 8:00 to 9:00 and 9:00 to 10:00 on one relay
                                // give secondOn 32400 equal to firstOff 32400, which is reported.
                                // Only a second interval whose off time is after its on time is
                                // compared.
                                if (secondElem_TimeOff > secondElem_TimeOn)
                                {
                                    if ((secondElem_TimeOn >= firstElem_TimeOn && secondElem_TimeOn <= firstElem_TimeOff) ||
                                        (secondElem_TimeOff >= firstElem_TimeOn && secondElem_TimeOff <= firstElem_TimeOff))
                                    {
                                        interseption = true;
                                    }
                                    else if ((firstElem_TimeOn >= secondElem_TimeOn && firstElem_TimeOn <= secondElem_TimeOff) ||
                                        (firstElem_TimeOff >= secondElem_TimeOn && firstElem_TimeOff <= secondElem_TimeOff))
                                    {
                                        interseption = true;
                                    }
                                }

                                if (interseption == true)
                                {
                                    string addNoteDescr = "\"" + firstNote.Name + "\" и \"" + secondNote.Name + "\"  таблицы \"" +
                                        table.Name + "\"";

                                    PrjTablesErrors += "Конфликт временных интервалов реле " + Relay.GetRelayDescr(firstNote.relay) +
                                        " записей " + addNoteDescr + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }

            // A report note covers its start time plus its WAV file's length, and each pair in the
            // table is tested with the same closed-interval rule. Example: 10:00:00 with a 4 s
            // file covers 36000 to 36004 s, so a note starting at 10:00:04 conflicts with it.
            foreach (Note firstNote in notes)
            {
                if (firstNote.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE &&
                    firstNote.reportTrack != null && firstNote.TimeOn != null)
                {
                    for (int ind = notes.IndexOf(firstNote) + 1; ind < notes.Count; ++ind)
                    {
                        Note secondNote = notes[ind];

                        if (secondNote.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE &&
                            secondNote.reportTrack != null && secondNote.TimeOn != null)
                        {
                            bool interseption = false;

                            double firstElem_TimeOn = firstNote.TimeOn.Value.TotalSeconds;
                            double firstElem_TimeOff = firstElem_TimeOn + Wave.GetWavTrackLenght(RetAbsolutePath(firstNote.reportTrack));

                            double secondElem_TimeOn = secondNote.TimeOn.Value.TotalSeconds;
                            double secondElem_TimeOff = secondElem_TimeOn + Wave.GetWavTrackLenght(
                                RetAbsolutePath(secondNote.reportTrack)
                                );

                            if (secondElem_TimeOff > secondElem_TimeOn)
                            {
                                if ((secondElem_TimeOn >= firstElem_TimeOn && secondElem_TimeOn <= firstElem_TimeOff) ||
                                    (secondElem_TimeOff >= firstElem_TimeOn && secondElem_TimeOff <= firstElem_TimeOff))
                                {
                                    interseption = true;
                                }
                                else if ((firstElem_TimeOn >= secondElem_TimeOn && firstElem_TimeOn <= secondElem_TimeOff) ||
                                    (firstElem_TimeOff >= secondElem_TimeOn && firstElem_TimeOff <= secondElem_TimeOff))
                                {
                                    interseption = true;
                                }
                            }

                            if (interseption)
                            {
                                string noteDescr = "\"" + firstNote.Name + "\" и \"" + secondNote.Name + "\"  таблицы \"" +
                                    table.Name + "\"";

                                PrjTablesErrors += "Конфликт временных интервалов оповещения для записей " + noteDescr +
                                    Environment.NewLine;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks every table and then shows the gathered errors. With yesNoCancel set, the result
        /// is Yes only when there are no errors or the user chose to continue; save and export go
        /// ahead only on Yes.
        /// </summary>
        private DialogResult CheckForProjectErrors(bool yesNoCancel)
        {
            foreach (Table table in currProject.GetTables())
            {
                CheckForTableErrors(table);
            }

            return ShowPrjTableErrors(yesNoCancel);
        }

        /// <summary>
        /// Uses Project equality against the snapshot. Before the first snapshot exists, any
        /// project counts as changed.
        /// </summary>
        private bool HasBeenChanges()
        {
            return !object.Equals(currProject, storedProject);
        }

        /// <summary>
        /// The snapshot is a clone, so later edits to the live project leave it as it was.
        /// </summary>
        private void CreateSavePoint()
        {
            storedProject = (Project)currProject.Clone();
        }

        /// <summary>
        /// With yesNoCancel false, the errors or a no-errors notice are shown and Yes is always
        /// returned. With it true, nothing is shown when there are no errors; otherwise a
        /// Yes/No/Cancel box, whose text names the Yes caption loaded from User32.dll, decides the
        /// result. The gathered text is emptied after each display.
        /// </summary>
        private DialogResult ShowPrjTableErrors(bool yesNoCancel)
        {
            if (PrjTablesErrors == "")
            {
                if (yesNoCancel == false)
                {
                    MessageBox.Show("Ошибок не обнаружено", "Уведомление", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return DialogResult.Yes;
            }
            else
            {
                if (yesNoCancel == false)
                {
                    MessageBox.Show(PrjTablesErrors, "Ошибки", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    PrjTablesErrors = "";
                    return DialogResult.Yes;
                }
                else
                {
                    PrjTablesErrors = "Обнаружены ошибки. Если желаете продолжить операцию - нажмите кнопку \"" + yesCaption + "\""
                        + Environment.NewLine + Environment.NewLine + PrjTablesErrors;

                    DialogResult dr = MessageBox.Show(PrjTablesErrors, "Ошибки",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Stop);
                    PrjTablesErrors = "";
                    return dr;
                }
            }
        }

        /// <summary>
        /// The overload the single-table check uses. It always just reports and returns Yes.
        /// </summary>
        private DialogResult ShowPrjTableErrors()
        {
            return ShowPrjTableErrors(false);
        }

        public FormMain()
        {
            // Builds the designer controls first, then changes the layout to match the feature
            // flags.
            InitializeComponent();
            Icon = Properties.Resources.App;

            dateTimePicker.Format = DateTimePickerFormat.Time;
            dateTimePicker.ShowUpDown = true;

            // Without relays, the relay button is hidden and the buttons to its right move left by
            // the gap between the two add buttons; the relay item also leaves the context menu.
            // When both flags are off, only this branch runs.
            if (REELAY_PRESENT == false)
            {
                buttonAddRelayNote.Visible = false;

                int offsX = buttonAddReportNote.Location.X - buttonAddRelayNote.Location.X;

                buttonAddReportNote.Location = new Point(buttonAddReportNote.Location.X - offsX, buttonAddReportNote.Location.Y);
                buttonAlignReports.Location = new Point(buttonAlignReports.Location.X - offsX, buttonAlignReports.Location.Y);
                buttonRemoveSelectedNotes.Location = new Point(buttonRemoveSelectedNotes.Location.X - offsX, buttonRemoveSelectedNotes.Location.Y);

                contextMenuStripDataGridViewNotes.Items.Remove(toolStripMenuRelayNoteAdd);
            }
            else if (REPORT_PRESENT == false)
            {
                buttonExportPrgToDsk.Visible = false;
                buttonExportPrgToDir.Width = buttonExportPrgToDsk.Right - buttonExportPrgToDir.Left;

                buttonExportPrgToDir.Text = "Экспорт через COM-порт";
                buttonBtnActSndFiles.Visible = false;
                buttonInptActSndFiles.Visible = false;

                int offsY = labelTablesList.Location.Y - buttonBtnActSndFiles.Location.Y;
                labelTablesList.Location = new Point(labelTablesList.Location.X, labelTablesList.Location.Y - offsY);
                listBoxTables.Location = new Point(listBoxTables.Location.X, listBoxTables.Location.Y - offsY);
                listBoxTables.Height += offsY;

                buttonPlayStop.Visible = false;
                buttonStop.Visible = false;
                buttonAddReportNote.Visible = false;
                buttonAlignReports.Visible = false;

                int offsX = buttonAddRelayNote.Location.X - buttonPlayStop.Location.X;
                buttonAddRelayNote.Location = new Point(buttonAddRelayNote.Location.X - offsX, buttonAddRelayNote.Location.Y);
                buttonRemoveSelectedNotes.Location = new Point(buttonAddRelayNote.Right + 10, buttonRemoveSelectedNotes.Location.Y);

                contextMenuStripDataGridViewNotes.Items.Remove(toolStripMenuReportNoteAdd);
                contextMenuStripDataGridViewNotes.Items.Remove(toolStripMenuAlignReports);
                contextMenuStripDataGridViewNotes.Items.Remove(toolStripSeparator);
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // CreateNewProject runs first, so the window opens on an unsaved project; the
            // remembered paths and captions are read after it.
            CreateNewProject();
            LoadSettings();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written before the unsaved-changes question, so they are stored even
            // when the user then cancels the close.
            StoreSettings();

            if (PreventForCreationNewProject() == false)
            {
                e.Cancel = true;
            }
        }

        private void buttonNewPrg_Click(object sender, EventArgs e)
        {
            CreateNewProject();
        }

        private void buttonOpenPrg_Click(object sender, EventArgs e)
        {
            OpenExistingProject();
        }

        private void buttonSavePrg_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        private void buttonSavePrgAs_Click(object sender, EventArgs e)
        {
            SaveProjectAs();
        }

        private void buttonExportPrgToDsk_Click(object sender, EventArgs e)
        {
            ExportProjectToDrive();
        }

        private void buttonExpThrCOM_Click(object sender, EventArgs e)
        {
            ExportThroughCOM_Port();
        }

        private void buttonExportPrgToDir_Click(object sender, EventArgs e)
        {
            // With reports off, this button was relabelled for COM export in the constructor and
            // runs that export instead of a folder export.
            if (REPORT_PRESENT == false)
            {
                ExportThroughCOM_Port();
                return;
            }

            ExportProjectToDir();
        }

        private void buttonAddTable_Click(object sender, EventArgs e)
        {
            AddTable();
        }

        private void buttonRemoveTable_Click(object sender, EventArgs e)
        {
            ListBoxTablesRemoveSelectedTable();
        }

        private void buttonEditTable_Click(object sender, EventArgs e)
        {
            ListBoxTablesEditSelectedTable();
        }

        private void buttonMoveTableUp_Click(object sender, EventArgs e)
        {
            ListBoxTablesMoveUpSelectedTable();
        }

        private void buttonMoveTableDown_Click(object sender, EventArgs e)
        {
            ListBoxTablesMoveDownSelectedTable();
        }

        private void buttonBindTablesToWeekTables_Click(object sender, EventArgs e)
        {
            BindTablesToWeekTables();
        }

        private void buttonBtnActSndFiles_Click(object sender, EventArgs e)
        {
            // The clicked button's text becomes the dialog title. Buttons are edited without the
            // invert option, inputs with it.
            Button btn = (Button)sender;
            BindSndStrArrayToSndTracks(ref currProject.speedPlayButtons, btn.Text, false);
        }

        private void buttonInptActSndFiles_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            BindSndStrArrayToSndTracks(ref currProject.inputs, btn.Text, true);
        }

        private void buttonPlayStop_Click(object sender, EventArgs e)
        {
            PlaySelectedTrack();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopPlaying();
        }

        private void buttonAddRelayNote_Click(object sender, EventArgs e)
        {
            DataGridViewNotesAddNewNote(Note.TYPE_OF_NOTE.RELAY_NOTE);
        }

        private void buttonAddReportNote_Click(object sender, EventArgs e)
        {
            DataGridViewNotesAddNewNote(Note.TYPE_OF_NOTE.REPORT_NOTE);
        }

        private void buttonRemoveSelectedNotes_Click(object sender, EventArgs e)
        {
            DataGridViewRemoveSelectedNotes();
        }

        private void buttonCheckForErrorsCurrTable_Click(object sender, EventArgs e)
        {
            // Checks only the selected table and always reports the result. With no table
            // selected, the check adds nothing and the no-errors notice appears.
            Table table = ListBoxTablesGetSelectedTable();
            CheckForTableErrors(table);

            ShowPrjTableErrors();
        }

        private void buttonAlignReports_Click(object sender, EventArgs e)
        {
            DataGridViewAlignSelectedReports();
        }

        private void contextMenuStripListBoxTables_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ContextMenuStrip contextMenuStrip = (ContextMenuStrip)(sender);
            // Menu items are matched by their designer names in the strip's item collection, and
            // each one goes to the same action as its button.
            if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuTableAdd"])
            {
                AddTable();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuTableDelete"])
            {
                ListBoxTablesRemoveSelectedTable();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuTableEdit"])
            {
                ListBoxTablesEditSelectedTable();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuTableMoveUp"])
            {
                ListBoxTablesMoveUpSelectedTable();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuTableMoveDown"])
            {
                ListBoxTablesMoveDownSelectedTable();
                return;
            }
        }

        private void contextMenuStripDataGridViewNotes_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ContextMenuStrip contextMenuStrip = (ContextMenuStrip)(sender);
            // Cut and copy share CopySelected and differ only in whether the notes are later
            // removed from their source list.
            if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuNoteCut"] ||
                e.ClickedItem == contextMenuStrip.Items["toolStripMenuNoteCopy"])
            {
                bool cutting = false;

                if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuNoteCut"])
                {
                    cutting = true;
                }

                CopySelected(cutting);

                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuNotePaste"])
            {
                PasteSelected();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuRelayNoteAdd"])
            {
                DataGridViewNotesAddNewNote(Note.TYPE_OF_NOTE.RELAY_NOTE);
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuReportNoteAdd"])
            {
                DataGridViewNotesAddNewNote(Note.TYPE_OF_NOTE.REPORT_NOTE);
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuNoteDelete"])
            {
                DataGridViewRemoveSelectedNotes();
                return;
            }
            else if (e.ClickedItem == contextMenuStrip.Items["toolStripMenuAlignReports"])
            {
                DataGridViewAlignSelectedReports();
                return;
            }
        }

        /// <summary>
        /// Hidden diagnostic button. It shows the track number of the one selected note's sound
        /// file and registers the file if it is new.
        /// </summary>
        private void buttonGetSoundtrackID_Click(object sender, EventArgs e)
        {
            if (CheckForEmptyNotes()) return;

            DataGridView dgv = dataGridViewNotes;
            if (dgv.SelectedRows.Count != 1) return;
            DataGridViewRow row = dgv.SelectedRows[0];
            Note note = (Note)(row.DataBoundItem);

            MessageBox.Show(GetNumTrackFiles(ref note.reportTrack).ToString());
        }

		/// <summary>
		/// Replaces the header of the lock column with the lock image, centred horizontally and
		/// drawn one pixel below the top. Example: a 20-pixel cell and a 16-pixel image give an
		/// offset of 2. Handled stops the default header from being painted over it.
		/// </summary>
		private void dataGridViewNotes_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex == dgv.Columns["locked"].Index)
			{
				if (trackLockedImage == null)
				{
					trackLockedImage = Properties.Resources.locked;
				}
				e.PaintBackground(e.ClipBounds, false);
				Point loc;
				loc = e.CellBounds.Location;
				int xCord = (e.CellBounds.Width - trackLockedImage.Width) / 2;
				loc.X += xCord;
				loc.Y += 1;
				e.Graphics.DrawImage(trackLockedImage, loc);
				e.Handled = true;
			}
		}

        private void listBoxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new table selection refreshes the description and binds the grid to that table's
            // notes.
            ListBoxTablesShowSelectedTableDescr();
            UpdateDataGridView();
        }

        private void listBoxTables_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ListBoxTablesRemoveSelectedTable();
            }
        }

        private void listBoxTables_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            // Only a double click on an item opens the rename dialog. Empty space below the items
            // gives NoMatches and is ignored.
            int index = lb.IndexFromPoint(e.Location);
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                ListBoxTablesEditSelectedTable();
            }
        }

        /// <summary>
        /// The list box is bound to the project's live table list, so adding, removing and moving
        /// tables in that list shows without rebinding.
        /// </summary>
        private void InitListBoxTables()
        {
            BindingList<Table> tables = currProject.GetTables();
            listBoxTables.DataSource = tables;
            listBoxTables.DisplayMember = "Name";
        }

        private void ListBoxTablesSelectLastTable()
        {
            // With a single item the selection is cleared first, so selecting index 0 still raises
            // SelectedIndexChanged, and the grid and description follow the new table.
            if (listBoxTables.Items.Count == 1) listBoxTables.SelectedIndex = -1;
            listBoxTables.SelectedIndex = listBoxTables.Items.Count - 1;
        }

        private delegate void GetListBoxTablesSelectedTableCallback(ref int index);
        /// <summary>
        /// Reads the list box's selected index, and moves to the UI thread first when called from
        /// another thread.
        /// </summary>
        private void GetListBoxTablesSelectedTable(ref int index)
        {
            if (listBoxTables.InvokeRequired)
            {
                GetListBoxTablesSelectedTableCallback d = new GetListBoxTablesSelectedTableCallback(GetListBoxTablesSelectedTable);
                this.Invoke(d, new object[] { index });
            }
            else
            {
                index = listBoxTables.SelectedIndex;
            }
        }

        /// <summary>
        /// Returns the table at the selected index, or null when nothing is selected. The index
        /// fits the table list because the list box is bound to that same list.
        /// </summary>
        private Table ListBoxTablesGetSelectedTable()
        {
            int index = 0;
            GetListBoxTablesSelectedTable(ref index);

            if (index != -1)
            {
                BindingList<Table> tables = currProject.GetTables();
                return tables[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Asks before removing. Afterwards the description and the grid follow whatever the list
        /// box selects next, or they become empty.
        /// </summary>
        private void ListBoxTablesRemoveSelectedTable()
        {
            if (CheckForEmptySelectedTable()) return;

            ListBox lb = listBoxTables;

            int index = lb.SelectedIndex;
            if (index != -1)
            {
                DialogResult res = MessageBox.Show("Удалить выбранную таблицу?",
                    "Вопрос", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    BindingList<Table> tables = currProject.GetTables();
                    tables.RemoveAt(index);
                    ListBoxTablesShowSelectedTableDescr();
                    UpdateDataGridView();
                }
            }
            else
            {
                MessageBox.Show("Не выбрана таблица для удаления", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The dialog opens in edit mode with the current name and the table list, and the table is
        /// renamed only on OK.
        /// </summary>
        private void ListBoxTablesEditSelectedTable()
        {
            if (CheckForEmptySelectedTable()) return;

            Table selectedTable = ListBoxTablesGetSelectedTable();
            if (selectedTable != null)
            {
                FormAddTable frm = new FormAddTable();
                frm.tables = currProject.GetTables();

                frm.Icon = this.Icon;
                frm.editMode = true;
                frm.TableName = selectedTable.Name;
                frm.ShowDialog();
                if (frm.dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    selectedTable.Rename(frm.TableName);
                    ListBoxTablesShowSelectedTableDescr();
                }
            }
            else
            {
                MessageBox.Show("Не выбрана таблица для редактирования", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ListBoxTablesMoveUpSelectedTable()
        {
            if (CheckForEmptySelectedTable()) return;

            ListBoxTablesMoveUpTable(listBoxTables.SelectedIndex);
        }

        /// <summary>
        /// Moves a table by removing it from the bound list and inserting it one place higher, then
        /// selects it at the new place. Example: index 2 goes to 1. The top row and out-of-range
        /// indexes do nothing.
        /// </summary>
        private void ListBoxTablesMoveUpTable(int index)
        {
            ListBox lb = listBoxTables;

            if (index > 0 && index < lb.Items.Count)
            {
                BindingList<Table> tables = currProject.GetTables();

                Table table = tables[index];
                tables.Remove(table);
                tables.Insert(index - 1, table);
                lb.SelectedIndex = index - 1;
            }
        }

        private void ListBoxTablesMoveDownSelectedTable()
        {
            if (CheckForEmptySelectedTable()) return;

            ListBoxTablesMoveDownTable(listBoxTables.SelectedIndex);
        }

        /// <summary>
        /// Same steps as moving up, but one place lower. The last row and out-of-range indexes do
        /// nothing.
        /// </summary>
        private void ListBoxTablesMoveDownTable(int index)
        {
            ListBox lb = listBoxTables;

            if (index >= 0 && index < lb.Items.Count - 1)
            {
                BindingList<Table> tables = currProject.GetTables();

                Table table = tables[index];
                tables.Remove(table);
                tables.Insert(index + 1, table);
                lb.SelectedIndex = index + 1;
            }
        }

        private void ListBoxTablesShowSelectedTableDescr()
        {
            // update data in listBoxTables 
            CurrencyManager cm = (CurrencyManager)this.BindingContext[listBoxTables.DataSource];
            // Under Mono the refresh raises SelectedIndexChanged, whose handler comes back here;
            // that inner call skips the refresh and only writes the description. The refresh also
            // drops the selection there, so it is set back.
            if (!listBoxTablesRefreshing)
            {
                listBoxTablesRefreshing = true;
                int index = listBoxTables.SelectedIndex;
                try { cm.Refresh(); listBoxTables.SelectedIndex = index; }
                finally { listBoxTablesRefreshing = false; }
            }

            // Counts notes by type. The total line appears only when both features are on, and
            // each per-type line only when its feature is on.
            Table table = ListBoxTablesGetSelectedTable();

            if (table != null)
            {
                int relayCount = 0;
                int reportCount = 0;
                int notesCount = 0;

                foreach (Note note in table.Notes)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                    {
                        ++reportCount;
                    }
                    else if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        ++relayCount;
                    }
                    ++notesCount;
                }

                textBoxTableDescription.Text = "Название таблицы: " + table.Name + Environment.NewLine;
                if (REELAY_PRESENT && REPORT_PRESENT)
                {
                    textBoxTableDescription.Text += "Количество записей (общее): " + notesCount.ToString() + Environment.NewLine;
                }
                if (REELAY_PRESENT)
                {
                    textBoxTableDescription.Text += "Количество записей реле: " + relayCount.ToString() + Environment.NewLine;
                }
                if (REPORT_PRESENT)
                {
                    textBoxTableDescription.Text += "Количество записей оповещения: " + reportCount.ToString();
                }
            }
            else
            {
                textBoxTableDescription.Text = "";
            }
        }

        /// <summary>
        /// Reads three strings in the order StoreSettings writes them. A missing, empty or short
        /// file throws; the exception is swallowed and leaves the fields not yet read as they were.
        /// If the saved project file no longer exists, both paths fall back to the program folder.
        /// </summary>
        private void LoadSettings()
        {
            using (Stream stream = File.Open(Path.GetFullPath(settingsFilePath), FileMode.OpenOrCreate))
            {
                BinaryReader br = new BinaryReader(stream);
                try
                {
                    projectFilePath = br.ReadString();
                    selectedDir = br.ReadString();
                    COM_Port = br.ReadString();
                }
                catch { }
            }

            // A null path also counts as missing here, so a first run starts in the program
            // folder.
            if (File.Exists(projectFilePath) == false)
            {
                projectFilePath = defaultPath;
                selectedDir = defaultPath;
            }

            if (Directory.Exists(selectedDir) == false)
            {
                selectedDir = defaultPath;
            }

            // Each caption is one User32.dll string resource, loaded into one reused 256-character
            // buffer, with the & mnemonic markers removed.
            StringBuilder s = new StringBuilder(256);

            IntPtr module = LoadLibrary(Environment.SystemDirectory + "\\User32.dll");

            LoadString(module, OK_CAPTION, s, s.Capacity);
            okCaption = s.ToString().Replace("&", "");

            LoadString(module, CANCEL_CAPTION, s, s.Capacity);
            cancelCaption = s.ToString().Replace("&", "");

            LoadString(module, ABORT_CAPTION, s, s.Capacity);
            abortCaption = s.ToString().Replace("&", "");

            LoadString(module, RETRY_CAPTION, s, s.Capacity);
            retryCaption = s.ToString().Replace("&", "");

            LoadString(module, IGNORE_CAPTION, s, s.Capacity);
            ignoreCaption = s.ToString().Replace("&", "");

            LoadString(module, YES_CAPTION, s, s.Capacity);
            yesCaption = s.ToString().Replace("&", "");

            LoadString(module, NO_CAPTION, s, s.Capacity);
            noCaption = s.ToString().Replace("&", "");

            LoadString(module, CLOSE_CAPTION, s, s.Capacity);
            closeCaption = s.ToString().Replace("&", "");

            LoadString(module, HELP_CAPTION, s, s.Capacity);
            helpCaption = s.ToString().Replace("&", "");

            LoadString(module, TRYAGAIN_CAPTION, s, s.Capacity);
            tryAgainCaption = s.ToString().Replace("&", "");

            LoadString(module, CONTINUE_CAPTION, s, s.Capacity);
            contCaption = s.ToString().Replace("&", "");
        }

        private void StoreSettings()
        {
            // Writes the three strings in the order LoadSettings reads them. COM1 is stored when
            // no port was ever chosen.
            using (Stream stream = File.Open(Path.GetFullPath(settingsFilePath), FileMode.OpenOrCreate))
            {
                BinaryWriter bw = new BinaryWriter(stream);
                bw.Write(projectFilePath);
                bw.Write(selectedDir);
                if (COM_Port == null) COM_Port = "COM1";
                bw.Write(COM_Port);
            }
        }

        private void OpenExistingProject()
        {
            // Asks about unsaved changes first, then shows the open dialog in the last project's
            // folder, or in the program folder when that file is gone.
            if (PreventForCreationNewProject() == false)
            {
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.RestoreDirectory = false;
            if (File.Exists(projectFilePath))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(projectFilePath);
            }
            else
            {
                openFileDialog.InitialDirectory = defaultPath;
            }
            openFileDialog.Title = "Открыть проект";
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "Файлы проектов (*." + PRJ_FILE_EXT + ")|*." + PRJ_FILE_EXT + "|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult dr = openFileDialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = openFileDialog.FileName;
                if (filePath != null)
                {
                    using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(Project));
                            Project prj = (Project)ser.Deserialize(fs);

                            // Clearing happens after deserialising, so a file that fails to parse
                            // leaves the open project and its file as they were; the catch below
                            // reports the failure.
                            currProject.GetTables().Clear();

                            // The loaded project is prepared by its Regen calls before its data is
                            // copied into the current project; SaveProjectToDst runs the matching
                            // Gen calls before writing.
                            prj.RegenRelays();
                            prj.RegenReportsFiles();
                            prj.RegenBtnInptSndFiles();
                            prj.RegenWeekTables();

                            // Input and button slots are copied one by one into the current
                            // project's arrays, up to each maximum and each loaded array's length.
                            // A file with shorter arrays leaves the remaining slots as they were.
                            for (int i = 0; i < Project.MAX_INPUTS_NUMBER; ++i)
                            {
                                if (i < prj.inputs.Length)
                                {
                                    currProject.inputs[i] = (Input)prj.inputs[i].Clone();
                                }
                                if (i < prj.inptSndTrkIndexes.Length)
                                {
                                    currProject.inptSndTrkIndexes[i] = prj.inptSndTrkIndexes[i];
                                }
                            }
                            for (int i = 0; i < Project.MAX_BUTTONS_NUMBER; ++i)
                            {
                                if (i < prj.speedPlayButtons.Length)
                                {
                                    currProject.speedPlayButtons[i] = (Input)prj.speedPlayButtons[i].Clone();
                                }
                                if (i < prj.spbtnSndTrkIndexes.Length)
                                {
                                    currProject.spbtnSndTrkIndexes[i] = prj.spbtnSndTrkIndexes[i];
                                }
                            }
                            // The remaining lists are taken over by reference from the loaded
                            // project.
                            currProject.relays = prj.relays;
                            currProject.sndTrkFiles = prj.sndTrkFiles;
                            currProject.Tables = prj.Tables;
                            currProject.weekTables = prj.weekTables;
                            currProject.weekTablesIndexes = prj.weekTablesIndexes;

                            // Only after a successful load does the project take the file path,
                            // the caption and a fresh snapshot, so it counts as unchanged.
                            projectFilePath = filePath;
                            firstLaunch = false;
                            ShowPrjNameOnCaption();
                            CreateSavePoint();
                        }
                        catch (Exception ex) { ShowExeption(ex); }
                    }
                }
            }

            // Rebinding runs whether or not a file was loaded, so the list box always shows the
            // current table list.
            InitListBoxTables(); // tables
            ListBoxTablesShowSelectedTableDescr();
        }

        private void SaveProject()
        {
            // A project without its own file goes through Save As. Otherwise the error check comes
            // first, and the user may stop there.
            if (firstLaunch)
            {
                SaveProjectAs();
                return;
            }

            if (CheckForProjectErrors(true) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            bool selected = true;
            // If the project's file has been removed since, a save dialog asks for a new place;
            // cancelling it saves nothing.
            if (File.Exists(projectFilePath) == false)
            {
                selected = false;
            }

            if (selected == false)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.RestoreDirectory = false;
                if (File.Exists(projectFilePath))
                {
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(projectFilePath);
                }
                else
                {
                    saveFileDialog.InitialDirectory = defaultPath;
                }
                saveFileDialog.Title = "Сохранить проект";
                saveFileDialog.Filter = "Файлы проектов (*." + PRJ_FILE_EXT + ")|*." + PRJ_FILE_EXT + "|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                DialogResult dr = saveFileDialog.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = saveFileDialog.FileName;
                    if (filePath != null)
                    {
                        selected = true;
                        projectFilePath = filePath;
                    }
                }
            }

            if (selected == false)
            {
                return;
            }

            SaveProjectToDst(projectFilePath);
        }

        /// <summary>
        /// Asks for the destination every time, after the error check, starting in the current
        /// project's folder. A cancelled dialog leaves projectFilePath as it was and saves nothing.
        /// </summary>
        private void SaveProjectAs()
        {
            if (CheckForProjectErrors(true) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            bool selected = true;
            if (projectFilePath == null)
            {
                selected = false;
            }
            else if (File.Exists(projectFilePath) == false)
            {
                selected = false;
            }

            selected = false;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = false;
            if (File.Exists(projectFilePath))
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(projectFilePath);
            }
            else
            {
                saveFileDialog.InitialDirectory = defaultPath;
            }
            saveFileDialog.Title = "Сохранить проект";
            saveFileDialog.Filter = "Файлы проектов (*." + PRJ_FILE_EXT + ")|*." + PRJ_FILE_EXT + "|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            DialogResult dr = saveFileDialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = saveFileDialog.FileName;
                if (filePath != null)
                {
                    selected = true;
                    projectFilePath = filePath;
                }
            }

            if (selected == false)
            {
                return;
            }

            SaveProjectToDst(projectFilePath);
        }

        /// <summary>
        /// Before writing, unused tracks are dropped and the Gen calls prepare the project for
        /// serialisation. The snapshot is taken right after writing, so the saved state counts as
        /// unchanged. FileMode.Create replaces an existing file.
        /// </summary>
        private void SaveProjectToDst(string filePath)
        {
            firstLaunch = false;
            RemoveUnusedSoundTracks();

            currProject.GenRelayIndexes();
            currProject.GenReportsIndexes();
            currProject.GenBtnInptSndIndexes();
            currProject.GenWeekTablesIndexes();

            using (FileStream fs = File.Open(filePath, FileMode.Create))
            {
                XmlSerializer ser = new XmlSerializer(typeof(Project));
                ser.Serialize(fs, currProject);

                CreateSavePoint();
                ShowPrjNameOnCaption();
            }
        }

        private void RunProgressForm()
        {
            // A previous progress window is disposed before a new one opens. The new window
            // enables the main form again when it closes.
            if (progressForm != null)
            {
                progressForm.Dispose();
            }
            progressForm = new FormShowExportProgress();
            progressForm.Icon = this.Icon;
            progressForm.textBoxShowProgress.Text = "";
            // The export thread reads the project, so the main window takes no input until the
            // progress window closes.
            Enabled = false;
            progressForm.FormClosed += delegate { Enabled = true; };
            progressForm.Show();
        }

        /// <summary>
        /// Called from the export thread. Invoke runs it again on the UI thread that owns the form.
        /// </summary>
        private void CloseForm(Form form)
        {
            if (form.InvokeRequired)
            {
                FormCallback d = new FormCallback(CloseForm);
                this.Invoke(d, new object[] { form });
            }
            else
            {
                form.Close();
            }
        }

        /// <summary>
        /// Repaints the progress window on its own thread, so new progress text shows while the
        /// export runs.
        /// </summary>
        private void UpdateForm(Form form)
        {
            if (form.InvokeRequired)
            {
                FormCallback d = new FormCallback(UpdateForm);
                this.Invoke(d, new object[] { form });
            }
            else
            {
                form.Update();
            }
        }

        private void ProgressForm()
        {
            ProgressForm(false);
        }

        /// <summary>
        /// With exportComplete, the stop flag is set before closing and no message follows.
        /// Otherwise the window is closed, and if the user had stopped the export, an interruption
        /// notice is shown; ExportStopped uses this second form.
        /// </summary>
        private void ProgressForm(bool exportComplete)
        {
            if (progressForm == null) return;

            if (exportComplete) progressForm.stopExporting = true;

            CloseForm(progressForm);

            if (exportComplete) return;

            if (progressForm.stopExporting == true)
            {
                MessageBox.Show("Экспорт проекта прерван", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private delegate void SetControlTextCallback(string text);
        /// <summary>
        /// Moves to the UI thread, writes the text and forces a repaint, so the progress shows
        /// while the export keeps running.
        /// </summary>
        private void SetControlText(string text)
        {
            if (progressForm.textBoxShowProgress.InvokeRequired)
            {
                SetControlTextCallback d = new SetControlTextCallback(SetControlText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                progressForm.textBoxShowProgress.Text = text;
                UpdateForm(progressForm);
            }
        }

        private void ShowProgressText(string text)
        {
            // Does nothing when no progress window exists.
            if (progressForm == null) return;

            SetControlText(text);
        }

        /// <summary>
        /// Returns true when the user asked to stop. It closes the progress window in that case,
        /// and the exporting loop must return at once.
        /// </summary>
        private bool ExportStopped()
        {
            if (progressForm == null) return false;

            bool exporting = progressForm.stopExporting;
            if (exporting)
            {
                ProgressForm();
            }

            return exporting;
        }

        private void ExportProjectToDir()
        {
            // Export to a folder. It refuses an empty project, runs the error check, drops unused
            // tracks, then asks for the folder, starting at the last export folder.
            if (currProject.IsEmpty == true)
            {
                MessageBox.Show("Проект пуст. Нет данных для экспорта", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (CheckForProjectErrors(true) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            RemoveUnusedSoundTracks();

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (Directory.Exists(selectedDir))
            {
                folderBrowserDialog.SelectedPath = selectedDir;
            }
            else
            {
                folderBrowserDialog.SelectedPath = defaultPath;
            }

            DialogResult dr = folderBrowserDialog.ShowDialog();

            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string selectedPath = folderBrowserDialog.SelectedPath;

            if (selectedPath == null)
            {
                return;
            }

            // The chosen path gets a trailing backslash, for example D:\out becomes D:\out\, so
            // D:\out\tables can be built by appending.
            selectedDir = selectedPath + @"\";

            // The export runs on its own thread while the progress window shows the steps and can
            // stop it.
            RunProgressForm();
            Thread thr = new Thread(new ThreadStart(ExportToDir));
            thr.Start();
        }

        private void ExportToDir()
        {
            ExportToDir(selectedDir, false);
        }

        private void ExportThroughCOM_Port()
        {
            // Same checks as the folder export. The dialog receives the live project and the last
            // port; the chosen port is kept only on OK and is saved on closing.
            if (currProject.IsEmpty == true)
            {
                MessageBox.Show("Проект пуст. Нет данных для экспорта", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (CheckForProjectErrors(true) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            RemoveUnusedSoundTracks();

            FormExportThroughCOM_Port frm = new FormExportThroughCOM_Port();
            frm.Icon = this.Icon;
            frm.COM_Port = COM_Port;
            frm.currProject = currProject;
            frm.ShowDialog();
            if (frm.dialogResult != DialogResult.OK)
            {
                return;
            }
            COM_Port = frm.COM_Port;
        }

        private void ExportProjectToDrive()
        {
            // Same checks as the folder export. The drive's root name, such as E:\, becomes the
            // export target on the worker thread, and files left over from earlier exports are
            // removed.
            if (currProject.IsEmpty == true)
            {
                MessageBox.Show("Проект пуст. Нет данных для экспорта", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (CheckForProjectErrors(true) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            RemoveUnusedSoundTracks();

            FormSelectDsk frm = new FormSelectDsk();
            frm.Icon = this.Icon;
            frm.ShowDialog();

            if (frm.dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            selectedDrive = frm.selectedDrive;

            RunProgressForm();
            Thread thr = new Thread(new ThreadStart(ExportToSD));
            thr.Start();
        }

        private void ExportToSD()
        {
            ExportToDir(selectedDrive.Name, true);
        }

        /// <summary>
        /// Runs on a worker thread. It writes tables\ with the CSV of GetTableStrCsv, the weekday
        /// bindings, the button and input track numbers, and one CSV per table named by its 1-based
        /// place. It then writes sndfiles\ with track N as N.wav, the same N used in the CSVs. A
        /// failure in one step is collected and the rest still runs; the user can stop after any
        /// step.
        /// </summary>
        private void ExportToDir(string dir, bool removeUnused)
        {
            StopPlaying();

            List<string> crtDirs = new List<string>();
            List<string> dumpDirs = new List<string>();
            List<Exception> exceptions = new List<Exception>();

            BindingList<Table> tables = currProject.GetTables();

            // The two folders every export creates. The drive clean-up also compares against them.
            crtDirs.Add(dir + @"tables");
            crtDirs.Add(dir + @"sndfiles");

            foreach (string name in crtDirs) // создание директорий
            {
                try
                {
                    Directory.CreateDirectory(name);
                    ShowProgressText("Создание каталога " + name);
                    if (ExportStopped()) return;
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }

            List<string> fileList = new List<string>();

            string tableStr = currProject.GetTableStrCsv();
            try
            {
                // The CSV of GetTableStrCsv is written to tables\tableStr.csv.
                string path = dir + @"tables" + @"\" + "tableStr" + ".csv";
                StoreToFile(path, tableStr);
                fileList.Add(path);
                ShowProgressText("Копирование файла " + path);
                if (ExportStopped()) return;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }

            string weekTablesStr = currProject.GetWeekTablesCsv();
            try
            {
                string path = dir + @"tables" + @"\" + "weektables" + ".csv";
                StoreToFile(path, weekTablesStr);
                fileList.Add(path);
                ShowProgressText("Копирование файла " + path);
                if (ExportStopped()) return;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }

            // Each button gives one line holding its track number, 0 when no file is bound, and a
            // semicolon.
            string buttonsStr = "";
            for (int ind = 0; ind < currProject.speedPlayButtons.Length; ++ind)
            {
                buttonsStr += GetNumTrackFiles(ref currProject.speedPlayButtons[ind].sndTrkFile).ToString() + ";" + Environment.NewLine;
            }
            try
            {
                string path = dir + @"tables" + @"\" + "buttons" + ".csv";
                StoreToFile(path, buttonsStr);
                fileList.Add(path);
                ShowProgressText("Копирование файла " + path);
                if (ExportStopped()) return;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }

            // Each input line holds its track number and then 1 when the input is inverted, 0
            // otherwise. Example: track 3 inverted gives "3;1;".
            string inputsStr = "";
            for (int ind = 0; ind < currProject.inputs.Length; ++ind)
            {
                byte inverted = 0;
                if (currProject.inputs[ind].isInverted)
                {
                    inverted = 1;
                }
                inputsStr += GetNumTrackFiles(ref currProject.inputs[ind].sndTrkFile).ToString() + ";" +
                    inverted.ToString() + ";" + Environment.NewLine;
            }
            try
            {
                string path = dir + @"tables" + @"\" + "inputs" + ".csv";
                StoreToFile(path, inputsStr);
                fileList.Add(path);
                ShowProgressText("Копирование файла " + path);
                if (ExportStopped()) return;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }

            foreach (Table table in tables)
            {
                // Table N, counted from 1 in list order, is written as N.csv. Its report notes
                // carry track numbers from GetNumTrackFiles, which also registers files that are
                // new.
                string strTable = currProject.GetNotesCsv(table, note => GetNumTrackFiles(ref note.reportTrack));

                try
                {
                    string path = dir + @"tables" + @"\" + (tables.IndexOf(table) + 1).ToString() + ".csv";
                    StoreToFile(path, strTable);
                    fileList.Add(path);
                    ShowProgressText("Копирование файла " + path);
                    if (ExportStopped()) return;
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }

            List<string> tracks = currProject.sndTrkFiles;
            foreach (string track in tracks)
            {
                // File N.wav holds the track at 1-based place N in sndTrkFiles, so the numbers in
                // the CSVs point to it.
                string path = dir + @"sndfiles" + @"\" + (tracks.IndexOf(track) + 1).ToString() + ".wav";

                string srcPath = RetAbsolutePath(track);
                try
                {
                    // When the converting copy reports false, the file is copied as it is, and the
                    // copy is skipped when an identical file is already there.
                    if (Wave.CopiedWithConvHeadTo44(srcPath, path) == false)
                    {
                        FileCopyWithCmp(srcPath, path);
                    }
                    fileList.Add(path);
                    ShowProgressText("Копирование файла " + path);
                    if (ExportStopped()) return;
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }

            // Only drive export cleans up. Every sub-folder under tables and sndfiles is deleted,
            // and so is every file there that this run did not write.
            if (removeUnused)
            {
                // очистка директорий tables и sndfiles от мусора
                dumpDirs = new List<string>();

                string[] dirs;

                // каталоги
                dirs = Directory.GetDirectories(dir + @"tables\", "*", SearchOption.AllDirectories);

                foreach (string directory in dirs)
                {
                    dumpDirs.Add(directory);
                }

                dirs = Directory.GetDirectories(dir + @"sndfiles\", "*", SearchOption.AllDirectories);

                foreach (string directory in dirs)
                {
                    dumpDirs.Add(directory);
                }

                // A folder is kept only if it equals one of the two created folders, compared
                // without case and without trailing backslashes.
                foreach (string directory in dumpDirs)
                {
                    bool found = false;

                    foreach (string storedDir in crtDirs)
                    {
                        if (string.Compare(directory.TrimEnd(new char[] { '\\' }), storedDir.TrimEnd(new char[] { '\\' }), true) == 0)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        continue;
                    }

                    try
                    {
                        // Deleting a folder also removes the folders inside it, which are still in
                        // the list, so existence is checked first.
                        if (Directory.Exists(directory) == true)
                        {
                            Directory.Delete(directory, true);
                            ShowProgressText("Удаление каталога " + directory);
                            if (ExportStopped()) return;
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                }

                // файлы
                dumpDirs = new List<string>();

                string[] files;

                files = Directory.GetFiles(dir + @"tables\", "*.*", SearchOption.AllDirectories);

                foreach (string file in files)
                {
                    dumpDirs.Add(file);
                }

                files = Directory.GetFiles(dir + @"sndfiles\", "*.*", SearchOption.AllDirectories);

                foreach (string file in files)
                {
                    dumpDirs.Add(file);
                }

                foreach (string file in dumpDirs)
                {
                    bool found = false;

                    // Full paths are compared without case, so the files written in this run are
                    // kept.
                    foreach (string storedFile in fileList)
                    {
                        if (string.Compare(Path.GetFullPath(file).TrimEnd(new char[] { '\\' }),
                                Path.GetFullPath(storedFile).TrimEnd(new char[] { '\\' }), true) == 0)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        continue;
                    }

                    try
                    {
                        File.Delete(file);
                        ShowProgressText("Удаление файла " + file);
                        if (ExportStopped()) return;
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                }
            }

            // Closes the progress window, then shows the collected exceptions or a success notice
            // naming the target.
            ProgressForm(true);
            if (exceptions.Count > 0)
            {
                ShowExeptions(exceptions);
                return;
            }

            MessageBox.Show("Экспорт данных в каталог " + dir + " прошел успешно",
                "Уведомление", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns without copying when the source is missing. A destination with the same content
        /// is left alone; otherwise it is overwritten.
        /// </summary>
        private void FileCopyWithCmp(string srcPath, string dstPath)
        {
            if (File.Exists(srcPath) == false)
            {
                return;
            }

            try
            {
                if (File.Exists(dstPath))
                {
                    if (FilesAreEqual(new FileInfo(srcPath), new FileInfo(dstPath)))
                    {
                        return;
                    }
                }

                File.Copy(srcPath, dstPath, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Compares the lengths first, then 8-byte blocks. Example: two 20-byte files take ceil(20
        /// / 8) = 3 reads.
        /// </summary>
        static bool FilesAreEqual(FileInfo first, FileInfo second)
        {
            if (first.Length != second.Length)
                return false;

            int itCount = (int)Math.Ceiling(((double)first.Length) / BYTES_TO_READ);

            using (FileStream fs1 = first.OpenRead())
            using (FileStream fs2 = second.OpenRead())
            {
                byte[] fBytes = new byte[BYTES_TO_READ];
                byte[] sBytes = new byte[BYTES_TO_READ];

                for (int i = 0; i < itCount; i++)
                {
                    fs1.Read(fBytes, 0, BYTES_TO_READ);
                    fs2.Read(sBytes, 0, BYTES_TO_READ);

                    if (BitConverter.ToInt64(fBytes, 0) != BitConverter.ToInt64(sBytes, 0))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Strings replace the file's content and are written with Encoding.Default, the system's
        /// ANSI code page. Other objects are written with their ToString followed by a line break.
        /// </summary>
        private void StoreToFile(string path, object obj)
        {
            if (obj.GetType() == typeof(string))
            {
                using (StreamWriter outfile = new StreamWriter(path, false, Encoding.Default))
                {
                    outfile.Write((string)obj);
                }
            }
            else
            {
                using (StreamWriter outfile = new StreamWriter(path))
                {
                    outfile.WriteLine(obj);
                }
            }
        }

        /// <summary>
        /// Example: with projectFilePath C:\p\x.prj, $PROJ_DIR\snd\a.wav becomes C:\p\snd\a.wav.
        /// Paths without the marker, and null, come back unchanged.
        /// </summary>
        private string RetAbsolutePath(string path)
        {
            if (path == null) return path;
            if (path.Contains(relPathCode))
            {
                path = Path.GetDirectoryName(projectFilePath) + path.Replace(relPathCode, "");
            }
            return path;
        }

        /// <summary>
        /// Replaces the project folder inside the path with the marker. Example: C:\p\snd\a.wav
        /// becomes $PROJ_DIR\snd\a.wav. Paths in other places keep their absolute form.
        /// </summary>
        private void RetRelativePath(ref string path)
        {
            string curDir = Path.GetDirectoryName(projectFilePath);

            if (path.Contains(curDir))
            {
                path = relPathCode + path.Replace(Path.GetDirectoryName(projectFilePath), "");
            }
        }

        /// <summary>
        /// Shows a WAV dialog in the current file's folder. The chosen file is registered in
        /// sndTrkFiles before its header is checked, and only a file that passes the check is
        /// stored in the note, with its name without extension as the cell text. A registered file
        /// that fails the check stays listed until RemoveUnusedSoundTracks drops it.
        /// </summary>
        private void GetTrackSoundFile(ref string soundtrackFilePath, ref object soundtrackFileName)
        {
            StopPlaying();

            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.RestoreDirectory = true;
            string filePath = RetAbsolutePath(soundtrackFilePath);
            if (Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(filePath);
            }
            openFileDialog.Title = "Выбрать аудиофайл";
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "WAV аудиофайлы (*.wav)|*.wav|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;

            DialogResult dr = openFileDialog.ShowDialog();

            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                filePath = openFileDialog.FileName;
                if (filePath != null)
                {
                    UInt16 qTrackFiles = GetNumTrackFiles(ref filePath);
                    if (qTrackFiles != 0)
                    {
                        if (Wave.CheckWavFileHeader(RetAbsolutePath(filePath)) == false)
                        {
                            return;
                        }

                        soundtrackFileName = System.IO.Path.GetFileNameWithoutExtension(RetAbsolutePath(filePath));
                        soundtrackFilePath = filePath;
                    }
                }
            }
        }

        /// <summary>
        /// The message has the exception text and the name of the method that threw it.
        /// </summary>
        private void ShowExeption(Exception exception)
        {
            string str = "Exception: " + exception.Message + "Method: " + exception.TargetSite.Name;
            MessageBox.Show(str, "Неожиданное исключение", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ShowExeptions(List<Exception> exceptions)
        {
            string str = "";
            foreach (Exception exception in exceptions)
            {
                str += "Exception: " + exception.Message + "Method: " +
                    exception.TargetSite.Name + Environment.NewLine;
            }
            MessageBox.Show(str, "Неожиданные исключения", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A double click on a time cell shows the picker again if it was hidden. Dropping is
        /// switched off while the cell is acted on, and allowDrop returns only after a 200 ms
        /// timer, so MouseUp and MouseLeave cannot switch dropping back on straight away.
        /// </summary>
        private void dataGridViewNotes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Table table = ListBoxTablesGetSelectedTable();
            if (table == null)
            {
                return;
            }
            
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            DragDropAbleDataGridView dgv = (DragDropAbleDataGridView)sender;
            DateTimePicker dtp = dateTimePicker;
            if (!dtp.Visible)
            {
                if (e.ColumnIndex == dgv.Columns["timeOn"].Index || e.ColumnIndex == dgv.Columns["timeOff"].Index)
                {
                    dataGridViewNotes_CurrentCellChanged(dgv, e);
                }
            }

            // disable drag and drop effect if selected cell that can be changed
			dgv.AllowDrop = false;
			this.allowDrop = false;
            // end disable drag and drop effect

            DataGridViewCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // On the reaction column this opens the relay manager or the file dialog; other
            // columns do nothing.
            GetAndStoreNumRelayOrReportName(cell);

            // enable drag and drop effect if selected cell, that can not be changed
            if (timer == null)
            {
                timer = new System.Windows.Forms.Timer();
                timer.Interval = 200; // задержка эффекта (мс)
                timer.Tick += new EventHandler(dataGridViewEffectDelay_Tick);
            }
            timer.Start();
            // end enable drag and drop effect
        }

        /// <summary>
        /// One-shot: the timer stops on its first tick and only sets the flag again.
        /// </summary>
        private void dataGridViewEffectDelay_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
            
            timer.Stop();

            this.allowDrop = true;
		}

        private void dataGridViewNotes_MouseUp(object sender, MouseEventArgs e)
        {
			// Dropping is switched on again only after the double-click delay has passed.
			if (!allowDrop)
			{
				return;
			}

            DragDropAbleDataGridView dgv = (DragDropAbleDataGridView)sender;
            dgv.AllowDrop = true;
		}

        private void dataGridViewNotes_MouseLeave(object sender, EventArgs e)
        {
            if (!allowDrop)
            {
                return;
            }

            DragDropAbleDataGridView dgv = (DragDropAbleDataGridView)sender;
            dgv.AllowDrop = true;
		}

        private void dataGridViewNotes_KeyDown(object sender, KeyEventArgs e)
        {
            // Needs a selected table. Enter opens the relay or file chooser for the current cell.
            // Delete removes rows when the current row is selected, and otherwise clears the
            // current cell's value.
            if (ListBoxTablesGetSelectedTable() == null) return;

            if (dataGridViewNotes.Rows.Count > 0)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    DataGridView dgv = (DataGridView)sender;
                    GetAndStoreNumRelayOrReportName(dgv.CurrentCell);
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    if (dataGridViewNotes.CurrentRow.Selected)
                    {
                        DataGridViewRemoveSelectedNotes();
                    }
                    else
                    {
                        DataGridViewInitValOfCurrentCell();
                    }
                }
            }

            // Clipboard shortcuts act on rows only when no cell is being edited, so they do not
            // take over text editing in a cell.
            bool notInCellEdit = false;

            if (dataGridViewNotes.CurrentCell == null)
            {
                notInCellEdit = true;
            }
            else if (dataGridViewNotes.CurrentCell.IsInEditMode == false)
            {
                notInCellEdit = true;
            }

            if (notInCellEdit)
            {
                if (e.KeyData == (Keys.Control | Keys.X))
                {
                    CopySelected(true);
                }
                else if (e.KeyData == (Keys.Control | Keys.C))
                {
                    CopySelected(false);
                }
                else if (e.KeyData == (Keys.Control | Keys.V))
                {
                    PasteSelected();
                }
            }

            // Ctrl+A selects every row, also while a cell is being edited.
            if (e.KeyData == (Keys.Control | Keys.A))
            {
                foreach (DataGridViewRow dr in dataGridViewNotes.Rows)
                {
                    if (!dr.Selected)
                    {
                        dr.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the time picker over the current cell only when that cell is a time cell of a note
        /// and no rows and no other cells are selected. The picker holds a fixed base date plus the
        /// note's time; for example, TimeOn 7:30 shows 7:30:00. An empty relay time starts at
        /// 0:00:00, and a report note's off cell hides the picker.
        /// </summary>
        private void dataGridViewNotes_CurrentCellChanged(object sender, EventArgs e)
        {
            bool invalidCell = false;
            DateTimePicker dtp = dateTimePicker;
            DataGridView dgv = (DataGridView)sender;
            DataGridViewCell currentCell = dgv.CurrentCell;
            DateTime date = new DateTime(2000, 1, 1);

            if (currentCell == null)
            {
                invalidCell = true;
            }
            else if (currentCell.RowIndex == -1)
            {
                invalidCell = true;
            }
            else if (dgv.SelectedRows.Count != 0)
            {
                invalidCell = true;
            }
            else if (dgv.SelectedCells.Count > 1)
            {
                invalidCell = true;
            }
            else
            {
                Note note = (Note)(dgv.Rows[currentCell.RowIndex].DataBoundItem);
                if (note == null)
                {
                    invalidCell = true;
                }
                else if (currentCell.ColumnIndex == dgv.Columns["timeOn"].Index)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        if (note.TimeOn == null) note.TimeOn = new TimeSpan();
                    }
                    // An empty report start time leaves the picker at midnight of the base date
                    // without writing anything to the note.
                    if (note.TimeOn != null)
                    {
                        date = date + note.TimeOn.Value;
                    }
                }
                else if (currentCell.ColumnIndex == dgv.Columns["timeOff"].Index)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        if (note.TimeOff == null) note.TimeOff = new TimeSpan();

                        date = date + note.TimeOff.Value;
                    }
                    else
                    {
                        invalidCell = true;
                    }
                }
                else
                {
                    invalidCell = true;
                }
            }

            if (invalidCell == false)
            {
                // The picker is placed at the grid's position plus the cell's rectangle inside the
                // grid, and is given the cell's width.
                Rectangle rec = dgv.GetCellDisplayRectangle(currentCell.ColumnIndex, currentCell.RowIndex, false);
                dtp.Value = date;
                dtp.Location = new System.Drawing.Point(dgv.Location.X + rec.Location.X, dgv.Location.Y + rec.Location.Y);
                dtp.Width = rec.Width;
                dtp.Visible = true;
                dtp.Focus();
            }
            else
            {
                dtp.Visible = false;
            }
        }

        /// <summary>
        /// Writes the picker's time of day back to the current note. Off times are written only for
        /// relay notes.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            DataGridView dgv = dataGridViewNotes;
            DataGridViewCell currentCell = dgv.CurrentCell;
            if (currentCell == null)
            {
                return;
            }
            if (currentCell.RowIndex == -1)
            {
                return;
            }
            Note note = (Note)(dgv.Rows[currentCell.RowIndex].DataBoundItem);
            if (note == null)
            {
                return;
            }

            if (currentCell.ColumnIndex == dgv.Columns["timeOn"].Index)
            {
                note.TimeOn = dtp.Value.TimeOfDay;
            }
            else if (currentCell.ColumnIndex == dgv.Columns["timeOff"].Index)
            {
                if (note.TypeOfNote != Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    return;
                }
                note.TimeOff = dtp.Value.TimeOfDay;
            }
        }

        /// <summary>
        /// Arrow keys and Ctrl or Shift combinations hide the picker and return focus to the grid,
        /// so row moves and shortcuts act on the grid.
        /// </summary>
        private void dateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;

            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                dtp.Visible = false;
                dataGridViewNotes.Focus();
            }
            else if (e.Control || e.Shift)
            {
                dtp.Visible = false;
                dataGridViewNotes.Focus();
            }
        }

        /// <summary>
        /// Delete empties the time under the picker, and an off time only for relay notes. Enter
        /// and Escape close the picker.
        /// </summary>
        private void dateTimePicker_KeyUp(object sender, KeyEventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            DataGridView dgv = dataGridViewNotes;

            if (e.KeyCode == Keys.Delete)
            {
                DataGridViewCell currentCell = dgv.CurrentCell;
                if (currentCell == null)
                {
                    return;
                }
                if (currentCell.RowIndex == -1)
                {
                    return;
                }
                
                Note note = (Note)(dgv.Rows[currentCell.RowIndex].DataBoundItem);
                if (note == null)
                {
                    return;
                }

                if (currentCell.ColumnIndex == dgv.Columns["timeOn"].Index)
                {
                    note.TimeOn = null;
                    dtp.Visible = false;
                }
                else if (currentCell.ColumnIndex == dgv.Columns["timeOff"].Index)
                {
                    if (note.TypeOfNote != Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        return;
                    }
                    note.TimeOff = null;
                    dtp.Visible = false;
                    dgv.Focus();
                }
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                dtp.Visible = false;
                dgv.Focus();
            }
        }

        /// <summary>
        /// The lock check box is committed at once, so its value reaches the note without leaving
        /// the cell.
        /// </summary>
        private void dataGridViewNotes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.ColumnIndex == dgv.Columns["locked"].Index)
            {
                dgv.EndEdit();
            }
        }

        private void dataGridViewNotes_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            oldValue = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        /// <summary>
        /// Null values are ignored and string input is trimmed. A report note's off time is reset.
        /// A type change clears the note's relay and file, rewrites the reaction and type cells,
        /// and drops tracks that are no longer used.
        /// </summary>
        private void dataGridViewNotes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            object newValue = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (newValue == null)
            {
                return;
            }

            Note note = (Note)(dgv.Rows[e.RowIndex].DataBoundItem);

            if (newValue.GetType() == typeof(string))
            {
                newValue = ((string)newValue).Trim();
            }

            // Names longer than Note.MAX_NOTE_NAME_SIZE are cut, then trimmed again, so the cut
            // does not leave trailing spaces. Every name is stored trimmed.
            if (e.ColumnIndex == dgv.Columns["name"].Index)
            {
                if (((string)newValue).Length > Note.MAX_NOTE_NAME_SIZE)
                {
                    newValue = ((string)newValue).Remove(Note.MAX_NOTE_NAME_SIZE);
                    newValue = ((string)newValue).Trim();
                }

                note.Name = (string)newValue;
            }
            else if (e.ColumnIndex == dgv.Columns["timeOff"].Index)
            {
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                {
                    note.TimeOff = null;
                    MessageBox.Show("Для данного типа записи задать этот параметр невозможно", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (e.ColumnIndex == dgv.Columns["typeOfNote"].Index)
            {
                // Combo index 0 gives a relay note and 1 a report note; any other index gives the
                // undefined type.
                Note.TYPE_OF_NOTE newType = Note.TYPE_OF_NOTE.UNDEF_NOTE_TYPE;

                if (noteTypeSelectedIndex == 0)
                {
                    newType = Note.TYPE_OF_NOTE.RELAY_NOTE;
                }
                else if (noteTypeSelectedIndex == 1)
                {
                    newType = Note.TYPE_OF_NOTE.REPORT_NOTE;
                }

                if (note.TypeOfNote != newType)
                {
                    note.TypeOfNote = newType;
                    note.relay = null;
                    note.reportTrack = null;
                    if (newType == Note.TYPE_OF_NOTE.REPORT_NOTE)
                    {
                        note.TimeOff = null;
                        dgv.UpdateCellValue(dgv.Columns["timeOff"].Index, e.RowIndex);
                        dgv.Rows[e.RowIndex].Cells["relayOrReportName"].Value = "";
                    }
                    else if (newType == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        dgv.Rows[e.RowIndex].Cells["relayOrReportName"].Value = Relay.GetRelayDescr(note.relay);
                    }
                    StoreNoteTypeToDataGridViewRow(dgv.Rows[e.RowIndex]);

                    RemoveUnusedSoundTracks();
                }
            }
        }

        /// <summary>
        /// Errors on headers are ignored. A bad cell value shows a message, and the edit is
        /// cancelled so the old value stays.
        /// </summary>
        private void dataGridViewNotes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if(e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridView dgv = (DataGridView)sender;

            MessageBox.Show("Введено недопустимое значение", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dgv.CancelEdit();
        }

        private void dataGridViewNotes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its combo box editor, so the handler is removed before it is added
            // and never runs twice.
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ComboBox cb = (ComboBox)e.Control;
                if (cb != null)
                {
                    cb.SelectedIndexChanged -= new EventHandler(NoteTypeComboBox_SelectedIndexChanged);
                    cb.SelectedIndexChanged += new EventHandler(NoteTypeComboBox_SelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// Ending the edit right away makes CellEndEdit apply the new type as soon as it is picked.
        /// </summary>
        private void NoteTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            noteTypeSelectedIndex = cb.SelectedIndex;
            dataGridViewNotes.EndEdit();
        }

        private void dataGridViewNotes_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Fills the unbound cells of the first row in the added range.
            StoreDataToDataGridViewRow(dgv.Rows[e.RowIndex]);
        }

        private void dataGridViewNotes_Sorted(object sender, EventArgs e)
        {
            // Sorting rebuilds the rows, so their unbound cells are filled again.
            ReFillDataGridView();
        }

        /// <summary>
        /// Moving rows rebinds the grid, so the unbound cells are filled in again for the rows'
        /// new notes; the moved rows stay selected.
        /// </summary>
        private void dataGridViewNotes_DragDrop(object sender, DragEventArgs e)
        {
            foreach (DataGridViewRow dgvRow in dataGridViewNotes.Rows)
            {
                StoreDataToDataGridViewRow(dgvRow);
            }
        }

        /// <summary>
        /// Binds the grid to the selected table's notes, or clears it when no table is selected. It
        /// binds again only when the list differs, so refreshes for the same table keep the grid as
        /// it is.
        /// </summary>
        private void UpdateDataGridView()
        {
            Table table = ListBoxTablesGetSelectedTable();
            if (table == null)
            {
                dataGridViewNotes.DataSource = null;
                return;
            }

            if (table.Notes != dataGridViewNotes.DataSource)
            {
                dataGridViewNotes.DataSource = table.Notes;
                ReFillDataGridView();
            }
        }

        /// <summary>
        /// Columns are built once, and later calls only clear the rows. Bound columns map to Note
        /// properties, while the reaction and type columns are unbound and filled by
        /// StoreDataToDataGridViewRow. The time columns are read-only because times are edited
        /// through the picker.
        /// </summary>
        private void InitDataGridView()
        {
            DragDropAbleDataGridView dgv = dataGridViewNotes;

            if (dgv.Columns.Count != 0)
            {
                dgv.Rows.Clear();
                return;
            }

			dgv.externDragDropAbility = false;
            dgv.AutoGenerateColumns = false;

            // Locked
            DataGridViewCheckBoxColumn lockedCol = new DataGridViewCheckBoxColumn();
            lockedCol.Name = "locked";
            lockedCol.DataPropertyName = "Locked";
            lockedCol.HeaderText = "";
            lockedCol.Width = 20;
            lockedCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            lockedCol.Resizable = DataGridViewTriState.False;
            if (REPORT_PRESENT == false)
            {
                lockedCol.Visible = false;
            }
            dgv.Columns.Add(lockedCol);
            
			// Note Name
			DataGridViewTextBoxColumn noteNameCol = new DataGridViewTextBoxColumn();
			noteNameCol.Name = "name";
			noteNameCol.DataPropertyName = "Name";
			noteNameCol.HeaderText = "Название";
			noteNameCol.Width = 120;
			noteNameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			noteNameCol.Resizable = DataGridViewTriState.False;
			dgv.Columns.Add(noteNameCol);
            // -----------------------

            // TimeOn
            DataGridViewTextBoxColumn timeOnCol = new DataGridViewTextBoxColumn();
            timeOnCol.Name = "timeOn";
            timeOnCol.DataPropertyName = "TimeOn";
            // Hours without a leading zero, then minutes and seconds; for example, 7:05:09.
            timeOnCol.DefaultCellStyle.Format = @"h\:mm\:ss";
            timeOnCol.HeaderText = "Время вкл";
            timeOnCol.Width = 85;
            timeOnCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            timeOnCol.Resizable = DataGridViewTriState.False;
            timeOnCol.ReadOnly = true;
            dgv.Columns.Add(timeOnCol);
            // -----------------------

            // TimeOff
            DataGridViewTextBoxColumn timeOffCol = new DataGridViewTextBoxColumn();
            timeOffCol.Name = "timeOff";
            timeOffCol.DataPropertyName = "TimeOff";
            timeOffCol.DefaultCellStyle.Format = @"h\:mm\:ss";
            timeOffCol.HeaderText = "Время выкл";
            timeOffCol.Width = 85;
            timeOffCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            timeOffCol.Resizable = DataGridViewTriState.False;
            timeOffCol.ReadOnly = true;
            if (REELAY_PRESENT == false)
            {
                timeOffCol.Visible = false;
            }
            dgv.Columns.Add(timeOffCol);
            // -----------------------

            // Relay Name or Report Name
            DataGridViewTextBoxColumn relayOrReportNameCol = new DataGridViewTextBoxColumn();
            relayOrReportNameCol.Name = "relayOrReportName";
            relayOrReportNameCol.HeaderText = "Реакция";
            relayOrReportNameCol.Width = 120;
            relayOrReportNameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            relayOrReportNameCol.Resizable = DataGridViewTriState.True;
            relayOrReportNameCol.ReadOnly = true;
            dgv.Columns.Add(relayOrReportNameCol);
            // -------------

            // Note Type
            DataGridViewComboBoxColumn noteTypeCol = new DataGridViewComboBoxColumn();
            noteTypeCol.Name = "typeOfNote";
            noteTypeCol.HeaderText = "Тип реакции";
            // The two entries of typeOfNoteStr; their order matches the index mapping in
            // CellEndEdit.
            noteTypeCol.DataSource = typeOfNoteStr;
            noteTypeCol.Width = 80;
            noteTypeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            noteTypeCol.Resizable = DataGridViewTriState.False;
            // The type column only matters when both note types are enabled, so it is hidden
            // otherwise.
            if (REPORT_PRESENT == false || REELAY_PRESENT == false)
            {
                noteTypeCol.Visible = false;
            }
            dgv.Columns.Add(noteTypeCol);
            // -------------
        }

        private void ReFillDataGridView()
        {
            // Clears the selection, then fills each row's unbound cells from its note.
            dataGridViewNotes.ClearSelection();

            foreach (DataGridViewRow dgvRow in dataGridViewNotes.Rows)
            {
                StoreDataToDataGridViewRow(dgvRow);
            }
        }

        /// <summary>
        /// The reaction cell shows the relay description for relay notes, or the sound file's name
        /// without folder and extension for report notes. Undefined notes leave it unchanged.
        /// </summary>
        private void StoreDataToDataGridViewRow(DataGridViewRow row)
        {
            Note note = (Note)(row.DataBoundItem);

            if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
            {
                row.Cells["relayOrReportName"].Value = Relay.GetRelayDescr(note.relay);
            }
            else if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
            {
                row.Cells["relayOrReportName"].Value = System.IO.Path.GetFileNameWithoutExtension(note.reportTrack);
            }

            StoreNoteTypeToDataGridViewRow(row);
        }

        /// <summary>
        /// Also refreshes the table description, so the counts follow type changes.
        /// </summary>
        private void StoreNoteTypeToDataGridViewRow(DataGridViewRow row)
        {
            Note note = (Note)(row.DataBoundItem);

            string type;
            switch (note.TypeOfNote)
            {
                case Note.TYPE_OF_NOTE.RELAY_NOTE:
                    {
                        type = typeOfNoteStr[0];
                    }
                    break;
                case Note.TYPE_OF_NOTE.REPORT_NOTE:
                    {
                        type = typeOfNoteStr[1];
                    }
                    break;
                default:
                    {
                        type = "";
                    }
                    break;
            }
            row.Cells["typeOfNote"].Value = type;

            ListBoxTablesShowSelectedTableDescr();
        }

        private void DataGridViewNotesAddNewNote(Note.TYPE_OF_NOTE type)
        {
            // A new note goes right below the one selected row; with no selected row or several,
            // it goes at the end.
            if (CheckForEmptySelectedTable()) return;

            DataGridView dgv = dataGridViewNotes;
            if (dgv.SelectedRows.Count == 1)
            {
                AddNewNoteToDataGridView(dgv.SelectedRows[0].Index + 1, type);
            }
            else
            {
                AddNewNoteToDataGridView(type);
            }
        }

        private void AddNewNoteToDataGridView(Note.TYPE_OF_NOTE type)
        {
            Table table = ListBoxTablesGetSelectedTable();
            AddNewNoteToDataGridView(table.Notes.Count, type);
        }

        /// <summary>
        /// Inserts a note of the given type at index, which may equal the note count to append.
        /// Indexes above Table.MAX_QUANT_NOTES are refused. The grid is then refilled and the new
        /// note's name cell is put into edit mode.
        /// </summary>
        private void AddNewNoteToDataGridView(int index, Note.TYPE_OF_NOTE type)
        {
            if (index > Table.MAX_QUANT_NOTES)
            {
                MessageBox.Show("Превышено максимальное количество записей для данной таблицы",
                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            Note note = new Note();
            note.TypeOfNote = type;

            Table table = ListBoxTablesGetSelectedTable();
            table.AddNote(note , index);
            ReFillDataGridView();
            ListBoxTablesShowSelectedTableDescr();

            dataGridViewNotes.CurrentCell = dataGridViewNotes.Rows[index].Cells["name"];
            dataGridViewNotes.BeginEdit(true);
        }

        /// <summary>
        /// Asks first. Each selected row's index is looked up just before its note is removed,
        /// since each removal shifts the rows below. Tracks used only by the removed notes are
        /// dropped afterwards.
        /// </summary>
        private void DataGridViewRemoveSelectedNotes()
        {
            if (CheckForEmptySelectedNotes())
            {
                return;
            }

            DialogResult res = MessageBox.Show("Действительно удалить выбранные записи?",
                "Вопрос", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            DataGridView dgv = dataGridViewNotes;
            Table table = ListBoxTablesGetSelectedTable();

            foreach (DataGridViewRow row in dgv.SelectedRows)
            {
                int indexOf = dgv.Rows.IndexOf(row);
                table.Notes.RemoveAt(indexOf);
            }
            RemoveUnusedSoundTracks();
            ListBoxTablesShowSelectedTableDescr();
        }

        /// <summary>
        /// Buffers references to the selected notes, not copies. A cut also remembers the list they
        /// came from, so the paste can take them out of it.
        /// </summary>
        private void CopySelected(bool copyWithRemoving)
        {
            DataGridView dgv = dataGridViewNotes;

            if (dgv.SelectedRows.Count == 0)
                return;

            dataGridBuffer.Clear();
            {
                foreach (DataGridViewRow row in dgv.SelectedRows)
                {
                    dataGridBuffer.Add((Note)row.DataBoundItem);
                }
            }

            this.copyWithRemoving = copyWithRemoving;
            if (this.copyWithRemoving == true)
            {
                src = (SortableBindingList<Note>)dgv.DataSource;
            }

            dataGridViewNotes.ShowCopyEffect();
        }

        private void PasteSelected()
        {
            if (dataGridBuffer.Count == 0)
                return;

            DataGridView dgv = dataGridViewNotes;

            // The paste goes right below the one selected row; with no selected row or several, it
            // goes at the end.
            int idx = dgv.Rows.Count;

            Note currNote = null;

            if (dgv.SelectedRows.Count == 1)
            {
                idx = dgv.SelectedRows[0].Index + 1;
            }
            SortableBindingList<Note> dataSource = (SortableBindingList<Note>)dgv.DataSource;
            if (copyWithRemoving == true)
            {
                copyWithRemoving = false;
                foreach (Note note in dataGridBuffer)
                {
                    // The cut note leaves its own place first, found by reference, so neither the
                    // pasted note nor an equal one is taken for it; a place above the target moves
                    // the target up.
                    int srcIdx = src.ToList().FindIndex(n => object.ReferenceEquals(n, note));
                    if (srcIdx >= 0)
                    {
                        src.RemoveAt(srcIdx);
                        if (src == dataSource && srcIdx < idx) idx--;
                    }
                    dataSource.Insert(idx, note);
                    if (currNote == null)
                    {
                        currNote = note;
                    }
                }
            }
            else
            {
                // A copy pastes clones, so the same buffer can be pasted many times; after a cut
                // has been pasted once, later pastes also clone.
                foreach (Note note in dataGridBuffer)
                {
                    Note newNote = (Note)note.Clone();

                    dataSource.Insert(idx, newNote);
                    if (currNote == null)
                    {
                        currNote = newNote;
                    }
                }
            }

            // After refilling, the first pasted note's reaction cell becomes current and is
            // deselected.
            ReFillDataGridView();
            if (currNote != null)
            {
                dgv.CurrentCell = dgv.Rows[dataSource.IndexOf(currNote)].Cells["relayOrReportName"];
                dgv.CurrentCell.Selected = false;
            }
        }

        /// <summary>
        /// Plays the sound file of the one selected report note. Other note types and notes without
        /// a file get a notice instead.
        /// </summary>
        private void PlaySelectedTrack()
        {
            StopPlaying();

            if (CheckForEmptySelectedNotes()) return;

            DataGridView dgv = dataGridViewNotes;
            if (dgv.SelectedRows.Count != 1) return;
            DataGridViewRow row = dgv.SelectedRows[0];
            Note note = (Note)(row.DataBoundItem);
            if (note.TypeOfNote != Note.TYPE_OF_NOTE.REPORT_NOTE)
            {
                MessageBox.Show("Данный тип записи не содержит оповещений", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (note.reportTrack == null)
            {
                MessageBox.Show("Отсутствует файл оповещения", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            player.Open(RetAbsolutePath(note.reportTrack));
            player.Play(IntPtr.Zero);
        }

        /// <summary>
        /// Stops and closes the player. It is called before dialogs, checks and exports so that no
        /// file is left playing.
        /// </summary>
        private void StopPlaying()
        {
            player.Stop();
            player.Close();
        }

        /// <summary>
        /// Delete on a single cell clears the matching note field. Clearing the reaction cell
        /// removes both the relay and the file, shows the empty relay description for relay notes,
        /// and drops tracks no longer used.
        /// </summary>
        private void DataGridViewInitValOfCurrentCell()
        {
            DataGridView dgv = dataGridViewNotes;
            DataGridViewCell currentCell = dgv.CurrentCell;

            object value = currentCell.Value;
            if (value == null)
            {
                return;
            }
            Note note = (Note)(dgv.CurrentRow.DataBoundItem);

            if (currentCell.ColumnIndex == dgv.Columns["name"].Index)
            {
                note.Name = "";
                dgv.UpdateCellValue(currentCell.ColumnIndex, currentCell.RowIndex);
            }
            else if (currentCell.ColumnIndex == dgv.Columns["relayOrReportName"].Index)
            {
                note.reportTrack = null;
                note.relay = null;
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    value = Relay.GetRelayDescr(note.relay);
                }
                else
                {
                    value = "";
                }

                RemoveUnusedSoundTracks();
                currentCell.Value = value;
            }
            else if (currentCell.ColumnIndex == dgv.Columns["timeOn"].Index)
            {
                note.TimeOn = null;
                dgv.UpdateCellValue(currentCell.ColumnIndex, currentCell.RowIndex);
            }
            else if (currentCell.ColumnIndex == dgv.Columns["timeOff"].Index)
            {
                note.TimeOff = null;
                dgv.UpdateCellValue(currentCell.ColumnIndex, currentCell.RowIndex);
            }
        }

        /// <summary>
        /// Returns true, after telling the user, when no table exists or none is selected; callers
        /// stop on true.
        /// </summary>
        private bool CheckForEmptySelectedTable()
        {
            if (currProject.GetTables().Count == 0)
            {
                MessageBox.Show("Для начала создайте таблицу", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            Table table = ListBoxTablesGetSelectedTable();
            if (table == null)
            {
                MessageBox.Show("Не выбрана таблица", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A single selected current cell is turned into a selection of its whole row, so row
        /// actions work after clicking one cell. Returns true when there is no table, no notes or
        /// no selected row.
        /// </summary>
        private bool CheckForEmptySelectedNotes()
        {
            if (CheckForEmptyNotes()) return true;

            DataGridView dgv = dataGridViewNotes;

            if (dgv.DataSource == null) return true;
            if (dgv.CurrentCell != null && dgv.CurrentCell.RowIndex != -1 && dgv.CurrentCell.ColumnIndex != -1)
            {
                if (dgv.CurrentCell.Selected)
                {
                    int idx = dgv.CurrentCell.RowIndex;

                    if (dgv.Rows[idx].Selected == false)
                    {
                        dgv.CurrentCell = dgv.Rows[idx].Cells["relayOrReportName"];
                        dgv.Rows[idx].Selected = true;
                    }
                }
            }

            // если не выделено, то выход
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("Не выбрано ни одной записи", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the reaction column reacts. Relay notes open the relay manager and then refresh
        /// every relay description; report notes open the file dialog and register the note's file.
        /// The value that comes back is written to the cell.
        /// </summary>
        private void GetAndStoreNumRelayOrReportName(DataGridViewCell cell)
        {
            object value = cell.Value;
            Note note = (Note)(dataGridViewNotes.Rows[cell.RowIndex].DataBoundItem);

            if (cell.ColumnIndex == dataGridViewNotes.Columns["relayOrReportName"].Index)
            {
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    GetNoteRelay(ref note.relay, ref value);
                    RegenNumRelay();
                }
                else if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                {
                    GetTrackSoundFile(ref note.reportTrack, ref value);
                    GetNumTrackFiles(ref note.reportTrack);
                }
            }
            else { return; }

            cell.Value = value;
        }

        /// <summary>
        /// Rewrites the relay description of every relay row, so each row shows its note's current
        /// relay after the manager closes.
        /// </summary>
        private void RegenNumRelay()
        {
            foreach (DataGridViewRow row in dataGridViewNotes.Rows)
            {
                Note note = (Note)(row.DataBoundItem);
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    row.Cells["relayOrReportName"].Value = Relay.GetRelayDescr(note.relay);
                }
            }
        }

        /// <summary>
        /// Sets the start times of the selected report notes whose files exist, so that each one
        /// follows the one before it in row order. With fewer than two such notes nothing changes.
        /// </summary>
        private void DataGridViewAlignSelectedReports()
        {
            if (CheckForEmptySelectedNotes())
            {
                return;
            }

            StopPlaying();

            List<Note> notes = new List<Note>();

            DataGridView dgv = dataGridViewNotes;
            foreach (DataGridViewRow row in dgv.SelectedRows)
            {
                Note note = (Note)(row.DataBoundItem);
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE && note.reportTrack != null && File.Exists(RetAbsolutePath(note.reportTrack)))
                {
                    notes.Add(note);
                }
            }

            if (notes.Count <= 1)
            {
                return;
            }

            List<Note> sortedNotes = new List<Note>();

            BindingList<Note> notesDataSource = (BindingList<Note>)(dgv.DataSource);
            int index;
            // Repeatedly moves the note with the largest row index to the front of sortedNotes,
            // which leaves the notes in row order.
            while (notes.Count != 0)
            {
                int idxValue = 0;
                int selIdx = 0;
                foreach (Note note in notes)
                {
                    index = notesDataSource.IndexOf(note);
                    if (idxValue < index)
                    {
                        idxValue = index;
                        selIdx = notes.IndexOf(note);
                    }
                }
                sortedNotes.Insert(0, notes[selIdx]);
                notes.RemoveAt(selIdx);
            }

            Note firstNote = sortedNotes[0];
            
            // A first note without a start time starts at 0:00:00, and the chain begins there.
            if (firstNote.TimeOn == null)
            {
                firstNote.TimeOn = new TimeSpan();
            }
            double delay = Wave.GetWavTrackLenght(RetAbsolutePath(firstNote.reportTrack));
            // For example, a note at 10:00:00 with a 3.2 s file makes the next note start at
            // 10:00:05, since ceil(3.2) + 1 = 5.
            TimeSpan currentTimeOn = new TimeSpan(firstNote.TimeOn.Value.Ticks
                + (long)(Math.Ceiling(delay) + 1) * TimeSpan.TicksPerSecond);

            // Locked notes keep their time, and the chain goes on from it. Example: a locked note
            // at 10:00:30 with a 2 s file makes the next one start at 10:00:33.
            for (int i = 1; i < sortedNotes.Count; ++i)
            {
                Note nextNote = sortedNotes[i];

                if (nextNote.Locked == false)
                {
                    nextNote.TimeOn = currentTimeOn;
                }

                delay = Wave.GetWavTrackLenght(RetAbsolutePath(nextNote.reportTrack));
                currentTimeOn = new TimeSpan(nextNote.TimeOn.Value.Ticks
                + (long)(Math.Ceiling(delay) + 1) * TimeSpan.TicksPerSecond);

                index = notesDataSource.IndexOf(nextNote);

                if (index >= 0 && index < dgv.Rows.Count)
                {
                    dgv.UpdateCellValue(dgv.Columns["timeOn"].Index, index);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, sets their layout and texts, and wires every event handler used
        /// above. The constructor then adjusts the layout for the feature flags.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.contextMenuStripDataGridViewNotes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuNoteCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuNoteCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuNotePaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuRelayNoteAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuReportNoteAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuNoteDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuAlignReports = new System.Windows.Forms.ToolStripMenuItem();
            this.labelTablesList = new System.Windows.Forms.Label();
            this.buttonExportPrgToDsk = new System.Windows.Forms.Button();
            this.buttonNewPrg = new System.Windows.Forms.Button();
            this.buttonRemoveTable = new System.Windows.Forms.Button();
            this.buttonAddTable = new System.Windows.Forms.Button();
            this.buttonMoveTableDown = new System.Windows.Forms.Button();
            this.buttonMoveTableUp = new System.Windows.Forms.Button();
            this.buttonEditTable = new System.Windows.Forms.Button();
            this.textBoxTableDescription = new System.Windows.Forms.TextBox();
            this.buttonOpenPrg = new System.Windows.Forms.Button();
            this.buttonSavePrgAs = new System.Windows.Forms.Button();
            this.buttonSavePrg = new System.Windows.Forms.Button();
            this.listBoxTables = new System.Windows.Forms.ListBox();
            this.contextMenuStripListBoxTables = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuTableAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuTableDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuTableEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuTableMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuTableMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonRemoveSelectedNotes = new System.Windows.Forms.Button();
            this.buttonAddRelayNote = new System.Windows.Forms.Button();
            this.buttonGetSoundtrackID = new System.Windows.Forms.Button();
            this.groupBoxTableDescription = new System.Windows.Forms.GroupBox();
            this.buttonCheckForErrorsCurrTable = new System.Windows.Forms.Button();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.buttonAlignReports = new System.Windows.Forms.Button();
            this.buttonExportPrgToDir = new System.Windows.Forms.Button();
            this.buttonAddReportNote = new System.Windows.Forms.Button();
            this.buttonExpThrCOM = new System.Windows.Forms.Button();
            this.buttonBindTablesToWeekTables = new System.Windows.Forms.Button();
            this.buttonInptActSndFiles = new System.Windows.Forms.Button();
            this.buttonBtnActSndFiles = new System.Windows.Forms.Button();
            this.buttonPlayStop = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.dataGridViewNotes = new DragDropAbleDataGridView();
            this.contextMenuStripDataGridViewNotes.SuspendLayout();
            this.contextMenuStripListBoxTables.SuspendLayout();
            this.groupBoxTableDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotes)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStripDataGridViewNotes
            // 
            this.contextMenuStripDataGridViewNotes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuNoteCut,
            this.toolStripMenuNoteCopy,
            this.toolStripMenuNotePaste,
            this.toolStripSeparator3,
            this.toolStripMenuRelayNoteAdd,
            this.toolStripMenuReportNoteAdd,
            this.toolStripMenuNoteDelete,
            this.toolStripSeparator,
            this.toolStripMenuAlignReports});
            this.contextMenuStripDataGridViewNotes.Name = "contextMenuStripDataGridViewNotes";
            this.contextMenuStripDataGridViewNotes.Size = new System.Drawing.Size(200, 170);
            this.contextMenuStripDataGridViewNotes.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripDataGridViewNotes_ItemClicked);
            // 
            // toolStripMenuNoteCut
            // 
            this.toolStripMenuNoteCut.Name = "toolStripMenuNoteCut";
            this.toolStripMenuNoteCut.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuNoteCut.Text = "Вырезать";
            // 
            // toolStripMenuNoteCopy
            // 
            this.toolStripMenuNoteCopy.Name = "toolStripMenuNoteCopy";
            this.toolStripMenuNoteCopy.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuNoteCopy.Text = "Копировать";
            // 
            // toolStripMenuNotePaste
            // 
            this.toolStripMenuNotePaste.Name = "toolStripMenuNotePaste";
            this.toolStripMenuNotePaste.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuNotePaste.Text = "Вставить";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // toolStripMenuRelayNoteAdd
            // 
            this.toolStripMenuRelayNoteAdd.Name = "toolStripMenuRelayNoteAdd";
            this.toolStripMenuRelayNoteAdd.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuRelayNoteAdd.Text = "Добавить запись реле";
            // 
            // toolStripMenuReportNoteAdd
            // 
            this.toolStripMenuReportNoteAdd.Name = "toolStripMenuReportNoteAdd";
            this.toolStripMenuReportNoteAdd.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuReportNoteAdd.Text = "Добавить оповещение";
            // 
            // toolStripMenuNoteDelete
            // 
            this.toolStripMenuNoteDelete.Name = "toolStripMenuNoteDelete";
            this.toolStripMenuNoteDelete.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuNoteDelete.Text = "Удалить запись";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(196, 6);
            // 
            // toolStripMenuAlignReports
            // 
            this.toolStripMenuAlignReports.Name = "toolStripMenuAlignReports";
            this.toolStripMenuAlignReports.Size = new System.Drawing.Size(199, 22);
            this.toolStripMenuAlignReports.Text = "Выровнять оповещения";
            // 
            // labelTablesList
            // 
            this.labelTablesList.AutoSize = true;
            this.labelTablesList.Location = new System.Drawing.Point(0, 282);
            this.labelTablesList.Name = "labelTablesList";
            this.labelTablesList.Size = new System.Drawing.Size(82, 13);
            this.labelTablesList.TabIndex = 11;
            this.labelTablesList.Text = "Список таблиц";
            // 
            // buttonExportPrgToDsk
            // 
            this.buttonExportPrgToDsk.Location = new System.Drawing.Point(121, 70);
            this.buttonExportPrgToDsk.Name = "buttonExportPrgToDsk";
            this.buttonExportPrgToDsk.Size = new System.Drawing.Size(127, 23);
            this.buttonExportPrgToDsk.TabIndex = 5;
            this.buttonExportPrgToDsk.Text = "Экспорт на SD-карту";
            this.buttonExportPrgToDsk.UseVisualStyleBackColor = true;
            this.buttonExportPrgToDsk.Click += new System.EventHandler(this.buttonExportPrgToDsk_Click);
            // 
            // buttonNewPrg
            // 
            this.buttonNewPrg.Location = new System.Drawing.Point(3, 12);
            this.buttonNewPrg.Name = "buttonNewPrg";
            this.buttonNewPrg.Size = new System.Drawing.Size(112, 23);
            this.buttonNewPrg.TabIndex = 1;
            this.buttonNewPrg.Text = "Новый проект";
            this.buttonNewPrg.UseVisualStyleBackColor = true;
            this.buttonNewPrg.Click += new System.EventHandler(this.buttonNewPrg_Click);
            // 
            // buttonRemoveTable
            // 
            this.buttonRemoveTable.Location = new System.Drawing.Point(3, 142);
            this.buttonRemoveTable.Name = "buttonRemoveTable";
            this.buttonRemoveTable.Size = new System.Drawing.Size(112, 23);
            this.buttonRemoveTable.TabIndex = 7;
            this.buttonRemoveTable.Text = "Удалить таблицу";
            this.buttonRemoveTable.UseVisualStyleBackColor = true;
            this.buttonRemoveTable.Click += new System.EventHandler(this.buttonRemoveTable_Click);
            // 
            // buttonAddTable
            // 
            this.buttonAddTable.Location = new System.Drawing.Point(3, 113);
            this.buttonAddTable.Name = "buttonAddTable";
            this.buttonAddTable.Size = new System.Drawing.Size(112, 23);
            this.buttonAddTable.TabIndex = 6;
            this.buttonAddTable.Text = "Добавить таблицу";
            this.buttonAddTable.UseVisualStyleBackColor = true;
            this.buttonAddTable.Click += new System.EventHandler(this.buttonAddTable_Click);
            // 
            // buttonMoveTableDown
            // 
            this.buttonMoveTableDown.Location = new System.Drawing.Point(121, 171);
            this.buttonMoveTableDown.Name = "buttonMoveTableDown";
            this.buttonMoveTableDown.Size = new System.Drawing.Size(127, 23);
            this.buttonMoveTableDown.TabIndex = 10;
            this.buttonMoveTableDown.Text = "Переместить вниз";
            this.buttonMoveTableDown.UseVisualStyleBackColor = true;
            this.buttonMoveTableDown.Click += new System.EventHandler(this.buttonMoveTableDown_Click);
            // 
            // buttonMoveTableUp
            // 
            this.buttonMoveTableUp.Location = new System.Drawing.Point(121, 142);
            this.buttonMoveTableUp.Name = "buttonMoveTableUp";
            this.buttonMoveTableUp.Size = new System.Drawing.Size(127, 23);
            this.buttonMoveTableUp.TabIndex = 9;
            this.buttonMoveTableUp.Text = "Переместить вверх";
            this.buttonMoveTableUp.UseVisualStyleBackColor = true;
            this.buttonMoveTableUp.Click += new System.EventHandler(this.buttonMoveTableUp_Click);
            // 
            // buttonEditTable
            // 
            this.buttonEditTable.Location = new System.Drawing.Point(121, 113);
            this.buttonEditTable.Name = "buttonEditTable";
            this.buttonEditTable.Size = new System.Drawing.Size(127, 23);
            this.buttonEditTable.TabIndex = 8;
            this.buttonEditTable.Text = "Редактировать";
            this.buttonEditTable.UseVisualStyleBackColor = true;
            this.buttonEditTable.Click += new System.EventHandler(this.buttonEditTable_Click);
            // 
            // textBoxTableDescription
            // 
            this.textBoxTableDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxTableDescription.Multiline = true;
            this.textBoxTableDescription.Name = "textBoxTableDescription";
            this.textBoxTableDescription.ReadOnly = true;
            this.textBoxTableDescription.Size = new System.Drawing.Size(360, 61);
            this.textBoxTableDescription.TabIndex = 14;
            // 
            // buttonOpenPrg
            // 
            this.buttonOpenPrg.Location = new System.Drawing.Point(121, 12);
            this.buttonOpenPrg.Name = "buttonOpenPrg";
            this.buttonOpenPrg.Size = new System.Drawing.Size(127, 23);
            this.buttonOpenPrg.TabIndex = 2;
            this.buttonOpenPrg.Text = "Открыть проект";
            this.buttonOpenPrg.UseVisualStyleBackColor = true;
            this.buttonOpenPrg.Click += new System.EventHandler(this.buttonOpenPrg_Click);
            // 
            // buttonSavePrgAs
            // 
            this.buttonSavePrgAs.Location = new System.Drawing.Point(121, 41);
            this.buttonSavePrgAs.Name = "buttonSavePrgAs";
            this.buttonSavePrgAs.Size = new System.Drawing.Size(127, 23);
            this.buttonSavePrgAs.TabIndex = 4;
            this.buttonSavePrgAs.Text = "Сохранить проект как";
            this.buttonSavePrgAs.UseVisualStyleBackColor = true;
            this.buttonSavePrgAs.Click += new System.EventHandler(this.buttonSavePrgAs_Click);
            // 
            // buttonSavePrg
            // 
            this.buttonSavePrg.Location = new System.Drawing.Point(3, 41);
            this.buttonSavePrg.Name = "buttonSavePrg";
            this.buttonSavePrg.Size = new System.Drawing.Size(112, 23);
            this.buttonSavePrg.TabIndex = 3;
            this.buttonSavePrg.Text = "Сохранить проект";
            this.buttonSavePrg.UseVisualStyleBackColor = true;
            this.buttonSavePrg.Click += new System.EventHandler(this.buttonSavePrg_Click);
            // 
            // listBoxTables
            // 
            this.listBoxTables.AllowDrop = true;
            this.listBoxTables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxTables.ContextMenuStrip = this.contextMenuStripListBoxTables;
            this.listBoxTables.FormattingEnabled = true;
            this.listBoxTables.Location = new System.Drawing.Point(3, 298);
            this.listBoxTables.Name = "listBoxTables";
            this.listBoxTables.Size = new System.Drawing.Size(245, 238);
            this.listBoxTables.TabIndex = 12;
            this.listBoxTables.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxTables_MouseDoubleClick);
            this.listBoxTables.SelectedIndexChanged += new System.EventHandler(this.listBoxTables_SelectedIndexChanged);
            this.listBoxTables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxTables_KeyDown);
            // 
            // contextMenuStripListBoxTables
            // 
            this.contextMenuStripListBoxTables.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuTableAdd,
            this.toolStripMenuTableDelete,
            this.toolStripSeparator1,
            this.toolStripMenuTableEdit,
            this.toolStripSeparator2,
            this.toolStripMenuTableMoveUp,
            this.toolStripMenuTableMoveDown});
            this.contextMenuStripListBoxTables.Name = "contextMenuStripListBoxTables";
            this.contextMenuStripListBoxTables.Size = new System.Drawing.Size(178, 126);
            this.contextMenuStripListBoxTables.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripListBoxTables_ItemClicked);
            // 
            // toolStripMenuTableAdd
            // 
            this.toolStripMenuTableAdd.Name = "toolStripMenuTableAdd";
            this.toolStripMenuTableAdd.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuTableAdd.Text = "Добавить таблицу";
            // 
            // toolStripMenuTableDelete
            // 
            this.toolStripMenuTableDelete.Name = "toolStripMenuTableDelete";
            this.toolStripMenuTableDelete.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuTableDelete.Text = "Удалить таблицу";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // toolStripMenuTableEdit
            // 
            this.toolStripMenuTableEdit.Name = "toolStripMenuTableEdit";
            this.toolStripMenuTableEdit.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuTableEdit.Text = "Редактировать";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(174, 6);
            // 
            // toolStripMenuTableMoveUp
            // 
            this.toolStripMenuTableMoveUp.Name = "toolStripMenuTableMoveUp";
            this.toolStripMenuTableMoveUp.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuTableMoveUp.Text = "Переместить вверх";
            // 
            // toolStripMenuTableMoveDown
            // 
            this.toolStripMenuTableMoveDown.Name = "toolStripMenuTableMoveDown";
            this.toolStripMenuTableMoveDown.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuTableMoveDown.Text = "Переместить вниз";
            // 
            // buttonRemoveSelectedNotes
            // 
            this.buttonRemoveSelectedNotes.Location = new System.Drawing.Point(773, 113);
            this.buttonRemoveSelectedNotes.Name = "buttonRemoveSelectedNotes";
            this.buttonRemoveSelectedNotes.Size = new System.Drawing.Size(107, 23);
            this.buttonRemoveSelectedNotes.TabIndex = 23;
            this.buttonRemoveSelectedNotes.Text = "Удалить запись";
            this.buttonRemoveSelectedNotes.UseVisualStyleBackColor = true;
            this.buttonRemoveSelectedNotes.Click += new System.EventHandler(this.buttonRemoveSelectedNotes_Click);
            // 
            // buttonAddRelayNote
            // 
            this.buttonAddRelayNote.Location = new System.Drawing.Point(346, 113);
            this.buttonAddRelayNote.Name = "buttonAddRelayNote";
            this.buttonAddRelayNote.Size = new System.Drawing.Size(133, 23);
            this.buttonAddRelayNote.TabIndex = 22;
            this.buttonAddRelayNote.Text = "Добавить запись реле";
            this.buttonAddRelayNote.UseVisualStyleBackColor = true;
            this.buttonAddRelayNote.Click += new System.EventHandler(this.buttonAddRelayNote_Click);
            // 
            // buttonGetSoundtrackID
            // 
            this.buttonGetSoundtrackID.Location = new System.Drawing.Point(806, 13);
            this.buttonGetSoundtrackID.Name = "buttonGetSoundtrackID";
            this.buttonGetSoundtrackID.Size = new System.Drawing.Size(74, 23);
            this.buttonGetSoundtrackID.TabIndex = 26;
            this.buttonGetSoundtrackID.Text = "GetSoundtrackID";
            this.buttonGetSoundtrackID.UseVisualStyleBackColor = true;
            this.buttonGetSoundtrackID.Visible = false;
            this.buttonGetSoundtrackID.Click += new System.EventHandler(this.buttonGetSoundtrackID_Click);
            // 
            // groupBoxTableDescription
            // 
            this.groupBoxTableDescription.Controls.Add(this.buttonCheckForErrorsCurrTable);
            this.groupBoxTableDescription.Controls.Add(this.textBoxTableDescription);
            this.groupBoxTableDescription.Location = new System.Drawing.Point(255, 13);
            this.groupBoxTableDescription.Name = "groupBoxTableDescription";
            this.groupBoxTableDescription.Size = new System.Drawing.Size(528, 93);
            this.groupBoxTableDescription.TabIndex = 13;
            this.groupBoxTableDescription.TabStop = false;
            this.groupBoxTableDescription.Text = "Описание таблицы";
            // 
            // buttonCheckForErrorsCurrTable
            // 
            this.buttonCheckForErrorsCurrTable.Location = new System.Drawing.Point(379, 19);
            this.buttonCheckForErrorsCurrTable.Name = "buttonCheckForErrorsCurrTable";
            this.buttonCheckForErrorsCurrTable.Size = new System.Drawing.Size(143, 23);
            this.buttonCheckForErrorsCurrTable.TabIndex = 16;
            this.buttonCheckForErrorsCurrTable.Text = "Проверить на ошибки";
            this.buttonCheckForErrorsCurrTable.UseVisualStyleBackColor = true;
            this.buttonCheckForErrorsCurrTable.Click += new System.EventHandler(this.buttonCheckForErrorsCurrTable_Click);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "";
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker.Location = new System.Drawing.Point(806, 73);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(74, 20);
            this.dateTimePicker.TabIndex = 17;
            this.dateTimePicker.Visible = false;
            this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyUp);
            this.dateTimePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // buttonAlignReports
            // 
            this.buttonAlignReports.Location = new System.Drawing.Point(624, 113);
            this.buttonAlignReports.Name = "buttonAlignReports";
            this.buttonAlignReports.Size = new System.Drawing.Size(143, 23);
            this.buttonAlignReports.TabIndex = 29;
            this.buttonAlignReports.Text = "Выровнять оповещения";
            this.buttonAlignReports.UseVisualStyleBackColor = true;
            this.buttonAlignReports.Click += new System.EventHandler(this.buttonAlignReports_Click);
            // 
            // buttonExportPrgToDir
            // 
            this.buttonExportPrgToDir.Location = new System.Drawing.Point(3, 70);
            this.buttonExportPrgToDir.Name = "buttonExportPrgToDir";
            this.buttonExportPrgToDir.Size = new System.Drawing.Size(112, 23);
            this.buttonExportPrgToDir.TabIndex = 27;
            this.buttonExportPrgToDir.Text = "Экспорт в папку";
            this.buttonExportPrgToDir.UseVisualStyleBackColor = true;
            this.buttonExportPrgToDir.Click += new System.EventHandler(this.buttonExportPrgToDir_Click);
            // 
            // buttonAddReportNote
            // 
            this.buttonAddReportNote.Location = new System.Drawing.Point(485, 113);
            this.buttonAddReportNote.Name = "buttonAddReportNote";
            this.buttonAddReportNote.Size = new System.Drawing.Size(133, 23);
            this.buttonAddReportNote.TabIndex = 28;
            this.buttonAddReportNote.Text = "Добавить оповещение";
            this.buttonAddReportNote.UseVisualStyleBackColor = true;
            this.buttonAddReportNote.Click += new System.EventHandler(this.buttonAddReportNote_Click);
            // 
            // buttonExpThrCOM
            // 
            this.buttonExpThrCOM.Location = new System.Drawing.Point(806, 42);
            this.buttonExpThrCOM.Name = "buttonExpThrCOM";
            this.buttonExpThrCOM.Size = new System.Drawing.Size(74, 23);
            this.buttonExpThrCOM.TabIndex = 30;
            this.buttonExpThrCOM.Text = "ExpThrCOM";
            this.buttonExpThrCOM.UseVisualStyleBackColor = true;
            this.buttonExpThrCOM.Visible = false;
            this.buttonExpThrCOM.Click += new System.EventHandler(this.buttonExpThrCOM_Click);
            // 
            // buttonBindTablesToWeekTables
            // 
            this.buttonBindTablesToWeekTables.Location = new System.Drawing.Point(3, 214);
            this.buttonBindTablesToWeekTables.Name = "buttonBindTablesToWeekTables";
            this.buttonBindTablesToWeekTables.Size = new System.Drawing.Size(245, 23);
            this.buttonBindTablesToWeekTables.TabIndex = 31;
            this.buttonBindTablesToWeekTables.Text = "Привязка к дням недели";
            this.buttonBindTablesToWeekTables.UseVisualStyleBackColor = true;
            this.buttonBindTablesToWeekTables.Click += new System.EventHandler(this.buttonBindTablesToWeekTables_Click);
            // 
            // buttonInptActSndFiles
            // 
            this.buttonInptActSndFiles.Location = new System.Drawing.Point(130, 243);
            this.buttonInptActSndFiles.Name = "buttonInptActSndFiles";
            this.buttonInptActSndFiles.Size = new System.Drawing.Size(118, 23);
            this.buttonInptActSndFiles.TabIndex = 33;
            this.buttonInptActSndFiles.Text = "Реакция входов";
            this.buttonInptActSndFiles.UseVisualStyleBackColor = true;
            this.buttonInptActSndFiles.Click += new System.EventHandler(this.buttonInptActSndFiles_Click);
            // 
            // buttonBtnActSndFiles
            // 
            this.buttonBtnActSndFiles.Location = new System.Drawing.Point(4, 243);
            this.buttonBtnActSndFiles.Name = "buttonBtnActSndFiles";
            this.buttonBtnActSndFiles.Size = new System.Drawing.Size(118, 23);
            this.buttonBtnActSndFiles.TabIndex = 32;
            this.buttonBtnActSndFiles.Text = "Реакция кнопок";
            this.buttonBtnActSndFiles.UseVisualStyleBackColor = true;
            this.buttonBtnActSndFiles.Click += new System.EventHandler(this.buttonBtnActSndFiles_Click);
            // 
            // buttonPlayStop
            // 
            this.buttonPlayStop.Image = Properties.Resources.play;
            this.buttonPlayStop.Location = new System.Drawing.Point(255, 112);
            this.buttonPlayStop.Name = "buttonPlayStop";
            this.buttonPlayStop.Size = new System.Drawing.Size(35, 23);
            this.buttonPlayStop.TabIndex = 34;
            this.buttonPlayStop.UseVisualStyleBackColor = true;
            this.buttonPlayStop.Click += new System.EventHandler(this.buttonPlayStop_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Image = Properties.Resources.stop;
            this.buttonStop.Location = new System.Drawing.Point(296, 112);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(35, 23);
            this.buttonStop.TabIndex = 35;
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // dataGridViewNotes
            // 
            this.dataGridViewNotes.AllowDrop = true;
            this.dataGridViewNotes.AllowUserToAddRows = false;
            this.dataGridViewNotes.AllowUserToDeleteRows = false;
            this.dataGridViewNotes.AllowUserToResizeColumns = false;
            this.dataGridViewNotes.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            alternatingCellStyle.ForeColor = System.Drawing.Color.Black;
            alternatingCellStyle.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            alternatingCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewNotes.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.dataGridViewNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewNotes.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewNotes.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGridViewNotes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewNotes.ContextMenuStrip = this.contextMenuStripDataGridViewNotes;
            this.dataGridViewNotes.Location = new System.Drawing.Point(254, 142);
            this.dataGridViewNotes.Name = "dataGridViewNotes";
            this.dataGridViewNotes.Size = new System.Drawing.Size(626, 394);
            this.dataGridViewNotes.TabIndex = 25;
            this.dataGridViewNotes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewNotes_CellBeginEdit);
            this.dataGridViewNotes.Sorted += new System.EventHandler(this.dataGridViewNotes_Sorted);
            this.dataGridViewNotes.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewNotes_DragDrop);
            this.dataGridViewNotes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotes_CellDoubleClick);
            this.dataGridViewNotes.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewNotes_RowsAdded);
            this.dataGridViewNotes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewNotes_MouseUp);
            this.dataGridViewNotes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotes_CellEndEdit);
            this.dataGridViewNotes.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewNotes_CellPainting);
            this.dataGridViewNotes.MouseLeave += new System.EventHandler(this.dataGridViewNotes_MouseLeave);
            this.dataGridViewNotes.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewNotes_EditingControlShowing);
            this.dataGridViewNotes.CurrentCellChanged += new System.EventHandler(this.dataGridViewNotes_CurrentCellChanged);
            this.dataGridViewNotes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewNotes_DataError);
            this.dataGridViewNotes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewNotes_KeyDown);
            this.dataGridViewNotes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotes_CellContentClick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(892, 548);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonPlayStop);
            this.Controls.Add(this.buttonInptActSndFiles);
            this.Controls.Add(this.buttonBtnActSndFiles);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.buttonBindTablesToWeekTables);
            this.Controls.Add(this.buttonAlignReports);
            this.Controls.Add(this.buttonAddReportNote);
            this.Controls.Add(this.buttonExpThrCOM);
            this.Controls.Add(this.buttonExportPrgToDir);
            this.Controls.Add(this.groupBoxTableDescription);
            this.Controls.Add(this.buttonAddRelayNote);
            this.Controls.Add(this.listBoxTables);
            this.Controls.Add(this.buttonSavePrgAs);
            this.Controls.Add(this.buttonEditTable);
            this.Controls.Add(this.buttonMoveTableDown);
            this.Controls.Add(this.buttonOpenPrg);
            this.Controls.Add(this.buttonMoveTableUp);
            this.Controls.Add(this.buttonRemoveSelectedNotes);
            this.Controls.Add(this.buttonSavePrg);
            this.Controls.Add(this.buttonRemoveTable);
            this.Controls.Add(this.buttonAddTable);
            this.Controls.Add(this.buttonExportPrgToDsk);
            this.Controls.Add(this.buttonNewPrg);
            this.Controls.Add(this.buttonGetSoundtrackID);
            this.Controls.Add(this.dataGridViewNotes);
            this.Controls.Add(this.labelTablesList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 575);
            this.Name = "FormMain";
            this.Text = "Редактор расписания";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.contextMenuStripDataGridViewNotes.ResumeLayout(false);
            this.contextMenuStripListBoxTables.ResumeLayout(false);
            this.groupBoxTableDescription.ResumeLayout(false);
            this.groupBoxTableDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
