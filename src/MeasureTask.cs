/*
 * Task that keeps a stopwatch running and, on each TaskAction2 call, stores the milliseconds since
 * the previous call in elapsedTime for subclasses.
 */
using System;
using System.Diagnostics;

namespace Mellavia
{
	public class MeasureTask : Task
	{
		public enum MellaviaPhase { Start, FadeIn, Proc, FadeOut, Finish }

		protected Stopwatch stopwatch;
		protected float		elapsedTime;
		protected TimeSpan	currentTime;

		public 
		MeasureTask()
		{
		    stopwatch = new Stopwatch();
		    stopwatch.Start();
		    currentTime = TimeSpan.Zero;
		    elapsedTime = 0;		
		}

		public override void
		Dispose()
		{
			base.Dispose();
			if ( stopwatch != null ) {
				stopwatch.Stop();
				stopwatch.Reset();
				stopwatch = null;
			}
		}

		public override void
		TaskAction2()
		{
			// After Dispose the stopwatch is null, so elapsedTime keeps its last value.
			if ( stopwatch == null ) {
				return;
			}
			TimeSpan prevTime = currentTime;
			// Because currentTime starts at zero, the first call measures from construction.
			currentTime = stopwatch.Elapsed;        
        	// 前回フレームからの経過時間を算出 (Millisecond 単位)
        	elapsedTime = (float)( currentTime - prevTime ).TotalMilliseconds;
		}
	
	}
}
