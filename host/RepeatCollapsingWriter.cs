// Writes the game's log, folding a line repeated frame after frame into one line and a count.
using System.IO;
using System.Text;

namespace Host
{
	public class RepeatCollapsingWriter : TextWriter
	{
		readonly TextWriter inner;
		string last;
		int repeats;
		public RepeatCollapsingWriter(TextWriter inner) { this.inner = inner; }
		public override Encoding Encoding { get { return inner.Encoding; } }
		public override void Write(char value) { inner.Write(value); }
		public override void WriteLine(string line)
		{
			if (line == last) { repeats++; return; }
			Flush();
			last = line;
			inner.WriteLine(line);
		}
		public override void Flush()
		{
			if (repeats > 0) inner.WriteLine("  (the line above " + repeats + " more times)");
			repeats = 0;
			inner.Flush();
		}
	}
}
