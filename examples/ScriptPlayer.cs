using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Escape10A.Example
{
	/// <summary>
	/// A player reading a scenario script: waits until a line is fully typed out in the window, reads it
	/// (name and text, printed), then taps the window (RenterixScript.TouchFunc, as its button does) or, when
	/// the choice buttons come up, presses one (RenterixScriptSelectButton.OnClick).
	/// </summary>
	public static class ScriptPlayer
	{
		/// <summary>What the window shows now: "name: text" (the window's lines joined), "" when empty.</summary>
		public static string Line(RenterixScript script)
		{
			string text = string.Join("", Array.ConvertAll(script.m_windowText.m_mainText, t => t.text));
			if (text == "" || script.m_nameText.text == "")
			{
				return text;
			}
			return script.m_nameText.text + ": " + text;
		}

		/// <summary>Runs frames until a line other than previous is fully up (printed and returned) or the script stops (null).</summary>
		public static string NextLine(RenterixScript script, string previous = "")
		{
			string line = null;
			Program.RunUntil(() =>
			{
				if (script.IsStop())
				{
					return true;
				}
				string now = Line(script);
				if (now != "" && now != previous && script.m_windowText.IsEnd())
				{
					line = now;
				}
				return line != null;
			}, 6000);
			if (line != null)
			{
				Console.WriteLine("  " + line);
			}
			return line;
		}

		/// <summary>Plays the script that is starting to its end; choices are answered in order from choices.</summary>
		public static List<string> Play(RenterixScript script, params int[] choices)
		{
			Program.RunUntil(() => !script.IsStop());
			List<string> lines = new List<string>();
			string buttons = Buttons(script);
			int answered = 0;
			string line;
			while ((line = NextLine(script, lines.Count > 0 ? lines[lines.Count - 1] : "")) != null)
			{
				lines.Add(line);
				if (Buttons(script) != buttons)
				{
					buttons = Buttons(script);
					int no = choices[answered++];
					Console.WriteLine("  [choice] " + buttons + " -> " + script.m_selectButton.m_buttonText[no].text);
					script.m_selectButton.OnClick(no);
				}
				else
				{
					script.TouchFunc();
				}
			}
			return lines;
		}

		static string Buttons(RenterixScript script)
		{
			return string.Join(" / ", Array.ConvertAll(script.m_selectButton.m_buttonText, t => t.text));
		}
	}
}
