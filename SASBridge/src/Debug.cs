/*
 * Logs text lines to a file. The constructor creates the file, or truncates an existing one. Print
 * writes one line, and either Stop closes the writer and then the stream.
 */
using System.IO;

namespace SASBridge
{
    public class Debug
    {
        private FileStream fs = null;
        private StreamWriter sw = null;
        public Debug(string file)
        {
            // FileMode.Create replaces any earlier contents of the file.
            fs = new FileStream(file, FileMode.Create);
            sw = new StreamWriter(fs);	   
        }

        public void Print(string message)
        {
            sw.WriteLine(message);
        }
        public void Stop()
        {
            sw.Close();
            fs.Close();
        }
        public void Stop(string message)
        {
            sw.WriteLine(message);
            sw.Close();
            fs.Close();
        }

    }
}
