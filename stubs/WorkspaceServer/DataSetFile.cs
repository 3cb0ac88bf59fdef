// Part of the small working replacement of the workspace server: a data set and its file.
// A data set is kept as <member>.sas7bdat in its library's folder, in this replacement's own
// plain text format (not the server's binary format), as the top line of each file says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace WorkspaceServer
{
	public class Variable
	{
		public string Name;
		public bool IsCharacter;
		public int Length;
		public string Label;
	}

	/// <summary>Variables and observations; a value is a string, a double, or null (missing).</summary>
	public class DataSetFile
	{
		private const string Header = "# Data set of the workspace server replacement, plain text: VAR lines (name, type N or C, length, label), then OBS lines; fields are tab-separated with \\t, \\n and \\\\ escaped; . is a missing value";

		public readonly List<Variable> Variables = new List<Variable>();
		public readonly List<object[]> Observations = new List<object[]>();

		public int IndexOf(string name)
		{
			return Variables.FindIndex(v => v.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		public static DataSetFile Read(string path)
		{
			DataSetFile ds = new DataSetFile();
			foreach (string line in File.ReadAllLines(path).Skip(1))
			{
				string[] f = line.Split('\t').Select(Unescape).ToArray();
				if (f[0] == "VAR")
					ds.Variables.Add(new Variable { Name = f[1], IsCharacter = f[2] == "C", Length = int.Parse(f[3]), Label = f[4] });
				else
					ds.Observations.Add(f.Skip(1).Select((v, i) => ds.Variables[i].IsCharacter ? v : v == "." ? null : (object)double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
			}
			return ds;
		}

		public void Write(string path)
		{
			StringBuilder sb = new StringBuilder(Header + "\n");
			foreach (Variable v in Variables)
				sb.Append(string.Join("\t", "VAR", Escape(v.Name), v.IsCharacter ? "C" : "N", v.Length.ToString(), Escape(v.Label ?? ""))).Append('\n');
			foreach (object[] obs in Observations)
				sb.Append("OBS\t").Append(string.Join("\t", obs.Select(o => o == null ? "." : o is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Escape((string)o)))).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
