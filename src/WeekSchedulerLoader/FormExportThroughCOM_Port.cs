using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace WeekSchedulerLoader
{
    public partial class FormExportThroughCOM_Port : Form
    {
        /// <summary>
        /// The remembered port on entry; the port the export went through on OK.
        /// </summary>
        public string COM_Port;
        public Project currProject;
        /// <summary>
        /// Stays Cancel unless the export succeeded; callers read this field.
        /// </summary>
        public DialogResult dialogResult;

        public FormExportThroughCOM_Port()
        {
            InitializeComponent();

            dialogResult = DialogResult.Cancel;
        }

        private void FormExportThroughCOM_Port_Load(object sender, EventArgs e)
        {
            comboBoxCOM_Port.Items.AddRange(SerialPort.GetPortNames());
            // The remembered port may not be listed, so it is set as text.
            comboBoxCOM_Port.Text = COM_Port;
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            string portName = comboBoxCOM_Port.Text.Trim();
            if (portName == "")
            {
                MessageBox.Show("Не выбран COM-порт", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                using (SerialPort serialPort = new SerialPort(portName))
                {
                    // The files are sent in the code page the folder export writes them in.
                    serialPort.Encoding = Encoding.Default;
                    serialPort.Open();
                    serialPort.Write(GetScheduleText());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show("Экспорт данных через порт " + portName + " прошел успешно",
                "Уведомление", MessageBoxButtons.OK, MessageBoxIcon.Information);
            COM_Port = portName;
            dialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The files of the tables folder, each as a line with its name followed by its lines:
        /// tableStr.csv, weektables.csv, then N.csv of each table in order.
        /// </summary>
        private string GetScheduleText()
        {
            string text = "tableStr.csv" + Environment.NewLine + currProject.GetTableStrCsv() +
                "weektables.csv" + Environment.NewLine + currProject.GetWeekTablesCsv();

            foreach (Table table in currProject.Tables)
            {
                text += (currProject.Tables.IndexOf(table) + 1).ToString() + ".csv" + Environment.NewLine +
                    currProject.GetNotesCsv(table, note => (ushort)(currProject.sndTrkFiles.IndexOf(note.reportTrack) + 1));
            }
            return text;
        }
    }
}
