// Stand-in for the Scripting runtime's file system object: CreateTextFile gives a text stream
// whose lines are written to a real file.
using System.IO;
using System.Text;

namespace Scripting
{
	public class FileSystemObject
	{
		public TextStream CreateTextFile(string FileName, bool Overwrite, bool Unicode)
		{
			FileStream file = new FileStream(FileName, Overwrite ? FileMode.Create : FileMode.CreateNew);
			return new TextStream(new StreamWriter(file, Unicode ? Encoding.Unicode : new UTF8Encoding(false)));
		}
	}

	public class FileSystemObjectClass : FileSystemObject
	{
	}

	public class TextStream
	{
		private readonly StreamWriter writer;

		internal TextStream(StreamWriter writer)
		{
			this.writer = writer;
		}

		public void WriteLine(string Text)
		{
			writer.WriteLine(Text);
		}

		public void Close()
		{
			writer.Close();
		}
	}
}
