/*
 * Runs a small dialog for naming a new table or renaming an existing one. The caller sets tables,
 * editMode and optionally TableName, shows the form, then reads dialogResult and TableName after
 * it closes. On Create, the typed text is trimmed and cut to Table.MAX_TABLE_NAME_SIZE, then
 * rejected if it is empty or matches a table already in the list. dialogResult stays Cancel unless
 * a new, unique name is accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using WeekSchedulerLoader;

public partial class FormAddTable : Form
{
    private string lastTableName;
    private string tableName;

    public DialogResult dialogResult;
    public BindingList<Table> tables;
    public bool editMode;

    /// <summary>
    /// Setting this before showing the form fills the text box and, in edit mode, records the name
    /// that counts as unchanged.
    /// </summary>
    public string TableName
    {
        get
        {
            return this.tableName;
        }
        set
        {
            this.tableName = value;
            this.lastTableName = value;
        }
    }

	public FormAddTable()
    {
        InitializeComponent();
        this.labelGiveNameForTable.Text = "Название таблицы (символов не более " + Table.MAX_TABLE_NAME_SIZE.ToString() + ")";
        this.textBoxRestSymbols.Text = Table.MAX_TABLE_NAME_SIZE.ToString();
        this.dialogResult = DialogResult.Cancel;
    }

    private void FormAddTable_Load(object sender, EventArgs e)
    {
        if (this.editMode == true)
        {
            this.Text = "Редактировать таблицу";
            this.buttonCreate.Text = "Сохранить";
        }

        if (this.tableName != null)
        {
            this.textBoxTableName.Text = this.tableName;
        }
    }

    private void textBoxTableName_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.ValidateTableName(this.textBoxTableName.Text);
        }
    }

    private void buttonCreate_Click(object sender, EventArgs e)
    {
        this.ValidateTableName(this.textBoxTableName.Text);

        if ((this.tableName == null) || (this.tableName == ""))
        {
            MessageBox.Show("Пустое название для таблицы не допустимо", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // In edit mode an unchanged name closes the dialog as Cancel, which also stops the table
        // from matching itself in the duplicate check below.
        if ((this.editMode == true) && (this.tableName.Equals(this.lastTableName)))
        {
            this.dialogResult = DialogResult.Cancel;
            this.Close();
            return;
        }

        // проверяем дубликат таблиц
        foreach (Table table in this.tables)
        {
            // The comparison is ordinal and case-sensitive, so two names that differ only in case
            // both pass.
            if (table.Name.Equals(this.tableName))
            {
                MessageBox.Show("Таблица с таким именем уже существует", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        this.dialogResult = DialogResult.OK;
        this.Close();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void textBoxTableName_TextChanged(object sender, EventArgs e)
    {
        TextBox textBox = (TextBox)sender;
        // Example: with a maximum of 20 and 25 characters typed, this is -5, which is shown as 0.
        int restSymbols = Table.MAX_TABLE_NAME_SIZE - textBox.Text.Length;
        if (restSymbols < 0)
            restSymbols = 0;
        this.textBoxRestSymbols.Text = restSymbols.ToString();
    }

    private void ValidateTableName(string tableName)
    {
        // Only the field is set here, not the property, so lastTableName keeps the original name.
        // The text box is rewritten only when the name is truncated.
        tableName = tableName.Trim();

        if (tableName.Length > Table.MAX_TABLE_NAME_SIZE)
        {
            tableName = tableName.Remove(Table.MAX_TABLE_NAME_SIZE);
            this.textBoxTableName.Text = tableName;
        }

        this.tableName = tableName;
    }
}
