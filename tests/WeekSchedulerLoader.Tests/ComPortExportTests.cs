/*
 * Drives the serial-port export of the main window with REPORT_PRESENT switched off. RelayOnly
 * sets that static flag around a started main form, and Export clicks the main export button so
 * its dialog can be answered. One test checks that what a helper script reads from the pseudo
 * terminal equals the folder export's table files, each preceded by its name. The other checks
 * that a port which cannot be opened leaves the dialog open and the remembered port unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    /// <summary>
    /// The relay-only layout (REPORT_PRESENT = False) with the serial device stand-in of stubs/;
    /// the run preloads stubs' libptyioctl.so so that Mono can open its pseudo terminal.
    /// </summary>
    public class ComPortExportTests
    {
        /// <summary>
        /// The flag is static and shared by every test in the process, so it is restored in finally
        /// even when a step fails.
        /// </summary>
        static void RelayOnly(Action<FormMain> steps)
        {
            Ui.Run(() =>
            {
                Ui.SetStatic(typeof(FormMain), "REPORT_PRESENT", false);
                try
                {
                    using (FormMain form = Ui.StartMain()) steps(form);
                }
                finally
                {
                    Ui.SetStatic(typeof(FormMain), "REPORT_PRESENT", true);
                }
            });
        }

        /// <summary>
        /// In this layout the button named buttonExportPrgToDir opens FormExportThroughCOM_Port,
        /// and steps answers that dialog.
        /// </summary>
        static void Export(FormMain form, Action<FormExportThroughCOM_Port> steps)
        {
            Main.Click(form, "buttonExportPrgToDir_Click", Ui.On(steps));
        }

        [Fact]
        public void ScheduleSentThroughPortEqualsFolderExport()
        {
            string dir = Ui.TempDir();
            string port = Path.Combine(dir, "ttyS9");
            string received = Path.Combine(dir, "received.txt");
            // The script gets the port path to create and the file into which it writes what it
            // receives.
            Process device = Process.Start(Path.Combine(Main.RepoDir(), "stubs", "serial_device.sh"), port + " " + received);
            // Waits at most 50 × 100 ms = 5 s for the script to create the port.
            for (int i = 0; i < 50 && !File.Exists(port); i++) System.Threading.Thread.Sleep(100);

            RelayOnly(form =>
            {
                {
                    Assert.Equal("Экспорт через COM-порт", Ui.Get<Button>(form, "buttonExportPrgToDir").Text);
                    Table weekdays = Main.AddTable(form, "Будни");
                    Main.AddRelayNote(weekdays, form);
                    Table weekend = Main.AddTable(form, "Выходные");
                    Note light = Main.AddRelayNote(weekend, form);
                    light.Name = "Свет";
                    light.TimeOff = new TimeSpan(21, 30, 0);
                    // Assigning a second table to weekTables slot 5 makes the export include 2.csv
                    // as well as 1.csv.
                    Ui.Get<Project>(form, "currProject").weekTables[5] = weekend;

                    Export(form, dialog =>
                    {
                        Ui.Get<ComboBox>(dialog, "comboBoxCOM_Port").Text = port;
                        Ui.Dialogs(() => Ui.Get<Button>(dialog, "buttonExport").PerformClick(), Ui.Press("OK"));
                        Assert.Equal("Экспорт данных через порт " + port + " прошел успешно", Ui.Messages.Single());
                    });
                    // After a successful send, the main form remembers the port it used.
                    Assert.Equal(port, Ui.Get<string>(form, "COM_Port"));

                    // A folder export of the same project, with false as its second argument,
                    // writes the reference files that the port data must match.
                    Ui.Dialogs(() => Ui.Call(form, "ExportToDir", dir + "/", false), Ui.Press("OK"));
                }
            });

            // The expected stream is each file's name, a newline and then its full text, in this
            // fixed order.
            string expected = string.Concat(new[] { "tableStr.csv", "weektables.csv", "1.csv", "2.csv" }
                .Select(name => name + Environment.NewLine + File.ReadAllText(Path.Combine(dir, "tables", name))));
            Assert.Contains("Свет;8;0;0;21;30;0;1;1;", expected);
            // Polls for up to 5 s, because the script may still be writing when the dialog reports
            // success.
            for (int i = 0; i < 50 && File.ReadAllText(received, Encoding.Default) != expected; i++) System.Threading.Thread.Sleep(100);
            // Killed before the final assert, so a mismatch does not leave the script running.
            device.Kill();
            Assert.Equal(expected, File.ReadAllText(received, Encoding.Default));
        }

        [Fact]
        public void PortThatCannotBeOpenedKeepsDialogOpen()
        {
            RelayOnly(form =>
            {
                {
                    Main.AddRelayNote(Main.AddTable(form, "Будни"), form);
                    string remembered = Ui.Get<string>(form, "COM_Port");
                    bool open = false;

                    Export(form, dialog =>
                    {
                        Ui.Get<ComboBox>(dialog, "comboBoxCOM_Port").Text = "/nonexistent/ttyS42";
                        Ui.Dialogs(() => Ui.Get<Button>(dialog, "buttonExport").PerformClick(), Ui.Press("OK"));
                        // Visible is read before Cancel closes the dialog, showing that the failed
                        // send did not close it.
                        open = dialog.Visible;
                        Ui.Get<Button>(dialog, "buttonCancel").PerformClick();
                    });

                    Assert.True(open);
                    Assert.DoesNotContain("успешно", Ui.Messages.Single());
                    // A failed send must not overwrite the remembered port.
                    Assert.Equal(remembered, Ui.Get<string>(form, "COM_Port"));
                }
            });
        }
    }
}
