/*
 * Holds a week schedule: named tables of notes, a relay list, a shared list of sound track files,
 * speed-play buttons, inputs and seven day slots that point at tables. Object references are
 * mirrored by integer index arrays. The Gen* methods write each reference's position in
 * sndTrkFiles, relays or tables, and the Regen* methods turn positions back into references, with
 * -1 or an out-of-range value giving null. speedPlayButtons and weekTables are marked XmlIgnore,
 * so their state reaches XML only through their index arrays: the matching Gen* call has to run
 * before serializing and the Regen* call after deserializing. The class also builds the CSV text
 * for the table list, the week slots and each table's notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace WeekSchedulerLoader
{
    [XmlRoot("Project", IsNullable = true)]
    public class Project : IEquatable<Project>
    {
        public static int MAX_BUTTONS_NUMBER = WeekSchedulerLoader.Properties.Settings.Default.MAX_BUTTONS_NUMBER;
        public static int MAX_INPUTS_NUMBER = WeekSchedulerLoader.Properties.Settings.Default.MAX_INPUTS_NUMBER;



        /// <summary>
        /// Master list of tables; weekTables slots and weekTablesIndexes refer into this list
        /// rather than holding their own copies.
        /// </summary>
        private BindingList<Table> tables;



        /// <summary>
        /// Shared track list; button, input and report-note indexes are positions in it, so
        /// reordering or removing entries leaves those saved indexes stale until the Gen* methods
        /// run again.
        /// </summary>
        [XmlArray()]
        public List<String> sndTrkFiles;

        /// <summary>
        /// Restored only through spbtnSndTrkIndexes and RegenBtnInptSndFiles, since XML skips this
        /// array.
        /// </summary>
        [XmlIgnore()]
        public Input[] speedPlayButtons;
        [XmlArray()]
        public int[] spbtnSndTrkIndexes;

        /// <summary>
        /// Serialized directly, but the track file of each input is also mirrored in
        /// inptSndTrkIndexes.
        /// </summary>
        [XmlElement()]
        public Input[] inputs;
        [XmlArray()]
        public int[] inptSndTrkIndexes;

        [XmlArray()]
        public SortableBindingList<Relay> relays;

        /// <summary>
        /// A null slot means no table for that day; a filled slot is one of the objects in tables.
        /// </summary>
        [XmlIgnore()]
        public Table[] weekTables;         //size is 7;
        /// <summary>
        /// Position in tables for each day, or -1 for an empty slot or a table that is not found.
        /// </summary>
        [XmlElement()]
        public int[] weekTablesIndexes;

        [XmlArray()]
        public BindingList<Table> Tables
        {
            get { return tables; }
            set { tables = value; }
        }

        /// <summary>
        /// True when nothing carries content: no report note with a non-empty track, no relay note
        /// with a relay, and no input or button with a non-empty track file. Table names, the relay
        /// list, week slots, sndTrkFiles and notes of other types are not checked. For example,
        /// three named tables that hold only relay notes with null relays still count as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                foreach (Table table in tables) //is table empty
                {
                    if (table.Notes.Count > 0) // is notes empty
                    {
                        foreach (Note note in table.Notes) // is notes have emty reports
                        {
                            if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                            {
                                if ((note.reportTrack != "") && (note.reportTrack != null))
                                {
                                    return false;
                                }
                            }
                            else if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                            {
                                if (note.relay != null)
                                {
                                    return false;
                                }
                            } 
                        }
                    }
                }

                // Inputs are checked before buttons; the first non-empty track file found ends the
                // search.
                foreach (Input inpt in inputs) //is inputs empty
                {
                    if ((inpt.sndTrkFile != "") && (inpt.sndTrkFile != null))
                    {
                        return false;
                    }
                }

                foreach (Input inpt in speedPlayButtons) //is buttons empty
                {
                    if ((inpt.sndTrkFile != "") && (inpt.sndTrkFile != null))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        

        

        /// <summary>
        /// Every button and input starts as a new Input, so the arrays hold no nulls. All index
        /// arrays start at -1, the same value the Gen* methods write for a missing reference.
        /// </summary>
        public Project()
        {
            tables = new BindingList<Table>();
            relays = new SortableBindingList<Relay>();
            weekTables =  new Table[7];

            sndTrkFiles = new List<string>();

            speedPlayButtons = new Input[MAX_BUTTONS_NUMBER];
            for (int i = 0; i < MAX_BUTTONS_NUMBER; i++) { speedPlayButtons[i] = new Input(); }
            spbtnSndTrkIndexes = new int[MAX_BUTTONS_NUMBER];            
            MemSet(spbtnSndTrkIndexes, (-1));

            inputs = new Input[MAX_INPUTS_NUMBER];
            for (int i = 0; i < MAX_INPUTS_NUMBER; i++) { inputs[i] = new Input(); }
            inptSndTrkIndexes = new int[MAX_INPUTS_NUMBER];
            MemSet(inptSndTrkIndexes, (-1));
            

            weekTablesIndexes = new int[7];
            MemSet(weekTablesIndexes, (-1));
        }

        /// <summary>
        /// Builds on a freshly constructed Project, whose empty lists CopyTo appends to and whose
        /// default buttons and inputs it replaces.
        /// </summary>
        public Object Clone()
        {
            return this.CopyTo(new Project());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null) { return false; }
            if (object.ReferenceEquals(this, obj)) { return true; }
            // The type is compared before the cast, so a non-Project argument gives false.
            if (this.GetType() != obj.GetType()) { return false; }
            Project realObj = (Project)obj;

            return Equals(realObj);
        }

        /// <summary>
        /// Two projects that are both IsEmpty are equal whatever else they hold. Otherwise the
        /// track list, buttons, inputs, tables, week slots and relays are compared in that order,
        /// each by count and then by position. The index arrays are not compared.
        /// </summary>
        public bool Equals(Project cmpObj)
        {
            if (null == cmpObj) { return false; }
            if (object.ReferenceEquals(this, cmpObj)) { return true; }
            
            if (this.IsEmpty && cmpObj.IsEmpty) { return true; }

            if (this.sndTrkFiles.Count != cmpObj.sndTrkFiles.Count) { return false; }
            for (int i = 0; i < sndTrkFiles.Count; i++)
            {
                if ((this.sndTrkFiles[i] != null) && (cmpObj.sndTrkFiles[i] != null))
                {
                    // Paths are resolved against the current directory, stripped of trailing
                    // backslashes and compared ignoring case. For example, "C:\Music\" and
                    // "c:\music" compare equal.
                    if (string.Compare(Path.GetFullPath(this.sndTrkFiles[i]).TrimEnd('\\'), Path.GetFullPath(cmpObj.sndTrkFiles[i]).TrimEnd('\\'), true) != 0) { return false; }
                }
                else
                {
                    // A null entry matches only another null entry.
                    if (this.sndTrkFiles[i] == null && cmpObj.sndTrkFiles[i] != null) { return false; }
                    if (this.sndTrkFiles[i] != null && cmpObj.sndTrkFiles[i] == null) { return false; }
                }
            }



            if (this.speedPlayButtons.Length != cmpObj.speedPlayButtons.Length) { return false; }
            for (int i = 0; i < this.speedPlayButtons.Length; i++)
            {
                // object.Equals returns true for two nulls and false for one null, and otherwise
                // calls the element's own Equals.
                if (!object.Equals(this.speedPlayButtons[i], cmpObj.speedPlayButtons[i])) { return false; }
            }

            if (this.inputs.Length != cmpObj.inputs.Length) { return false; }
            for (int i = 0; i < this.inputs.Length; i++)
            {
                if (!object.Equals(this.inputs[i], cmpObj.inputs[i])) { return false; }
            }



            if (this.tables.Count != cmpObj.tables.Count) { return false; }
            for (int i = 0; i < this.tables.Count; i++)
            {
                if (!object.Equals(this.tables[i], cmpObj.tables[i])) { return false; }
            }

            if (this.weekTables.Length != cmpObj.weekTables.Length) { return false; }
            for (int i = 0; i < this.weekTables.Length; i++)
            {
                // Slots are compared by Table value equality, so two slots pointing at different
                // but equal tables still match.
                if (!object.Equals(this.weekTables[i], cmpObj.weekTables[i])) { return false; }
            }



            if (this.relays.Count != cmpObj.relays.Count) { return false; }
            for (int i = 0; i < this.relays.Count; i++)
            {
                // Order matters: the same relays in a different order make the projects unequal.
                if (!object.Equals(this.relays[i], cmpObj.relays[i])) { return false; }
            }

            return true;
        }

        public void AddTable(Table table)
        {
            tables.Add(table);
        }

        public BindingList<Table> GetTables()
        {
            return tables;
        }

        /// <summary>
        /// IndexOf uses exact, case-sensitive string matching, so a track spelled differently from
        /// its entry in sndTrkFiles gets -1 just like a null track. This is stricter than the path
        /// comparison in Equals.
        /// </summary>
        public void GenReportsIndexes()
        {
            foreach (Table table in this.tables)
            {
                foreach (Note note in table.Notes)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                    {
                        if (note.reportTrack == null) { note.reportIndex = -1; }
                        else { note.reportIndex = this.sndTrkFiles.IndexOf(note.reportTrack); }
                    }   
                }   
            }
        }

        /// <summary>
        /// Reverses GenReportsIndexes. A negative index, or one at or beyond sndTrkFiles.Count,
        /// clears the report track.
        /// </summary>
        public void RegenReportsFiles()
        {
            foreach (Table table in this.tables)
            {
                foreach (Note note in table.Notes)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                    {
                        if (note.reportIndex < 0) { note.reportTrack = null; }
                        else if (note.reportIndex < sndTrkFiles.Count)
                        {
                            note.reportTrack = sndTrkFiles[note.reportIndex];
                        }
                        else { note.reportTrack = null; }
                    }
                }
            }
        }

        /// <summary>
        /// Loops up to the configured limits, so both arrays must have at least that many entries,
        /// as they do after the constructor.
        /// </summary>
        public void GenBtnInptSndIndexes()
        {
            for (int i = 0; i < Project.MAX_BUTTONS_NUMBER; i++)
            {
                string trackFile = this.speedPlayButtons[i].sndTrkFile;
                if (trackFile == null) { this.spbtnSndTrkIndexes[i] = -1; }
                else { this.spbtnSndTrkIndexes[i] = this.sndTrkFiles.IndexOf(trackFile); }
            }

            for (int i = 0; i < Project.MAX_INPUTS_NUMBER; i++)
            {
                string trackFile = this.inputs[i].sndTrkFile;
                if (trackFile == null) { this.inptSndTrkIndexes[i] = -1; }
                else { this.inptSndTrkIndexes[i] = this.sndTrkFiles.IndexOf(trackFile); }
            }
        }

        public void RegenBtnInptSndFiles()
        {
            // Each loop is bounded by the limit and by both array lengths. This keeps arrays of
            // another length read from XML in range: with 4 inputs deserialized and a limit of 8,
            // only the first 4 are restored.
            for (int i = 0; (i < Project.MAX_BUTTONS_NUMBER) && (i < spbtnSndTrkIndexes.Length) && (i < speedPlayButtons.Length); i++)
            {
                int index = spbtnSndTrkIndexes[i];
                if (index < 0) { speedPlayButtons[i].sndTrkFile = null; }
                else if (index < sndTrkFiles.Count)
                {
                    speedPlayButtons[i].sndTrkFile = sndTrkFiles[index];
                }
                else { speedPlayButtons[i].sndTrkFile = null; }
            }

            for (int i = 0; (i < Project.MAX_INPUTS_NUMBER) && (i < inptSndTrkIndexes.Length) && (i < inputs.Length); i++)
            {
                int index = inptSndTrkIndexes[i];
                if (index < 0) { inputs[i].sndTrkFile = null; }
                else if (index < sndTrkFiles.Count)
                {
                    inputs[i].sndTrkFile = sndTrkFiles[index];
                }
                else { inputs[i].sndTrkFile = null; }
            }
        }

        /// <summary>
        /// IndexOf finds the first relay in relays that Equals the note's relay. A relay missing
        /// from the list is stored as -1.
        /// </summary>
        public void GenRelayIndexes()
        {
            foreach (Table table in this.tables)
            {
                foreach (Note note in table.Notes)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        if (note.relay == null) { note.relayIndex = -1; }
                        else { note.relayIndex = this.relays.IndexOf(note.relay); }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses GenRelayIndexes. A negative or out-of-range index clears the note's relay.
        /// </summary>
        public void RegenRelays()
        {
            foreach (Table table in this.tables)
            {
                foreach (Note note in table.Notes)
                {
                    if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                    {
                        if (note.relayIndex < 0) { note.relay = null; }
                        else if (note.relayIndex < relays.Count)
                        {
                            note.relay = relays[note.relayIndex];
                        }
                        else { note.relay = null; }
                    }
                }
            }
        }

        public void GenWeekTablesIndexes()
        {
            for (int i = 0; i < 7; i++ )
            {
                Table table = this.weekTables[i];
                if (table == null) { this.weekTablesIndexes[i] = -1; }
                else { this.weekTablesIndexes[i] = this.tables.IndexOf(this.weekTables[i]); }
            }
        }

        /// <summary>
        /// Reverses GenWeekTablesIndexes. An index that is negative or not less than tables.Count
        /// empties the slot.
        /// </summary>
        public void RegenWeekTables()
        {
            for (int i = 0; i < 7; i++)
            {
                int index = this.weekTablesIndexes[i];
                if (index < 0) { this.weekTables[i] = null; }
                else if (index < this.tables.Count)
                {
                    this.weekTables[i] = this.tables[index];
                }
                else { this.weekTables[i] = null; }
            }
        }

        /// <summary>
        /// Text of tables\tableStr.csv, as the folder export and the COM-port export send it.
        /// </summary>
        public string GetTableStrCsv()
        {
            string tableStr = "";
            foreach (Table table in tables)
            {
                // Each line is the 1-based table number, a semicolon and the name. For example,
                // tables "Mon" and "Sun" give "1;Mon" and "2;Sun", each followed by
                // Environment.NewLine. The number comes from IndexOf, so tables equal by value
                // share the first one's number.
                tableStr += (tables.IndexOf(table) + 1).ToString() + ";" + table.Name + Environment.NewLine;
            }
            return tableStr;
        }

        /// <summary>
        /// Text of tables\weektables.csv.
        /// </summary>
        public string GetWeekTablesCsv()
        {
            string weekTablesStr = "";
            // Writes one line per slot (seven after the constructor). An empty slot gives 0.
            for (int ind = 0; ind < weekTables.Length; ++ind)
            {
                UInt32 weekTablesInd = 0;
                if (weekTables[ind] != null)
                {
                    // IndexOf returns -1 for a table not in the list, so such a slot is also
                    // written as 0. A found table is written as its position plus one.
                    weekTablesInd = (byte)(tables.IndexOf(weekTables[ind]) + 1);
                }
                weekTablesStr += weekTablesInd.ToString() + Environment.NewLine;
            }
            return weekTablesStr;
        }

        /// <summary>
        /// Text of tables\N.csv for one table; getNumTrack gives the number of a report note's
        /// sound track.
        /// </summary>
        public string GetNotesCsv(Table table, Func<Note, ushort> getNumTrack)
        {
            string strTable = "";

            SortableBindingList<Note> notes = table.Notes;
            // Writes one line per note in list order. Relay notes are written only when both times
            // are set, and report notes only when TimeOn is set; any other note is skipped. Time
            // fields are the Hours, Minutes and Seconds components without padding. For example, a
            // relay note "Lamp" from 8:30:00 to 9:00:15 on relay 3 starts "Lamp;8;30;0;9;0;15;3;",
            // followed by the numeric note type.
            foreach (Note note in notes)
            {
                if (note.TypeOfNote == Note.TYPE_OF_NOTE.RELAY_NOTE)
                {
                    if (note.TimeOn != null && note.TimeOff != null)
                    {
                        strTable += note.Name + ";" +
                            note.TimeOn.Value.Hours.ToString() + ";" +
                            note.TimeOn.Value.Minutes.ToString() + ";" +
                            note.TimeOn.Value.Seconds.ToString() + ";" +

                            note.TimeOff.Value.Hours.ToString() + ";" +
                            note.TimeOff.Value.Minutes.ToString() + ";" +
                            note.TimeOff.Value.Seconds.ToString() + ";" +

                            GetNumRelay(note.relay).ToString() + ";" +
                            ((int)note.TypeOfNote).ToString() + ";" + Environment.NewLine;
                    }
                }
                else if (note.TypeOfNote == Note.TYPE_OF_NOTE.REPORT_NOTE)
                {
                    if (note.TimeOn != null)
                    {
                        strTable += note.Name + ";" +
                            note.TimeOn.Value.Hours.ToString() + ";" +
                            note.TimeOn.Value.Minutes.ToString() + ";" +
                            note.TimeOn.Value.Seconds.ToString() + ";" +

                            ";;;;" +

                            getNumTrack(note).ToString() + ";" +
                            ((int)note.TypeOfNote).ToString() + ";" + Environment.NewLine;
                    }
                }
            }
            return strTable;
        }

        /// <summary>
        /// A relay note with no relay is written with relay number 0.
        /// </summary>
        private static byte GetNumRelay(Relay relay)
        {
            if (relay == null)
            {
                return 0;
            }

            return relay.Num;
        }

        /// <summary>
        /// Tables and relays are cloned into the target's existing lists, so the target is expected
        /// to be freshly constructed, as Clone makes it. The weekTables array is copied shallowly:
        /// the copy's slots still point at this project's tables, not at the clones in
        /// target.tables, until RegenWeekTables runs on the copy and rebinds them from the copied
        /// indexes.
        /// </summary>
        protected virtual Project CopyTo(Project target)
        {
            // The track list is copied, so adding or removing a track in the clone leaves this
            // project's list and its saved indexes alone.
            target.sndTrkFiles = new List<string>(this.sndTrkFiles);

            foreach (Table table in tables)
            {
                target.tables.Add((Table)table.Clone());
            }

            foreach (Relay relay in relays)
            {
                target.relays.Add((Relay)relay.Clone());
            }

            // Each button and input is cloned too, so a change through one project does not show
            // in the other.
            target.speedPlayButtons = this.speedPlayButtons.Select(button => (Input)button.Clone()).ToArray();
            target.spbtnSndTrkIndexes = (int[])this.spbtnSndTrkIndexes.Clone();

            target.inputs = this.inputs.Select(input => (Input)input.Clone()).ToArray();
            target.inptSndTrkIndexes = (int[])this.inptSndTrkIndexes.Clone();

            // Shallow copy; see the note on CopyTo above.
            target.weekTables = (Table[])this.weekTables.Clone();
            target.weekTablesIndexes = (int[])this.weekTablesIndexes.Clone();
            
            return target;
        }

        /// <summary>
        /// Sets every element to value; a null array is ignored.
        /// </summary>
        private static void MemSet(int[] array, int value)
        {
            if (array == null) { return; }
            int len = array.Length;
            for (int i = 0; i < len; i++) { array[i] = value; }
        }        
    }
}
