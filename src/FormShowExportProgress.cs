/*
 * Export progress window with a public read-only text box and a stop button. Closing is refused
 * with a notice until the stop button sets the public stopExporting flag; after that, the form
 * closes normally.
 */
using System;
using System.Windows.Forms;

public partial class FormShowExportProgress : Form
{

    public bool stopExporting;

    public FormShowExportProgress()
    {
        InitializeComponent();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void buttonStop_Click(object sender, EventArgs e)
    {
        this.stopExporting = true;
    }

    private void FormShowExportProgress_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (!this.stopExporting)
        {
            MessageBox.Show("Дождитесь окончания экспорта, " + Environment.NewLine + "либо прервите экспорт кнопкой \"Прервать экспорт\"", "Уведомление", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Cancelling the event keeps the window open.
            e.Cancel = true;
        }
    }



}
