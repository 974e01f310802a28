/*
 * A named list of notes that Project keeps in its table list, refers to from its day slots and
 * writes to CSV. Two tables are equal when they have the same name and equal notes in the same
 * order. Clone copies each note. The constructors and Rename turn a null name into "", but the
 * Name setter stores whatever it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;


namespace WeekSchedulerLoader
{
    [XmlRoot("Table", IsNullable = true)]
    public class Table : IEquatable<Table>
    {
        /// <summary>
        /// Both values are read from application settings on first use; nothing in this class
        /// checks notes or names against them.
        /// </summary>
        public static int MAX_QUANT_NOTES = WeekSchedulerLoader.Properties.Settings.Default.MAX_QUANT_NOTES;
        public static int MAX_TABLE_NAME_SIZE = WeekSchedulerLoader.Properties.Settings.Default.MAX_TABLE_NAME_SIZE;
        private string name;
        private SortableBindingList<Note> notes;



        [XmlElement()]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlArray()]
        public SortableBindingList<Note> Notes
        {
            get { return notes; }
            set { notes = value; }
        }



        public Table()
        {
            InitTable("");
        }

        public Table(string name)
        {
            InitTable(name);
        }

        public Object Clone()
        {
            return this.CopyTo(new Table());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null) { return false; }
            if (object.ReferenceEquals(this, obj)) { return true; }
            // The type is compared before the cast, so a non-Table argument gives false.
            if (this.GetType() != obj.GetType()) { return false; }
            Table realObj = (Table)obj;

            return Equals(realObj);
        }

        /// <summary>
        /// Notes are compared by position, so the same notes in a different order make the tables
        /// unequal.
        /// </summary>
        public bool Equals(Table cmpObj)
        {
            if (null == cmpObj) { return false; }
            if (object.ReferenceEquals(this, cmpObj)) { return true; }
            
            // Culture-aware, case-sensitive name comparison; a null name equals only another null name.
            if (string.Compare(name, cmpObj.name) != 0) { return false; }
            if (notes.Count != cmpObj.notes.Count) { return false; }

            for(int i=0; i < notes.Count; i++)
            {
                if (!object.Equals(this.notes[i], cmpObj.notes[i])) { return false; }
            }

            return true;
        }

        public void Rename(string name)
        {
            if (name != null) { this.name = name; }
            else { this.name = ""; }
        }

        public void AddNote(Note note)
        {
            notes.Add(note);
        }

        /// <summary>
        /// An index equal to Count appends the note; a larger index returns false and leaves the
        /// list unchanged. A negative index reaches Insert, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool AddNote(Note note, int index)
        {
            if (index > notes.Count) { return false; }
            notes.Insert(index, note);
            return true;
        }

        private void InitTable(string name)
        {
            if (name != null) { this.name = name; }
            else { this.name = ""; } 

            notes = new SortableBindingList<Note>();
        }

        /// <summary>
        /// Notes are cloned one by one and appended to the target's existing notes, so Clone passes
        /// a new, empty Table.
        /// </summary>
        protected virtual Table CopyTo(Table target)
        {
            target.name = name;

            foreach (Note note in this.notes)
            {
                target.notes.Add((Note)note.Clone());
            }
            return target;
        }
    }
}
