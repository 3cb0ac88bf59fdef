using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Answers the windows a modal run opens, in order, as a user would: a WinForms timer finds the
/// newest visible window in Application.OpenForms (Xvfb has no window manager, so no active form).
/// </summary>
static class Ui
{
	public class Answer
	{
		public Func<Form, bool> Match;
		public Action<Form> Act;
	}

	public static void Run(Action start, params Answer[] answers)
	{
		Queue<Answer> pending = new Queue<Answer>(answers);
		DateTime deadline = DateTime.Now.AddSeconds(20);
		List<Form> seen = new List<Form>();
		Exception failure = null;
		using (Timer timer = new Timer { Interval = 50 })
		{
			timer.Tick += (s, e) =>
			{
				seen.AddRange(Application.OpenForms.Cast<Form>().Where(f => f.Visible).Except(seen).ToList());
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
				if (top != null && DateTime.Now > deadline)
				{ Console.Error.WriteLine("deadline " + top.GetType().Name + " " + top.Text); top.Hide(); }
				if (top == null || pending.Count == 0 || !pending.Peek().Match(top)) return;
				deadline = DateTime.Now.AddSeconds(20);
				Answer answer = pending.Dequeue();
				// Posted, so that the timer ticks again while the answer opens a modal window.
				// A failed assertion is kept and thrown after the run; the window it leaves is hidden.
				top.BeginInvoke((Action)(() =>
				{
					try { answer.Act(top); }
					catch (Exception x) { failure = failure ?? x; top.Hide(); }
				}));
			};
			timer.Start();
			start();
		}
		// Disposed newest first: at exit Mono would finalize them in any order, and an owned one then fails.
		seen.Reverse();
		seen.ForEach(f => f.Dispose());
		if (failure != null) throw failure;
		Assert.Empty(pending);
	}

	public static Answer On<T>(Action<T> act) where T : class
	{
		return new Answer { Match = f => f is T, Act = f => act((T)(object)f) };
	}

	public static Answer Form(string typeName, Action<Form> act)
	{
		return new Answer { Match = f => f.GetType().Name == typeName, Act = act };
	}

	/// <summary>A message box: its text is checked, then the button is clicked.</summary>
	public static Answer Message(string text, string button = "OK")
	{
		return Form("MessageBoxForm", f =>
		{
			Assert.Equal(text, Field(f, "msgbox_text"));
			Click(f, button);
		});
	}

	public static object Field(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (field != null) return field.GetValue(o);
		}
		throw new MissingFieldException(name);
	}

	public static void Raise(Control c, string method, EventArgs e)
	{
		c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
	}

	public static Control C(Form f, string name)
	{
		return f.Controls.Find(name, true).Single();
	}

	public static void Click(Form f, string text)
	{
		Raise(All(f).OfType<Button>().First(b => b.Text == text || b.Name == text), "OnClick", EventArgs.Empty);
	}

	private static IEnumerable<Control> All(Control c)
	{
		return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
	}
}
