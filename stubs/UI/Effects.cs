// Stand-in for the effects of Sce.PlayStation.HighLevel.UI (Effect, FadeInEffect, FadeOutEffect,
// SlideInEffect, SlideOutEffect, BunjeeJumpEffect, TiltDropEffect) and their interpolators: Start() runs
// the effect for Time milliseconds over the following UISystem.Update calls, moving the widget's Alpha
// or Y, then raises EffectStopped.
using System;

namespace Sce.PlayStation.HighLevel.UI
{
	public enum FadeInEffectInterpolator { Linear, EaseOutQuad }
	public enum FadeOutEffectInterpolator { Linear, EaseOutQuad }
	public enum FourWayDirection { Up, Down }

	public class Effect
	{
		float elapsed;
		internal Action Then;

		public Widget Widget { get; set; }
		public float Time { get; set; }
		public event EventHandler EffectStopped;

		public void Start()
		{
			elapsed = 0;
			UISystem.Effects.Remove(this);
			UISystem.Effects.Add(this);
			OnStart();
			Apply(0);
		}

		internal void Advance(float elapsedTime)
		{
			elapsed += elapsedTime;
			float rate = Time > 0 ? Math.Min(1.0f, elapsed / Time) : 1.0f;
			Apply(rate);
			if (rate < 1.0f)
				return;
			UISystem.Effects.Remove(this);
			OnStop();
			Action then = Then;
			Then = null;
			if (then != null)
				then();
			if (EffectStopped != null)
				EffectStopped(this, EventArgs.Empty);
		}

		internal virtual void OnStart() { }
		internal virtual void Apply(float rate) { }
		internal virtual void OnStop() { }
	}

	public class FadeInEffect : Effect
	{
		FadeInEffectInterpolator interpolator;

		public FadeInEffect() { }
		public FadeInEffect(Widget widget, float time, FadeInEffectInterpolator interpolator)
		{
			Widget = widget;
			Time = time;
			this.interpolator = interpolator;
		}

		internal override void OnStart() { Widget.Visible = true; }
		internal override void Apply(float rate)
		{
			Widget.Alpha = interpolator == FadeInEffectInterpolator.EaseOutQuad ? rate * (2 - rate) : rate;
		}
	}

	public class FadeOutEffect : Effect
	{
		FadeOutEffectInterpolator interpolator;

		public FadeOutEffect() { }
		public FadeOutEffect(Widget widget, float time, FadeOutEffectInterpolator interpolator)
		{
			Widget = widget;
			Time = time;
			this.interpolator = interpolator;
		}

		internal override void Apply(float rate)
		{
			Widget.Alpha = 1 - (interpolator == FadeOutEffectInterpolator.EaseOutQuad ? rate * (2 - rate) : rate);
		}
	}

	// Comes in from one design height below (Up) or above (Down) to where the widget stands.
	public class SlideInEffect : Effect
	{
		float y;
		public FourWayDirection MoveDirection { get; set; }

		internal override void OnStart() { y = Widget.Y; }
		internal override void Apply(float rate)
		{
			Widget.Y = y + (1 - rate) * (MoveDirection == FourWayDirection.Up ? 1 : -1) * UISystem.Height;
		}
		internal override void OnStop() { Widget.Y = y; }
	}

	// Goes one design height down (Down) or up (Up), then puts the widget back where it stood.
	public class SlideOutEffect : Effect
	{
		float y;
		public FourWayDirection MoveDirection { get; set; }

		internal override void OnStart() { y = Widget.Y; }
		internal override void Apply(float rate)
		{
			Widget.Y = y + rate * (MoveDirection == FourWayDirection.Down ? 1 : -1) * UISystem.Height;
		}
		internal override void OnStop() { Widget.Y = y; }
	}

	// Drops in from above.
	public class BunjeeJumpEffect : SlideInEffect
	{
		public BunjeeJumpEffect() { MoveDirection = FourWayDirection.Down; }
	}

	// Drops out downwards.
	public class TiltDropEffect : SlideOutEffect
	{
		public TiltDropEffect() { MoveDirection = FourWayDirection.Down; }
	}
}
