using System.Diagnostics;
using Mellavia;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Mellavia.Tests
{
	/// <summary>
	/// Runs the game as start.sh does: /Application and /Documents linked, a touch script in. Each game has its own
	/// save folder, mounted over Documents/ for its runs alone.
	/// </summary>
	public sealed class Game
	{
		public static readonly string Root = FindRoot();
		public readonly string Documents = Directory.CreateTempSubdirectory("mellavia-docs").FullName;
		public string Output = "";

		static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string source = "")
		{
			var dir = new DirectoryInfo(File.Exists(source) ? source : AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "Mellavia.slnx"))) dir = dir.Parent;
			return dir.FullName;
		}

		void Link()
		{
			Process.Start("ln", new[] { "-sfn", Path.Combine(Root, "Application"), "/Application" }).WaitForExit();
			Directory.CreateDirectory(Path.Combine(Root, "Documents"));
			Process.Start("ln", new[] { "-sfn", Path.Combine(Root, "Documents"), "/Documents" }).WaitForExit();
		}

		/// <summary>Writes a save with the game's own SaveData before the run.</summary>
		public Game WithSave(Action<SaveSysData> edit)
		{
			Link();
			var data = new SaveData();
			edit(data.save_sys_data);
			SaveData.SaveToBinaryFile(data, Path.Combine(Documents, "savedata.dat"));
			return this;
		}

		/// <summary>The save the game left, read with the game's own loader.</summary>
		public SaveSysData Save
		{
			get { return ((SaveData)SaveData.LoadFromBinaryFile(Path.Combine(Documents, "savedata.dat")))?.save_sys_data; }
		}

		/// <summary>Plays a touch script ("FRAME down|move|up X Y", "FRAME exit") and returns what the program printed.</summary>
		public string Run(string script, string lang = "en_US.UTF-8", int seconds = 240)
		{
			Link();
			string file = Path.Combine(Documents, "..", Path.GetFileName(Documents) + ".touch");
			File.WriteAllText(file, script);
			var info = new ProcessStartInfo("unshare") { RedirectStandardOutput = true, RedirectStandardError = true };
			foreach (var arg in new[] { "-m", "sh", "-c", "mount --bind \"$1\" \"$2\" && exec dotnet \"$3\" \"$4\"", "sh",
				Documents, Path.Combine(Root, "Documents"), typeof(AppMain).Assembly.Location, file })
				info.ArgumentList.Add(arg);
			info.Environment["LANG"] = lang;
			using var p = Process.Start(info);
			var output = p.StandardOutput.ReadToEndAsync();
			var err = p.StandardError.ReadToEndAsync();
			if (!p.WaitForExit(seconds * 1000)) p.Kill(true);
			p.WaitForExit();
			Output = output.Result + err.Result;
			Assert.True(p.HasExited && p.ExitCode == 0, "exit " + (p.HasExited ? p.ExitCode : -1) + "\n" + Output);
			return Output;
		}

		/// <summary>The frames of the trace lines that hold what.</summary>
		public List<int> Frames(string what)
		{
			return Output.Split('\n').Where(l => l.StartsWith("[frame ") && l.Contains(what))
				.Select(l => int.Parse(l[7..l.IndexOf(']')])).ToList();
		}

		/// <summary>The frame of the first trace line that holds what, or -1.</summary>
		public int FrameOf(string what)
		{
			return Frames(what).DefaultIfEmpty(-1).First();
		}
	}
}
