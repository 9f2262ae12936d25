/*
 * Drives keyframed value animations. SetFrame fills an array of keyframes, each holding a value, a
 * wait length in ticks, an easing parameter and an optional sound-effect name. Process is then
 * called once per tick, or with elapsed time, to move a current value from one keyframe toward the
 * next. Subclasses fix the value type and supply the linear, ease-in and ease-out formulas, which
 * read the start and target fields the base class loads at each segment boundary. Direction,
 * looping and suspension are per-instance state, and SetForward or SetReverse restart playback
 * from either end.
 */
using System;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	/// <summary>
	/// Keyframes are indexed 0..FRAME_COUNT-1. mIndex is the keyframe the running segment starts
	/// from, and mAngle (+1 or -1) is added to it to reach the next keyframe, so reverse play walks
	/// the same array backwards.
	/// </summary>
	public abstract class AnimationBase<ValueType> : IAnimation<ValueType>, IAnimationBase
	{
		public	const	int	ANGLE_FORWARD					= 1;
		public	const	int	ANGLE_REVERSE					= -1;
		/// <summary>
		/// Default for SetFrame's PARAM argument; any frame given exactly this value takes the
		/// animation-wide PARAM instead.
		/// </summary>
		public	const	int	PARAM_UNSET						= -99999999;
		protected		uint FRAME_COUNT;
		public bool IS_LOOP;
		/// <summary>
		/// Easing selector for the running segment: 0 is linear, negative is ease-out and positive
		/// is ease-in, with the magnitude setting the curve power. It is overwritten from each
		/// keyframe as segments start, so once playback begins it no longer holds the constructor
		/// value.
		/// </summary>
		protected		int PARAM;
		protected		bool IS_LERP;

		protected struct Frame
		{
			public		ValueType mValue;
			public		int mWaitFrameCount;
			public		int PARAM;
			public		string mSeName;
		}
		protected Frame[] mFrames;
		protected int mIndex;
		protected int mFrameCount;
		protected ValueType mStartValue;
		protected ValueType mTargetValue;
		/// <summary>
		/// Divisor for the interpolation rate, copied from the starting keyframe's wait count. With
		/// a wait of 0 the rate becomes infinity or NaN, but the snap to the target later in the
		/// same Process call overwrites that value.
		/// </summary>
		protected int mTargetFrameCount;
		protected int mAngle;
		protected bool mIsSuspend;
		protected ValueType mNowValue;
		/// <summary>
		/// Elapsed time that counts as one tick in Process(float); the constructor fixes it at 30.
		/// </summary>
		private float mFrameInterval ;
		/// <summary>
		/// Time gathered toward the next whole tick; any remainder below one interval carries over
		/// between calls.
		/// </summary>
		private float mAnimateElapsedTime ;
		protected abstract ValueType GetLinerInterpolate( float rate );
		protected abstract ValueType GetEaseInInterpolate( float rate );
		protected abstract ValueType GetEaseOutInterpolate( float rate );
		/// <summary>
		/// Keyframes start zeroed. SetFrame must fill at least indexes 0 and 1 before Reset,
		/// SetForward or SetReverse run, since they read those frames.
		/// </summary>
		public AnimationBase(
				uint inFRAME_COUNT ,
				bool inIS_LERP ,
				bool inIS_LOOP = false,
				int inPARAM = 0)
		{
			FRAME_COUNT = inFRAME_COUNT;
			IS_LOOP = inIS_LOOP;
			IS_LERP = inIS_LERP;
			PARAM = inPARAM;
			mIndex = 0;
			mFrameCount = 0;
			mAngle = ANGLE_FORWARD;
			mIsSuspend = false;
			mFrames = new Frame[inFRAME_COUNT];
			mFrameInterval = 30f ;
			mAnimateElapsedTime = 0f ;
		}

		public void SetFrameIndex(int index)
		{
			mIndex = index;
		}
		
		public int GetFrameIndex()
		{
			return mIndex;
		}
		
		public void SetFrameCount(int frame)
		{
			mFrameCount = frame;
		}
		
		public int GetFrameCount()
		{
			return mFrameCount;
		}
		
		/// <summary>
		/// Raises inA to a whole power by repeated multiplication: inNum 0 gives 1, 1 gives inA and
		/// 3 gives inA*inA*inA. A fractional inNum rounds the loop count up (2.5 gives the cube),
		/// and a negative one returns inA unchanged.
		/// </summary>
		protected float Pow(
			float inA,
			float inNum)
		{
			float a = inA;
			if( inNum == 0 )
			{
				return 1.0f;
			}else
			{
				for(int i = 0 ; i < ( inNum - 1 ) ; i++ )
				{
					inA*=a;
				}
			}
			return inA;
		}
		
		public ValueType GetNowValue()
		{
			return mNowValue;
		}

		/// <summary>
		/// Frame 0 also primes the start value, the current value and the first segment length, and
		/// frame 1 primes the first target, so a fresh animation runs forward without SetForward.
		/// The default PARAM is read from the live field, which playback overwrites, so a frame set
		/// mid-playback inherits the running segment's easing.
		/// </summary>
		public void SetFrame(
				uint inFrameIndex ,
				ValueType inValue,
				int inWaitFrameCount,
				int inPARAM = PARAM_UNSET,
				string inSEName = null)
		{
			mFrames[ inFrameIndex ].mValue 		= inValue;
			mFrames[ inFrameIndex ].mWaitFrameCount 	= inWaitFrameCount;
			mFrames[ inFrameIndex ].PARAM 				= (inPARAM != PARAM_UNSET)?inPARAM:PARAM;
			mFrames[ inFrameIndex ].mSeName 			= inSEName;
			if( inFrameIndex == 0 )
			{
				mStartValue 	= inValue;
				mNowValue 		= inValue;
				mTargetFrameCount	= inWaitFrameCount;
			}
			else if( inFrameIndex == 1 )
			{
				mTargetValue 	= inValue;
			}
		}
		
		/// <summary>
		/// Needs at least two keyframes, because both restart paths read a neighbour of the end
		/// keyframe; with fewer, all state is left as is. It restarts in whichever direction was
		/// last set.
		/// </summary>
		public void Reset()
		{
			if( FRAME_COUNT < 2 )
			{
				return;			// Do nothing
			}
			if( mAngle == ANGLE_FORWARD )
			{
				SetForward();
			}else
			{
				SetReverse();
			}
		}
		
		/// <summary>
		/// The index steps past the end one segment early when the end keyframe has no successor
		/// (see Process). For example, a three-frame forward animation ends after its 0→1 and 1→2
		/// segments.
		/// </summary>
		public bool IsEndAnimation()
		{
			return	(mAngle == ANGLE_FORWARD)? ( mIndex >= FRAME_COUNT ) : ( mIndex < 0 );
		}
		
		public bool IsForward()
		{
			return ( mAngle == ANGLE_FORWARD );
		}

		public void SetForward()
		{
			mFrameCount = 0;
			mNowValue = mStartValue = mFrames[ 0 ].mValue;
			mTargetFrameCount = mFrames[ 0 ].mWaitFrameCount;
			PARAM = mFrames[ 0 ].PARAM;
			mTargetValue = mFrames[ 1 ].mValue;
			mIndex = 0;
			mAngle = ANGLE_FORWARD;
		}
		
		/// <summary>
		/// Mirror of SetForward: the last keyframe becomes the start and the one before it becomes
		/// the target, and the last keyframe's own wait count and PARAM govern the first reverse
		/// segment.
		/// </summary>
		public void SetReverse()
		{
			mFrameCount = 0;
			mNowValue = mStartValue = mFrames[ FRAME_COUNT - 1 ].mValue;
			mTargetFrameCount = mFrames[ FRAME_COUNT - 1 ].mWaitFrameCount;
			PARAM = mFrames[ FRAME_COUNT - 1 ].PARAM;
			mTargetValue = mFrames[ FRAME_COUNT - 2 ].mValue;
			mIndex = (int)FRAME_COUNT - 1;
			mAngle = ANGLE_REVERSE;
		}
		
		public bool IsSuspend()
		{
			return mIsSuspend;
		}
		
		public void Suspend()
		{
			mIsSuspend = true;
		}
		
		public void Resume()
		{
			mIsSuspend = false;
		}
		
		/// <summary>
		/// Advances by one tick. Each keyframe's wait count is the length of the segment that
		/// starts at it. When the tick counter reaches that count, the value snaps to the target so
		/// the segment ends exactly on the keyframe value, and then the next segment is loaded.
		/// </summary>
		public virtual void Process()
		{
			if( mIsSuspend )
			{
				return;
			}
			// Reached on the call after the end; a looping animation restarts here and does not
			// move on this tick.
			if( IsEndAnimation() )
			{
				if( IS_LOOP )
				{
					Reset();
				}
				return;
			}
			// Fires on a segment's first tick, before the counter moves, so the sound plays once
			// per keyframe visit, including after a loop wraps.
			if( ( mFrameCount == 0 ) && ( mFrames[ mIndex ].mSeName != null ) )
			{
				StandardGameSoundEffect.Play( mFrames[ mIndex ].mSeName );
			}
			mFrameCount++;
			if( IS_LERP )
			{
				// Example: with wait 10 and tick 4, t = 0.4. Ease-in with PARAM 1 yields 0.16 of
				// the distance; ease-out with PARAM -1 yields 0.64.
				float t = (float)mFrameCount / (float)mTargetFrameCount ;
				if( PARAM == 0 )
				{
					// Line
					mNowValue = GetLinerInterpolate( t );
				}
				else if( PARAM < 0 )
				{
					// Out
					mNowValue = GetEaseOutInterpolate( t );
				}
				else
				{
					// In
					mNowValue = GetEaseInInterpolate( t );
				}
			}

			if( mFrameCount >= mFrames[ mIndex ].mWaitFrameCount )
			{
				// The value snaps first and the index moves after; the new start and target are
				// read only after wrap handling, so they come from the right keyframes.
				mNowValue = mTargetValue;
				mFrameCount = 0;
				mIndex += mAngle;
				// Non-looping play returns with the index already past the end, which
				// IsEndAnimation reports on the next call.
				if( ( mAngle == ANGLE_FORWARD) && ( mIndex >= FRAME_COUNT ) )
				{
					if( IS_LOOP )
					{
						mIndex = 0;
					}
					else
					{
						return;
					}
				}else
				if( ( mAngle == ANGLE_REVERSE) && ( mIndex < 0 ) )
				{
					if( IS_LOOP )
					{
						mIndex = (int)FRAME_COUNT - 1;
					}
					else
					{
						return;
					}
				}
				mStartValue = mFrames[ mIndex ].mValue;
				mTargetFrameCount = mFrames[ mIndex ].mWaitFrameCount;
				PARAM = mFrames[ mIndex ].PARAM;
				// Picks the next target: the neighbour in the play direction if one exists,
				// otherwise the keyframe at the far end when looping. The last segment therefore
				// blends back to frame 0, or in reverse to the last frame.
				if( ( ( mAngle == ANGLE_FORWARD ) && ( (mIndex + 1) < FRAME_COUNT ) ) ||
					( ( mAngle == ANGLE_REVERSE ) && ( (mIndex - 1) >= 0 ) ))
				{
					mTargetValue 	= mFrames[ mIndex + mAngle ].mValue;
				}
				else if( IS_LOOP )
				{
					mTargetValue 	= mFrames[ ( mAngle == ANGLE_FORWARD )? 0 : ( FRAME_COUNT - 1 )].mValue;
				}
				else
				{
					// With no neighbour and no looping, the end keyframe is never used as a
					// segment start: the index steps past it at once and the animation ends
					// holding its value.
					mIndex += mAngle;
				}
			}
		}
		
		/// <summary>
		/// Time-driven variant in which each full mFrameInterval of elapsed time becomes one tick.
		/// For example, 75 passed with interval 30 adds 2 ticks and keeps 15 for later. At most one
		/// segment boundary is crossed per call, and ticks beyond the wait count are discarded when
		/// the counter resets.
		/// </summary>
		public virtual void Process(float elapsedTime )
		{
			if( mIsSuspend )
			{
				return;
			}
			if( IsEndAnimation() )
			{
				if( IS_LOOP )
				{
					Reset();
				}
				return;
			}
			// Also requires no accumulated time, so the sound plays only on a segment's first
			// call, not on every call made before the first whole tick.
			if( ( mFrameCount == 0 ) && ( mAnimateElapsedTime == 0f ) && ( mFrames[ mIndex ].mSeName != null ) )
			{
				StandardGameSoundEffect.Play( mFrames[ mIndex ].mSeName );
			}
			// Keyframes with a wait of 0 or less never gather ticks in the block below; they
			// finish at the wait check further down on the same call, because a zeroed counter
			// already meets the wait.
			mAnimateElapsedTime += elapsedTime ;
			// フレームアニメーションのためのカウンタをプロセス。
			if( mAnimateElapsedTime >= mFrameInterval && mFrames[ mIndex ].mWaitFrameCount > 0 )
			{
				int nextFrameCount = (int)( mAnimateElapsedTime / mFrameInterval ) ;
				int afterProcessFrameCount = mFrameCount + nextFrameCount ;
				mAnimateElapsedTime -= mFrameInterval * nextFrameCount ;
				if( afterProcessFrameCount != mFrameCount )
				{
					// A sum smaller than the old counter means the int addition wrapped; the
					// counter is then set to the wait count, so the segment ends rather than
					// running from a negative value.
					if( afterProcessFrameCount < mFrameCount )
					{
						mFrameCount = mFrames[ mIndex ].mWaitFrameCount ;
					}
					else
					{
						mFrameCount = afterProcessFrameCount ;
					}
				}
			}
			if( IS_LERP )
			{
				float t = (float)mFrameCount / (float)mTargetFrameCount ;
				if( PARAM == 0 )
				{
					// Line
					mNowValue = GetLinerInterpolate( t );
				}
				else if( PARAM < 0 )
				{
					// Out
					mNowValue = GetEaseOutInterpolate( t );
				}
				else
				{
					// In
					mNowValue = GetEaseInInterpolate( t );
				}
			}

			if( mFrameCount >= mFrames[ mIndex ].mWaitFrameCount )
			{
				mNowValue = mTargetValue;
				mFrameCount = 0;
				// Clearing leftover time here is what lets the next segment's sound pass the
				// zero-time check above.
				mAnimateElapsedTime = 0f ;
				mIndex += mAngle;
				if( ( mAngle == ANGLE_FORWARD) && ( mIndex >= FRAME_COUNT ) )
				{
					if( IS_LOOP )
					{
						mIndex = 0;
					}
					else
					{
						return;
					}
				}else
				if( ( mAngle == ANGLE_REVERSE) && ( mIndex < 0 ) )
				{
					if( IS_LOOP )
					{
						mIndex = (int)FRAME_COUNT - 1;
					}
					else
					{
						return;
					}
				}
				mStartValue = mFrames[ mIndex ].mValue;
				mTargetFrameCount = mFrames[ mIndex ].mWaitFrameCount;
				PARAM = mFrames[ mIndex ].PARAM;
				if( ( ( mAngle == ANGLE_FORWARD ) && ( (mIndex + 1) < FRAME_COUNT ) ) ||
					( ( mAngle == ANGLE_REVERSE ) && ( (mIndex - 1) >= 0 ) ))
				{
					mTargetValue 	= mFrames[ mIndex + mAngle ].mValue;
				}
				else if( IS_LOOP )
				{
					mTargetValue 	= mFrames[ ( mAngle == ANGLE_FORWARD )? 0 : ( FRAME_COUNT - 1 )].mValue;
				}
				else
				{
					mIndex += mAngle;
				}
			}
		}
	}

	/// <summary>
	/// Interpolates floats between mStartValue and mTargetValue, which the base class reloads at
	/// each segment boundary.
	/// </summary>
	public class Animation : AnimationBase< float >
	{
		public Animation(
				uint inFRAME_COUNT ,
				bool inIS_LERP ,
				bool inIS_LOOP = false,
				int inPARAM = 0)
				: base( inFRAME_COUNT,inIS_LERP, inIS_LOOP, inPARAM )
		{}
		protected override float GetLinerInterpolate( float rate )
		{
			return ( mTargetValue - mStartValue ) * rate + mStartValue;
		}
		protected override float GetEaseInInterpolate( float rate )
		{
			// The exponent is PARAM*2, so PARAM 1 is quadratic and PARAM 2 quartic; rate 0.5 with
			// PARAM 2 gives 0.0625 of the distance.
			return ( mTargetValue - mStartValue ) * Pow( rate, PARAM * 2 ) + mStartValue;
		}
		protected override float GetEaseOutInterpolate( float rate )
		{
			// PARAM is negative on this path, so PARAM * -2 is positive: PARAM -1 at rate 0.5
			// gives 1 - 0.25 = 0.75 of the distance.
			return ( mTargetValue - mStartValue ) * ( 1.0f - Pow( ( 1.0f - rate ), PARAM * -(2) ) ) + mStartValue;
		}
	}
	
	/// <summary>
	/// Uses the same curves as Animation, but the offset is cast to int before the start is added,
	/// truncating toward zero. For example, start 10, target 20 and rate 0.55 give (int)5.5 = 5 and
	/// a value of 15; falling ranges also round toward the start.
	/// </summary>
	public class IntAnimationBase : AnimationBase< int >
	{
		public IntAnimationBase(
				uint inFRAME_COUNT ,
				bool inIS_LERP ,
				bool inIS_LOOP = false,
				int inPARAM = 0)
				: base( inFRAME_COUNT,inIS_LERP, inIS_LOOP, inPARAM )
		{}
		protected override int GetLinerInterpolate( float rate )
		{
			return (int)( ( mTargetValue - mStartValue ) * rate ) + mStartValue;
		}
		protected override int GetEaseInInterpolate( float rate )
		{
			return (int)( ( mTargetValue - mStartValue ) * Pow( rate, PARAM * 2 ) ) + mStartValue;
		}
		protected override int GetEaseOutInterpolate( float rate )
		{
			return (int)( ( mTargetValue - mStartValue ) * ( 1.0f - Pow( ( 1.0f - rate ), PARAM * -(2) ) ) ) + mStartValue;
		}
	}

	/// <summary>
	/// Interpolation is off, so the value jumps from keyframe to keyframe at each wait boundary.
	/// </summary>
	public class UVAnimation : IntAnimationBase
	{
		public UVAnimation(
				uint inFRAME_COUNT ,
				bool inIS_LOOP = false,
				int  inPARAM = 0)
				: base( inFRAME_COUNT,false,inIS_LOOP, inPARAM )
		{}
	}
	
	/// <summary>
	/// Interpolation is on, giving truncated in-between integers.
	/// </summary>
	public class IntAnimation : IntAnimationBase
	{
		public IntAnimation(
				uint inFRAME_COUNT ,
				bool inIS_LOOP = false,
				int  inPARAM = 0)
				: base( inFRAME_COUNT,true,inIS_LOOP, inPARAM )
		{}
	}
	
	/// <summary>
	/// Float counterpart of UVAnimation: interpolation is off, so values step at keyframe
	/// boundaries.
	/// </summary>
	public class ImageAnimation : Animation
	{
		public ImageAnimation(
				uint inFRAME_COUNT ,
				bool inIS_LOOP = false,
				int  inPARAM = 0)
				: base( inFRAME_COUNT,false,inIS_LOOP, inPARAM )
		{}
	}
	
	/// <summary>
	/// Float animation with interpolation on, following the PARAM easing of each segment.
	/// </summary>
	public class EffectAnimation : Animation
	{
		public EffectAnimation(
				uint inFRAME_COUNT ,
				bool inIS_LOOP = false,
				int  inPARAM = 0)
				: base( inFRAME_COUNT,true,inIS_LOOP, inPARAM )
		{}
	}
}
