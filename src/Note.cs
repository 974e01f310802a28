/*
 * Note is one schedule entry that points at a relay or at a report sound track, with a name,
 * optional on and off times of day, a type and a lock flag. The TimeOn and TimeOff setters reject
 * spans over one day with a message box, while the TimeOnXML and TimeOffXML pairs carry the same
 * fields through XML serialization as DateTime values. The serializer ignores the relay and track
 * themselves, so only relayIndex and reportIndex persist them. Clone works through CopyTo, and
 * equality through Equals(Note), field by field.
 */
using System.Xml.Serialization;
using System;
using System.IO;

/// <summary>Запись - совмещение сразу трех возможных форматов</summary>
[XmlRootAttribute("Note", IsNullable = true)]
public class Note : IEquatable<Note>
{
    /// <summary>Тип колонки записи</summary>
    public enum TYPE_OF_NOTE { UNDEF_NOTE_TYPE, RELAY_NOTE, REPORT_NOTE, UNAVAILABLE_NOTE_TYPE };

    /// <summary>Максимальный размер названия записи</summary>
    public static int MAX_NOTE_NAME_SIZE = WeekSchedulerLoader.Properties.Settings.Default.MAX_NOTE_NAME_SIZE;

    /// <summary>
    /// The XML proxies and CopyTo write these fields directly, so those paths skip the checks in
    /// the TimeOn and TimeOff setters.
    /// </summary>
    string      name;
    TimeSpan?   timeOn;
    TimeSpan?   timeOff;

    /// <summary>Ссылка на реле</summary>
    [XmlIgnore] public Relay relay;
    /// <summary>Индекс реле</summary>
    [XmlElement] public int relayIndex;
    /// <summary>Путь к звуковому файлу оповещения</summary>
    [XmlIgnore] public string reportTrack;
    /// <summary>Индекс звукового файла в списке проекта</summary>
    [XmlElement] public int reportIndex;

    [XmlIgnore]
    TYPE_OF_NOTE typeOfNote;
    bool locked;

    /// <summary>Конструктор</summary>
    public Note()
    {
        // A new note starts unlocked, with an empty name, type RELAY_NOTE, both indices at -1 and
        // no times.
        InitNote("");
    }

    /// <summary>Название записи</summary>
    [XmlElement]
    public string Name
    {
        get { return name; }
        set { this.name = value; }
    }

    /// <summary>Время включения</summary>
    [XmlIgnore]
    public TimeSpan? TimeOn
    {
        get { return timeOn; }
        set 
        {
            // A rejected value shows the message and returns, so the previous time stays. A span
            // of exactly one day has TotalDays equal to 1 and is accepted, and null is accepted
            // too, clearing the time.
            if (value != null) { if (value.Value.TotalDays > 1) { System.Windows.Forms.MessageBox.Show("Введено некорректное значение времени", "Внимание", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information); return; } }
            this.timeOn = value; 
        }
    }

    /// <summary>Время включения</summary>
    [XmlElement]
    public DateTime? TimeOnXML
    {
        // The span is added to the default DateTime, so 8 h 30 min becomes 0001-01-01 08:30:00.
        // The setter keeps only hour, minute and second, so a span of exactly one day is written
        // as 0001-01-02 00:00:00 and read back as zero.
        get { return timeOn != null ? new DateTime().AddSeconds(this.timeOn.Value.TotalSeconds) : (DateTime?)null; }
        set { this.timeOn = value == null ? null : new TimeSpan(value.Value.Hour, value.Value.Minute, value.Value.Second); }
    }


    /// <summary>Время выключения</summary>
    [XmlIgnore]
    public TimeSpan? TimeOff
    {
        get { return timeOff; }
        set 
        {
            if (value != null) { if (value.Value.TotalDays > 1) { System.Windows.Forms.MessageBox.Show("Введено некорректное значение времени", "Внимание", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information); return; } }
            this.timeOff = value; 
        }
    }

    /// <summary>Время выключения</summary>
    [XmlElement]
    public DateTime? TimeOffXML
    {
        get { return timeOff != null ? new DateTime().AddSeconds(this.timeOff.Value.TotalSeconds) : (DateTime?)null; }
        set { this.timeOff = value == null ? null : new TimeSpan(value.Value.Hour, value.Value.Minute, value.Value.Second); }
    }

    /// <summary>Тип записи</summary>
    [XmlElement]
    public TYPE_OF_NOTE TypeOfNote
    {
        get { return typeOfNote; }
        set 
        {
            this.typeOfNote = value; 
        }
    }

    /// <summary>Блокировка записи</summary>
    [XmlElement]
    public bool Locked
    {
        get { return locked; }
        set
        {
            // Only a REPORT_NOTE keeps a lock. For other types the flag is forced to false, and a
            // request for true only shows the message. The type must therefore be set before
            // Locked, or the lock is lost.
            if (typeOfNote == TYPE_OF_NOTE.REPORT_NOTE)
            {
                this.locked = value;
            }
            else
            {
                if (locked == true)
                    locked = false;
                if (value == true)
                    System.Windows.Forms.MessageBox.Show("Данный тип записи не блокируется", "Внимание", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }

    /// <summary>Клонирование</summary>
    /// <returns></returns>
    public object Clone()
    {
        // The clone shares the same relay reference rather than a copy of the relay, and both of
        // its indices stay at -1 from the constructor.
        return CopyTo(new Note());
    }

    /// <summary>Получение хэша</summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>Сравение</summary>
    /// <param name="obj">Объект-источник</param>
    /// <returns>Успешность</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, obj))
        {
            return true;
        }

        if (GetType() != obj.GetType())
        {
            return false;
        }

        Note realObj = (Note)obj;

        return Equals(realObj);
    }

    /// <summary>Сравение</summary>
    /// <param name="cmpObj">Объект-источник</param>
    /// <returns>Успешность</returns>
    public bool Equals(Note cmpObj)
    {
        if (cmpObj == null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, cmpObj))
        {
            return true;
        }

        if (this.locked != cmpObj.locked) return false;
        // string.Compare treats two null names as equal and compares case-sensitively under the
        // current culture.
        if (string.Compare(this.name, cmpObj.name) != 0) return false;
        // Times match when both are null or both hold the same span; one null and one set means
        // not equal.
        if (this.timeOn.HasValue && cmpObj.timeOn.HasValue)
        {
            if (this.timeOn.Value != cmpObj.timeOn.Value)
                return false;
        }
        else
            if ((!this.timeOn.HasValue && cmpObj.timeOn.HasValue)
                || (this.timeOn.HasValue && !cmpObj.timeOn.HasValue))
                return false;
        if (this.timeOff.HasValue && cmpObj.timeOff.HasValue)
        {
            if (this.timeOff.Value != cmpObj.timeOff.Value)
                return false;
        }
        else
            if ((!this.timeOff.HasValue && cmpObj.timeOff.HasValue)
                || (this.timeOff.HasValue && !cmpObj.timeOff.HasValue))
                return false;
        // When both relays are set, object.Equals calls Relay.Equals, so two relays with the same
        // number and name count as the same.
        if (!object.Equals(this.relay, cmpObj.relay)) return false;
        if (this.reportTrack != null && cmpObj.reportTrack != null)
        {
            // Tracks are compared as full paths, ignoring case and a trailing backslash; a
            // relative path is first resolved against the current directory.
            if (string.Compare(Path.GetFullPath(this.reportTrack).TrimEnd('\\'), Path.GetFullPath(cmpObj.reportTrack).TrimEnd('\\'), true) != 0) return false;
        }
        else
            if ((this.reportTrack == null && cmpObj.reportTrack != null)
                || (this.reportTrack != null && cmpObj.reportTrack == null))
                return false;
        if (this.typeOfNote != cmpObj.typeOfNote) return false;

        return true;
    }

    /// <summary>Инициализация записи</summary>
    /// <param name="name">Название записи</param>
    private void InitNote(string name)
    {
        this.locked = false;
        this.name = name;
        typeOfNote = TYPE_OF_NOTE.RELAY_NOTE;
        relayIndex = -1;
        reportIndex = -1;
    }

    /// <summary>Копирование данных</summary>
    /// <param name="target">Назначение</param>
    /// <returns>Результат</returns>
    protected virtual Note CopyTo(Note target)
    {
        target.locked = this.locked;
        target.name = this.name;
        target.timeOn = this.timeOn;
        target.timeOff = this.timeOff;
        if (this.relay == null) target.relay = null;
        else target.relay = relay;
        target.reportTrack = this.reportTrack;
        target.typeOfNote = this.typeOfNote;
        return target;
    }
}
