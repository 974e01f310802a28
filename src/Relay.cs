/*
 * Relay describes one output relay by number and description, and Note uses it to tie an entry to
 * a relay. The Num setter keeps numbers between 1 and MAX_RELAY_NUMBER, a value read from
 * application settings; on bad input it shows a message box and keeps the old value. A new relay
 * still starts at 0, because the constructor writes the field directly. Equals compares number and
 * name, and CopyTo backs Clone.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

/// <summary>Для привязки записи к конкретному реле</summary>
[XmlRootAttribute("Relay", IsNullable = true)]
public class Relay : IEquatable<Relay>
{
    /// <summary>Максимальный номер реле</summary>
    public static int MAX_RELAY_NUMBER = WeekSchedulerLoader.Properties.Settings.Default.MAX_RELAY_NUMBER;
    /// <summary>Максимальный размер названия реле</summary>
    public static int MAX_RELAY_DESCR_NAME_SIZE = WeekSchedulerLoader.Properties.Settings.Default.MAX_RELAY_DESCR_NAME_SIZE;

    byte num;
    string name;

    /// <summary>Конструктор</summary>
    public Relay()
    {
        InitRelay("");
    }

    /// <summary>Номер реле</summary>
    [XmlElement]
    public byte Num 
    {
        get { return num; }
        set 
        {
            // With MAX_RELAY_NUMBER at 8, for example, 9 is refused and the number stays as it
            // was. Because the value is a byte, no input above 255 can reach this check.
            if (value > MAX_RELAY_NUMBER)
            {
                MessageBox.Show("Номер реле не должен превышать " + MAX_RELAY_NUMBER, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (value == 0)
            {
                MessageBox.Show("Номер реле не должен быть нулевым", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.num = value;
        }
    }

    /// <summary>Описание</summary>
    [XmlElement]
    public string Name 
    {
        get { return name; }
        set { this.name = value; }
    }

    /// <summary>Клонирование</summary>
    /// <returns></returns>
    public object Clone()
    {
        return CopyTo(new Relay());
    }

    /// <summary>Получение кода объекта</summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>Сравнение с другим объектом</summary>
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

        Relay realObj = (Relay)obj;

        return Equals(realObj);
    }

    /// <summary>Сравнение</summary>
    /// <param name="cmpObj">Объект-источник</param>
    /// <returns>Успешность</returns>
    public bool Equals(Relay cmpObj)
    {
        if (cmpObj == null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, cmpObj))
        {
            return true;
        }

        if (this.num != cmpObj.num) return false;
        // string.Compare is culture-aware and case-sensitive here, and two nulls count as equal.
        if (string.Compare(this.name, cmpObj.name) != 0) return false;

        return true;
    }

    /// <summary>Форматирование записи реле</summary>
    /// <param name="relay">Объект</param>
    /// <returns>Отформатированная строка</returns>
    public static string GetRelayDescr(Relay relay)
    {
        // A relay numbered 3 and named Pump gives "Реле №3 (Pump)"; a null name leaves the
        // parentheses empty.
        return relay == null ? "Не назначено" : "Реле №" + relay.num + " (" + relay.name + ")";
    }

    /// <summary>Инициализация реле</summary>
    private void InitRelay(string name)
    {
        this.num = 0;
        this.name = name;
    }

    /// <summary>Копирование полей</summary>
    /// <param name="target">Назначение</param>
    /// <returns>Результат</returns>
    protected virtual Relay CopyTo(Relay target)
    {
        // Both fields are copied directly, bypassing the Num checks, so a clone of a new relay
        // keeps number 0.
        target.num = this.num;
        target.name = this.name;
        return target;
    }

}
