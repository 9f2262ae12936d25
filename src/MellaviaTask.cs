namespace Mellavia
{
	/// <summary>
	/// Base of the menu, intro, puzzle and ending tasks: elapsedTime comes from MeasureTask, and
	/// Phase (MellaviaPhase, declared in MeasureTask) is stepped by each subclass.
	/// </summary>
	public class MellaviaTask : MeasureTask
	{
		public MellaviaPhase Phase;
	}
}
