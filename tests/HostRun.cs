using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeachFlags;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BeachFlags.Tests
{
	// A run of the program in its own empty folder: the host's scenes, frame loop and commands.
	public sealed class HostRun : IDisposable
	{
		public readonly string Folder;
		public readonly List<string> Log = new List<string>();
		readonly string oldFolder;

		public HostRun()
		{
			oldFolder = Directory.GetCurrentDirectory();
			// A new folder each run, so no save written by one test is seen by another.
			Folder = Path.Combine(Path.GetTempPath(), "beachflags-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			// Relative paths now resolve into the run's folder; Dispose puts the old directory
			// back.
			Directory.SetCurrentDirectory(Folder);
		}

		// Starts the program (again, on the same folder): the first scene, as Program does.
		public void Start(bool japanese = false)
		{
			// Engine state from an earlier Start is dropped; only the files in the folder carry
			// over.
			Engine.Reset();
			// Cleared before hooking, so Log holds only this start's lines.
			Log.Clear();
			Engine.Log = Log.Add;
			if (japanese) {
				// Set after Engine.Reset and before Program.Start, so the program starts in
				// Japanese.
				Application.systemLanguage = SystemLanguage.Japanese;
			}
			Program.Start();
		}

		// Typed input, one command a line.
		public void Type(params string[] lines)
		{
			foreach (string line in lines) {
				// The command is the failure message, so a failing line names itself.
				Assert.True(Commands.Run(line), line);
			}
		}

		public bool Logged(string text)
		{
			return Log.Any(l => l.Contains(text));
		}

		// How many log lines are exactly line.
		public int Count(string line)
		{
			return Log.Count(l => l == line);
		}

		public static bool Shown(string path)
		{
			return GameObject.Find(path) != null;
		}

		public static string SpriteName(string path)
		{
			// Throws NullReferenceException when nothing is found at path.
			return GameObject.Find(path).GetComponent<tk2dSprite>().CurrentSprite.name;
		}

		public static string Text(string path)
		{
			return GameObject.Find(path).GetComponent<tk2dTextMesh>().text;
		}

		public void Dispose()
		{
			Engine.Reset();
			Directory.SetCurrentDirectory(oldFolder);
			try {
				// A folder that cannot be deleted is left behind rather than failing the test.
				Directory.Delete(Folder, true);
			} catch (IOException) {
			}
		}
	}
}
