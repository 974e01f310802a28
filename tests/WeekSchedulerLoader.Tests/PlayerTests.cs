/*
 * Checks that the play button streams a report note's WAV samples to the sound output and that a
 * relay note refuses to play. ALSA is pointed at a raw file through a private HOME, so the bytes
 * written there can be compared with the WAV's data chunk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WeekSchedulerLoader.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void PlayButtonSendsReportNoteSoundToOutput()
        {
            // ALSA reads $HOME/.asoundrc when the first sound opens: it sends the samples to a file.
            string home = Ui.TempDir();
            string output = Path.Combine(home, "out.raw");
            File.WriteAllText(Path.Combine(home, ".asoundrc"),
                "pcm.!default { type file; slave.pcm \"null\"; file \"" + output + "\"; format \"raw\" }\n");
            Environment.SetEnvironmentVariable("HOME", home);
            // 24000 samples at 8000 Hz give three seconds of sound; (i*37)%20000-10000 stays
            // within -10000..9999 and changes on every sample, so a shifted or cut stream would
            // not match.
            short[] samples = Enumerable.Range(0, 24000).Select(i => (short)((i * 37) % 20000 - 10000)).ToArray();
            string wav = Path.Combine(home, "bell.wav");
            // WriteWav returns the whole file; skipping the 44-byte header (RIFF 12, fmt 8+16,
            // data 8) leaves only the 48000 raw little-endian sample bytes that the file output
            // should receive.
            byte[] data = Ui.WriteWav(wav, 8000, samples).Skip(44).ToArray();

            Ui.Run(() =>
            {
                using (FormMain form = Ui.StartMain())
                {
                    Table table = Main.AddTable(form, "Будни");
                    table.AddNote(new Note { Name = "Звонок", TypeOfNote = Note.TYPE_OF_NOTE.RELAY_NOTE });
                    table.AddNote(new Note { Name = "Урок", TypeOfNote = Note.TYPE_OF_NOTE.REPORT_NOTE, reportTrack = wav });
                    DataGridView grid = Ui.Get<DataGridView>(form, "dataGridViewNotes");

                    Main.SelectRows(grid, 0);
                    Main.Click(form, "buttonPlayStop_Click", Ui.Press("OK"));
                    // Row 0 is the relay note: play only shows this message box, and nothing may
                    // reach the output file.
                    Assert.Equal("Данный тип записи не содержит оповещений", Ui.Messages.Single());
                    Assert.False(File.Exists(output));

                    Main.SelectRows(grid, 1);
                    Ui.Call(form, "buttonPlayStop_Click", null, EventArgs.Empty);
                    // ALSA hands on all but the last buffer while playing; the rest follows at exit.
                    for (int i = 0; i < 50 && (!File.Exists(output) || new FileInfo(output).Length < data.Length / 2); i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    // Stopping releases the device, which writes the last buffer; the loop above
                    // waits at most 50 × 100 ms = 5 s for half the data.
                    Ui.Call(form, "buttonStop_Click", null, EventArgs.Empty);
                }
            });

            byte[] played = File.ReadAllBytes(output);
            Assert.True(played.Length >= data.Length / 2, "played " + played.Length);
            // Only a prefix is compared, since playback can be stopped before every buffer has
            // been written.
            Assert.Equal(data.Take(played.Length), played);
        }
    }
}
