// Part of the small working replacement of the workspace server: it runs the DATA step subset
// that the exports write, and nothing more: options; data name[(options)]; infile datalines
// [dsd]; length; label; input (list input, $, the / pointer, column ranges); datalines, ended by
// a line holding a semicolon; set (data sets concatenated); merge (one-to-one); run, or the next
// data statement. One-level names are in WORK. The log gets a NOTE for each data set written and
// an ERROR for whatever it can't run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WorkspaceServer
{
	public class DataStep
	{
		private class Item
		{
			public Variable Var;
			public int First, Last;
		}

		private readonly ServerWorkspace workspace;
		private readonly List<string> log;
		private readonly Action stepError;

		private bool inStep, failed, dsd, merge;
		private string output;
		private List<Variable> vars;
		private Dictionary<string, string> labels;
		private List<Item> input;
		private List<string> data, sources;

		public DataStep(ServerWorkspace workspace, List<string> log, Action stepError)
		{
			this.workspace = workspace;
			this.log = log;
			this.stepError = stepError;
		}

		/// <summary>Splits the program into statements; the lines after datalines are data.</summary>
		public void Run(string program)
		{
			string[] lines = program.Replace("\r\n", "\n").Split('\n');
			StringBuilder statement = new StringBuilder();
			char quote = '\0';
			for (int li = 0; li < lines.Length; li++)
			{
				foreach (char c in lines[li])
				{
					if (quote != '\0') { if (c == quote) quote = '\0'; }
					else if (c == '\'' || c == '"') quote = c;
					else if (c == ';')
					{
						string text = statement.ToString().Trim();
						statement.Clear();
						// Only datalines, cards and lines start data in this stub; datalines4 and
						// cards4, which SAS ends at a line of four semicolons, fall through to
						// Statement and log an ERROR.
						if (Regex.IsMatch(text, @"^(datalines|cards|lines)$", RegexOptions.IgnoreCase))
						{
							int end = li + 1;
							while (end < lines.Length && lines[end].IndexOf(';') < 0) end++;
							data = lines.Skip(li + 1).Take(end - li - 1).ToList();
							li = end - 1;
							break;
						}
						Statement(text);
						continue;
					}
					statement.Append(c);
				}
				statement.Append(' ');
			}
			if (inStep) RunStep();
		}

		private void Statement(string text)
		{
			string keyword = Regex.Match(text, @"^\w*").Value.ToLower();
			string rest = text.Substring(keyword.Length).Trim();
			// An options statement is dropped without effect, while SAS applies it. Any keyword
			// not handled below, such as proc, by, keep or format, logs an ERROR and fails the
			// step, where SAS would run it.
			if (keyword == "" || keyword == "options") return;
			if (keyword == "data")
			{
				if (inStep) RunStep();
				inStep = true;
				failed = dsd = merge = false;
				output = Regex.Match(rest, @"^[^\s(]*").Value;
				vars = new List<Variable>();
				labels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				input = null;
				data = sources = null;
			}
			else if (!inStep) Error("Statement is not valid or it is used out of proper order: " + text);
			else if (keyword == "run") RunStep();
			else if (keyword == "infile") dsd = Regex.IsMatch(rest, @"\bdsd\b", RegexOptions.IgnoreCase);
			else if (keyword == "length") Length(Tokens(rest));
			else if (keyword == "label")
				foreach (Match m in Regex.Matches(rest, @"(\w+)\s*=\s*(['""])(.*?)\2"))
					labels[m.Groups[1].Value] = m.Groups[3].Value;
			else if (keyword == "input") Input(Tokens(rest));
			else if (keyword == "set" || keyword == "merge")
			{
				sources = Tokens(rest);
				merge = keyword == "merge";
			}
			else Error("Statement is not valid or it is used out of proper order: " + text);
		}

		private static List<string> Tokens(string text)
		{
			return Regex.Matches(text, @"\$|/|-|[^\s$/\-]+").Cast<Match>().Select(m => m.Value).ToList();
		}

		private Variable Define(string name, bool character, int length)
		{
			Variable v = vars.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (v == null) vars.Add(v = new Variable { Name = name, IsCharacter = character, Length = length });
			return v;
		}

		private static bool IsNumber(List<string> tokens, int i)
		{
			return i < tokens.Count && tokens[i].All(char.IsDigit);
		}

		private void Length(List<string> tokens)
		{
			for (int i = 0; i < tokens.Count; i++)
			{
				bool character = i + 1 < tokens.Count && tokens[i + 1] == "$";
				int at = character ? i + 2 : i + 1;
				int length = IsNumber(tokens, at) ? int.Parse(tokens[at]) : 8;
				Variable v = Define(tokens[i], character, length);
				v.IsCharacter = character;
				v.Length = length;
				i = IsNumber(tokens, at) ? at : at - 1;
			}
		}

		/// <summary>Items in order; a null item is the / pointer, First > 0 a column range.</summary>
		private void Input(List<string> tokens)
		{
			input = new List<Item>();
			for (int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i] == "/") { input.Add(null); continue; }
				bool character = i + 1 < tokens.Count && tokens[i + 1] == "$";
				int at = character ? i + 2 : i + 1;
				Item item = new Item();
				if (IsNumber(tokens, at))
				{
					item.First = item.Last = int.Parse(tokens[at]);
					if (at + 2 < tokens.Count && tokens[at + 1] == "-" && IsNumber(tokens, at + 2))
						item.Last = int.Parse(tokens[at += 2]);
				}
				else at--;
				item.Var = Define(tokens[i], character, item.First > 0 ? item.Last - item.First + 1 : 8);
				if (character) item.Var.IsCharacter = true;
				input.Add(item);
				i = at;
			}
		}

		private void Error(string message)
		{
			log.Add("ERROR: " + message);
			failed = true;
		}

		/// <summary>The file of a one- or two-level data set name, or null when its library is not assigned.</summary>
		private string FileOf(string name, out string full)
		{
			string[] parts = name.Split('.');
			string library = parts.Length > 1 ? parts[0] : "WORK";
			full = (library + "." + parts.Last()).ToUpper();
			string folder = workspace.LibraryFolder(library);
			if (folder == null)
			{
				Error("Libref " + library.ToUpper() + " is not assigned.");
				return null;
			}
			return Path.Combine(folder, parts.Last().ToLower() + ".sas7bdat");
		}

		private void RunStep()
		{
			inStep = false;
			DataSetFile result = new DataSetFile();
			if (!failed)
			{
				try
				{
					if (sources != null) Combine(result);
					else if (input != null) Read(result);
					else result.Observations.Add(new object[0]);
				}
				catch (Exception e)
				{
					Error(e.Message);
				}
			}
			string full = null;
			string file = failed ? null : FileOf(output, out full);
			if (file == null)
			{
				log.Add("NOTE: The SAS System stopped processing this step because of errors.");
				stepError();
				return;
			}
			foreach (Variable v in result.Variables)
				if (labels.ContainsKey(v.Name)) v.Label = labels[v.Name];
			result.Write(file);
			log.Add("NOTE: The data set " + full + " has " + result.Observations.Count + " observations and " + result.Variables.Count + " variables.");
		}

		/// <summary>set: the data sets one after the other; merge: observation by observation.</summary>
		private void Combine(DataSetFile result)
		{
			List<DataSetFile> sets = new List<DataSetFile>();
			foreach (string name in sources)
			{
				string full, file = FileOf(name, out full);
				if (file == null) return;
				if (!File.Exists(file))
				{
					Error("File " + full + ".DATA does not exist.");
					return;
				}
				sets.Add(DataSetFile.Read(file));
			}
			foreach (Variable v in sets.SelectMany(s => s.Variables))
			{
				int index = result.IndexOf(v.Name);
				if (index < 0) result.Variables.Add(v);
				else if (result.Variables[index].IsCharacter != v.IsCharacter)
				{
					Error("Variable " + v.Name + " has been defined as both character and numeric.");
					return;
				}
			}
			if (merge)
				for (int i = 0; i < sets.Max(s => s.Observations.Count); i++)
					result.Observations.Add(Observation(result, sets, i));
			else
				foreach (DataSetFile set in sets)
					for (int i = 0; i < set.Observations.Count; i++)
						result.Observations.Add(Observation(result, new[] { set }, i));
		}

		/// <summary>Observation i of each data set that has one, the later ones winning.</summary>
		private static object[] Observation(DataSetFile result, IEnumerable<DataSetFile> sets, int i)
		{
			object[] obs = result.Variables.Select(v => v.IsCharacter ? "" : (object)null).ToArray();
			foreach (DataSetFile from in sets)
				if (i < from.Observations.Count)
					for (int k = 0; k < from.Variables.Count; k++)
						obs[result.IndexOf(from.Variables[k].Name)] = from.Observations[i][k];
			return obs;
		}

		/// <summary>Reads the data lines with the input statement, one observation at a time.</summary>
		private void Read(DataSetFile result)
		{
			result.Variables.AddRange(vars);
			List<string> lines = data ?? new List<string>();
			int line = 0;
			while (line < lines.Count)
			{
				object[] obs = new object[vars.Count];
				List<string> fields = null;
				foreach (Item item in input)
				{
					if (item == null)
					{
						if (++line >= lines.Count)
						{
							log.Add("NOTE: LOST CARD.");
							return;
						}
						fields = null;
						continue;
					}
					string text = lines[line], raw;
					if (item.First > 0)
						raw = text.Length < item.First ? "" : text.Substring(item.First - 1, Math.Min(item.Last, text.Length) - item.First + 1);
					else
					{
						if (fields == null) fields = dsd ? Delimited(text) : text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
						raw = fields.Count > 0 ? fields[0] : "";
						if (fields.Count > 0) fields.RemoveAt(0);
					}
					raw = raw.Trim();
					int index = vars.IndexOf(item.Var);
					if (item.Var.IsCharacter)
						obs[index] = raw.Length > item.Var.Length ? raw.Substring(0, item.Var.Length) : raw;
					else
					{
						double number;
						if (double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) obs[index] = number;
						else if (raw != "" && raw != ".") log.Add("NOTE: Invalid data for " + item.Var.Name + " in line " + (line + 1) + ".");
					}
				}
				for (int k = 0; k < vars.Count; k++)
					if (obs[k] == null && vars[k].IsCharacter) obs[k] = "";
				result.Observations.Add(obs);
				line++;
			}
		}

		/// <summary>dsd: values split at commas; a value in double quotes may hold commas.</summary>
		private static List<string> Delimited(string text)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"' && quoted && i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
				else if (c == '"') quoted = !quoted;
				else if (c == ',' && !quoted)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else field.Append(c);
			}
			fields.Add(field.ToString());
			return fields;
		}
	}
}
