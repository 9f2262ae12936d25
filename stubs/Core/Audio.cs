// Stand-in for Sce.PlayStation.Core.Audio: sounds and BGM load nothing and play silently; a missing file is no error.
// Each BGM started writes the trace line "bgm <path>", each sound played "se <path>".
using System;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus { Stopped, Playing }
	public enum BgmStatus { Stopped, Playing }

	public class Sound : IDisposable
	{
		string path;
		public Sound(string path) { this.path = path; }
		public SoundPlayer CreatePlayer() { return new SoundPlayer(path); }
		public void Dispose() { }
	}

	public class SoundPlayer : IDisposable
	{
		bool playing;
		string path;
		internal SoundPlayer(string path) { this.path = path; }
		public float Volume = 1, Pan, PlaybackRate = 1;
		public bool Loop;
		// A sound has no length here, so a non-looping one is over as soon as it starts.
		public SoundStatus Status { get { return playing && Loop ? SoundStatus.Playing : SoundStatus.Stopped; } }
		public void Play() { playing = true; StubTrace.Write("se " + path); }
		public void Stop() { playing = false; }
		public void Dispose() { }
	}

	public class Bgm : IDisposable
	{
		internal string path;
		public Bgm(string path) { this.path = path; }
		public BgmPlayer CreatePlayer() { return new BgmPlayer(path); }
		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		string path;
		internal BgmPlayer(string path) { this.path = path; }
		public float Volume = 1;
		public bool Loop;
		public double LoopStart, LoopEnd;
		public BgmStatus Status { get; private set; }
		public void Play() { Status = BgmStatus.Playing; StubTrace.Write("bgm " + path); }
		public void Stop() { Status = BgmStatus.Stopped; }
		public void Dispose() { }
	}
}
