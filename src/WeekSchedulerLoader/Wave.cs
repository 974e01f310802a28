/*
 * Provides static helpers that read and rewrite the header of a PCM WAV file at fixed byte
 * offsets. GetChunkSize reads the fmt chunk size at offset 16. A size of 16 means a 44-byte header
 * and a size of 18 means a 46-byte header, and both CheckWavFileHeader and CopiedWithConvHeadTo44
 * branch on this value before anything else. CheckWavFileHeader checks chunk IDs, audio format,
 * sample rate, channel count and sample width, showing a message box for each rejection.
 * CopiedWithConvHeadTo44 shrinks a 46-byte header to 44 bytes while copying the samples, and
 * GetWavTrackLenght computes a duration in seconds. Exceptions thrown inside their try blocks go
 * to ShowExeption and become false or 0.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WeekSchedulerLoader
{
    class Wave
    {
        public static uint GetChunkSize(string filePath)
        {
            uint ret = 0;

            // Opening a missing or locked file throws here, and nothing in this method catches it.
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader binaryReader = new BinaryReader(fileStream);
                //ANSI ASCII
                byte[] buffer = new byte[4];//RIFF  WAVE  fmt 

                // Offset 16 is the fmt chunk size field, which follows "RIFF", the RIFF size,
                // "WAVE" and "fmt ". If the file is shorter, the unread buffer bytes stay zero.
                fileStream.Seek(16, SeekOrigin.Begin);
                fileStream.Read(buffer, 0, buffer.Length);

                binaryReader.Close();
                ret = BitConverter.ToUInt32(buffer, 0);
            }

            return ret;
        }

        public static bool CopiedWithConvHeadTo44(string srcPath, string dstPath)
        {
            // Only an 18-byte fmt chunk needs conversion; any other size returns false without
            // touching dstPath.
            if (GetChunkSize(srcPath) != 18)
                return false;

            FileStream srcFileStream = File.Open(srcPath, FileMode.Open, FileAccess.Read);
            BinaryReader srcBinaryReader = new BinaryReader(srcFileStream);
            //ANSI ASCII
            byte[] rbuffer;
            byte[] wbuffer;
            try
            {
                // After this read the source stream is positioned at the first byte after the
                // 46-byte header, which is where the data copy below starts.
                rbuffer = srcBinaryReader.ReadBytes(46);

                // Both names refer to the same array, so the header is edited in place.
                wbuffer = rbuffer;

                // Setting the low byte is enough: the stored value was 18, so its upper three
                // bytes are already zero.
                wbuffer[16] = 16;      //#16-#19 : Chunk Size
                // The RIFF size at 4 shrinks by the two fmt bytes dropped.
                BitConverter.GetBytes(BitConverter.ToUInt32(rbuffer, 4) - 2).CopyTo(wbuffer, 4);
                // Moves "data" from offset 38 to 36 and the data size from 42 to 40. Each byte is
                // read before it is overwritten, because every read index is two above its write
                // index.
                byte k = 0;
                for (k = 0; k < 4; k++)
                {
                    wbuffer[36 + k] = rbuffer[38 + k];
                }
                for (k = 0; k < 4; k++)
                {
                    wbuffer[40 + k] = rbuffer[42 + k];
                }

                using (FileStream dstFileStream = File.Open(dstPath, FileMode.Create, FileAccess.ReadWrite))
                {
                    BinaryWriter dstBinaryWriter = new BinaryWriter(dstFileStream);
                    dstBinaryWriter.Write(wbuffer, 0, 44);

                    dstFileStream.Seek(44, SeekOrigin.Begin); //определяем позицию в выходном потоке равную 44 - после заголовка
                    
                    byte[] buf = new byte[4096];
                    int i = 4096;
                    // The loop stops after the first read shorter than the buffer. If the
                    // remaining length is an exact multiple of 4096, a final read returns 0 and
                    // writes nothing.
                    while (i == 4096) //читаем и пишем пока не кончится файл
                    {
                        i = srcFileStream.Read(buf, 0, buf.Length); //читаем блок из входного потока
                        dstFileStream.Write(buf, 0, i);           //выходной поток = блок из входного потока
                    }
                }
            }
            catch (Exception exp)
            {
                ShowExeption(exp);
                return false;
            }
            finally
            {
                if (srcFileStream != null)
                    srcFileStream.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Returns false after a message box for any rejection, a fmt size other than 16 or 18
        /// included.
        /// </summary>
        public static bool CheckWavFileHeader(string filePath)
        {
            // GetChunkSize and File.Open run before the try, so any exception they throw reaches
            // the caller instead of ShowExeption.
            uint chunkSize = Wave.GetChunkSize(filePath);
            FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                switch (chunkSize)
                {
                    case 16:
                    case 18:
                        break;
                    default:
                        throw new Exception("Неверный формат wav файла (chunkSize = " + chunkSize.ToString() + ")");
                }

                BinaryReader binaryReader = new BinaryReader(fileStream);
                string filename = Path.GetFileNameWithoutExtension(filePath);
                //ANSI ASCII
                byte[] buffer = new byte[5];//RIFF  WAVE  fmt 
                fileStream.Read(buffer, 0, 4);
                if (String.Compare(Encoding.ASCII.GetString(buffer), "RIFF") != 0)
                {
                    throw new Exception("Неверный формат wav файла (wrong RIFF Chunk ID");
                }
                // "WAVE" sits at offset 8, and "fmt " follows it directly at offset 12.
                fileStream.Seek(8, SeekOrigin.Begin);
                fileStream.Read(buffer, 0, 4);
                if (String.Compare(Encoding.ASCII.GetString(buffer), "WAVE") != 0)
                {
                    throw new Exception("Неверный формат wav файла (wrong WAVE ID");
                }

                fileStream.Read(buffer, 0, 4);
                if (String.Compare(Encoding.ASCII.GetString(buffer), "fmt ") != 0)
                {
                    throw new Exception("Неверный формат wav файла (wrong fmt ID");
                }
                fileStream.Seek(20, SeekOrigin.Begin);
                Array.Clear(buffer, 0, buffer.Length);
                fileStream.Read(buffer, 0, buffer.Length);
                // Reads the audio format field at offset 20; only 1, plain PCM, is accepted.
                int audioFormat = BitConverter.ToUInt16(buffer, 0);
                if (audioFormat != 1)
                {
                    throw new Exception("Неверный формат wav файла (wrong Audio format ID");
                }


                // The extra two fmt bytes push the "data" ID from offset 36 to offset 38.
                switch (chunkSize)
                {
                    case 16:
                        fileStream.Seek(36, SeekOrigin.Begin); 
                        break;
                    case 18:
                        fileStream.Seek(38, SeekOrigin.Begin);   
                        break;
                    default:
                        break;
                }
                Array.Clear(buffer, 0, buffer.Length);
                fileStream.Read(buffer, 0, 4);
                if (String.Compare(Encoding.ASCII.GetString(buffer), "data") != 0)
                {
                    throw new Exception("Неверный формат wav файла (wrong data ID");
                }
                fileStream.Seek(0, SeekOrigin.Begin);
				byte[] headBuffer;
                switch (chunkSize)
                {
                    case 16:
                        headBuffer = binaryReader.ReadBytes(44);
                        break;
                    case 18:
                        headBuffer = binaryReader.ReadBytes(46);
                        break;
                    default:
                        throw new Exception("Неверный формат wav файла (chunkSize = " + chunkSize.ToString() + ")");
                }

                int sampleRate = 0;
                // Only the low two bytes of the little-endian rate field are used, which holds
                // every accepted rate. For 44100 (0xAC44), byte 24 is 0x44 and byte 25 is 0xAC.
                sampleRate = (headBuffer[25] << 8) + headBuffer[24];
                if (sampleRate != 48000 &&
                   sampleRate != 44100 &&
                   sampleRate != 32000 &&
                   sampleRate != 22050 &&
                   sampleRate != 16000 &&
                   sampleRate != 11025 &&
                   sampleRate != 8000 &&
                   sampleRate != 6000
                   )
                {
                    MessageBox.Show("Частота дискретизации Файла \"" + filename + "\"" + Environment.NewLine +
                            "не поддерживается." + "\nПоддерживаемые частоты, Гц: 6000, 8000, 11025, 16000, 22050, 32000, 44100, 48000.",
                            "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                int numChanels = 0;
                // Only the low byte of the channel count field is read; 1 means mono and 2 means
                // stereo.
                numChanels = headBuffer[22];
                if (numChanels == 0 || numChanels > 2)
                {
                    MessageBox.Show("Число каналов Файла \"" + filename + "\"" + Environment.NewLine +
                            "не поддерживается" + "\nЧисло каналов: моно или стерео.",
                            "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                int bitsPerSample = 0;
                // Divides the byte rate by rate × channels to get bytes per sample. For 44100 Hz
                // stereo 16-bit: 176400 / (44100 × 2) = 2, which maps to 16 bits. The rate and
                // channel checks above keep the divisor nonzero.
                bitsPerSample = (((headBuffer[30] << 16) + (headBuffer[29] << 8) + headBuffer[28])) / (sampleRate * numChanels);
                if (bitsPerSample == 1)
                {
                    bitsPerSample = 8;
                }
                else if (bitsPerSample == 2)
                {
                    bitsPerSample = 16;
                }
                else
                {
                    MessageBox.Show("Разрядность Файла \"" + filename + "\"" + Environment.NewLine +
                           "не поддерживается" + "\nПоддерживаемые разрядности, бит: 8 и 16.",
                           "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception exp)
            {
                ShowExeption(exp);
                return false;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Dispose();
            }
            return true;
        }
        public static double GetWavTrackLenght(string filePath)
        {
            // Unlike CheckWavFileHeader, this method assumes the 44-byte layout at every offset.
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                BinaryReader binaryReader = new BinaryReader(fileStream);
                try
                {
                    byte[] headBuffer = binaryReader.ReadBytes(44);

                    string str = Encoding.ASCII.GetString(headBuffer);
                    // Keeps characters 0..39, drops 15..35, then drops the size field at 4..7.
                    // What remains is "RIFF", "WAVEfmt" and the four-character ID at offset 36. A
                    // file shorter than 40 bytes makes Remove throw, and the catch then returns 0.
                    str = str.Remove(40);
                    str = str.Remove(15, 21);
                    str = str.Remove(4, 4);

                    if (str != "RIFFWAVEfmtdata" && str != "RIFFWAVEfmtfact")
                    {
                        return 0;
                    }

                    int sampleRate = 0;
                    sampleRate = (headBuffer[25] << 8) + headBuffer[24];
                    // Checks a range rather than the exact list that CheckWavFileHeader accepts.
                    if (sampleRate < 6000 || sampleRate > 48000)
                    {
                        return 0;
                    }

                    int numChanels = 0;
                    numChanels = headBuffer[22];
                    if (numChanels == 0 || numChanels > 2)
                    {
                        return 0;
                    }

                    int bitsPerSample = 0;
                    // Same bytes-per-sample calculation as in CheckWavFileHeader; only 1 or 2
                    // passes.
                    bitsPerSample = (((headBuffer[30] << 16) + (headBuffer[29] << 8) + headBuffer[28])) / (sampleRate * numChanels);
                    if (bitsPerSample == 0)
                    {
                        return 0;
                    }
                    if (bitsPerSample > 2)
                    {
                        return 0;
                    }

                    ulong dataSize = 0;
                    // Assembles the little-endian 32-bit value at offsets 40..43, which is the
                    // data size in the 44-byte layout.
                    dataSize = (ulong)(headBuffer[43] << 24);
                    dataSize += (ulong)(headBuffer[42] << 16);
                    dataSize += (ulong)(headBuffer[41] << 8);
                    dataSize += headBuffer[40];

                    // Returns seconds, computed as data bytes divided by bytes per second. For
                    // example, 441000 bytes of 44100 Hz mono 8-bit audio gives 441000 / 44100 =
                    // 10.
                    return (double)dataSize / (sampleRate * numChanels * bitsPerSample);
                }
                catch (Exception exp)
                {
                    ShowExeption(exp);
                    return 0;
                }
            }
        }

        private static void ShowExeption(Exception e)
        {
            // The message includes the name of the method that threw, taken from TargetSite.
            string msg = "Exception: " + e.Message +
                         "Method: " + e.TargetSite.Name;
            MessageBox.Show(msg, "Неожиданное исключение", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
