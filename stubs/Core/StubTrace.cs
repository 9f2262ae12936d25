// Stand-in helper (not part of the SDK): the trace that shows where a run went.
// Frame counts the calls of Touch.GetData, one a game frame.
namespace Sce.PlayStation.Core
{
	public static class StubTrace
	{
		public static int Frame;

		public static void Write(string what)
		{
			System.Console.WriteLine("[frame " + Frame + "] " + what);
			System.Console.Out.Flush();
		}
	}
}
