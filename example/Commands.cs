/*
 * Splits one input line into words and runs the first word as a command: wait, mouse moves,
 * clicks, key presses, holds and releases, and trigger enter and leave go to Host, and "screen"
 * prints Host.Draws and the Player's position. A line whose arguments are missing or do not parse
 * is reported on standard error and skipped.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	/// <summary>The player's commands, one a line; each input command runs the frames that carry it.</summary>
	public static class Commands
	{
		public static void Run(string line, TextWriter output)
		{
			// A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
			// "  key   A" gives ["key", "A"] and a blank line gives no words.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			try
			{
				switch (words[0])
				{
					case "wait": Host.Wait(Number(words[1])); break;
					case "mouse": Host.MoveMouse(Number(words[1]), Number(words[2])); break;
					// The optional fourth word is the mouse button, 0 when absent; it is parsed as
					// an integer, not through Number.
					case "click": Host.Click(Number(words[1]), Number(words[2]), words.Length > 3 ? int.Parse(words[3]) : 0); break;
					case "key": Host.Press(Key(words[1])); break;
					case "hold": Host.Hold(Key(words[1])); break;
					case "release": Host.Release(Key(words[1])); break;
					case "enter": Host.Trigger(words[1], true); break;
					case "leave": Host.Trigger(words[1], false); break;
					case "screen":
						foreach (string draw in Host.Draws) output.WriteLine(draw);
						GameObject player = GameObject.Find("Player");
						output.WriteLine(player == null ? "Player: none" : "Player at " + player.transform.position);
						break;
					default: Console.Error.WriteLine("unknown command: " + line); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				// A missing word throws IndexOutOfRangeException, an unparsable number
				// FormatException, and an unknown key name ArgumentException from Enum.Parse.
				Console.Error.WriteLine("bad command: " + line);
			}
		}

		/// <summary>
		/// The invariant culture makes "1.5" read as one and a half whatever the machine's locale
		/// is.
		/// </summary>
		static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Matching ignores case, so "space" and "Space" both give KeyCode.Space.
		/// </summary>
		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
	}
}
