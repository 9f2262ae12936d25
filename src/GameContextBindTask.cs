/*
 * Runs a game as a series of phases, the values of FaseEnum, each backed by the IGameContext that
 * GameContextLoaders builds at the index equal to that value. The first TaskAction allocates the
 * contexts and installs a loading chain in mInterceptAction. When a menu exists it builds one
 * context per frame; otherwise it builds all of them at once. It then steps the title context's
 * LoadLittleByLittle until that returns null, and finally hands over to CustomLoading. While a
 * chain step is set, TaskAction only runs that step. After that, whenever NextFase differs from
 * NowFase it switches context, swapping only the resource groups the two contexts do not share,
 * and then runs Logic_ and Input_ each frame while TaskDraw runs Draw_. The phase fields are
 * static, so every task with the same type arguments shares them.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
//generic Ç≈å^Ç…êßå¿Çì¸ÇÍÇÈèÍçáÅAIConvertibleÇégÇ¡ÇƒÇ†ÇÈénÇ†ÇÈê´ÇÃÉpÉâÉÅÅ[É^Ç≈çsÇâÅAIComparableÇ©ÇÁë±Ç≠êßå¿ÇèóÇØÇÈ
	public abstract class GameContextBindTask<FaseEnum, CommonData> : Task where FaseEnum : System.IConvertible, IComparable where CommonData : class, new()
	{
		private bool isMenuOperate;//ÉÅÉjÉÖÅ[åàíËÇ≈è¡ÇÊçÍÇƒÇ‚ÇÈó·
		private bool isInitialized;
		/// <summary>
		/// Index of the next loader to call when contexts are built one per frame; TaskAction
		/// resets it to 0.
		/// </summary>
		private int loadedContextIndex;

		/// <summary>
		/// The constructor sets this to value 1 and NextFase to value 0, so they differ and the
		/// first switch enters phase 0 once loading ends.
		/// </summary>
		private static FaseEnum sFase;
		/// <summary>
		/// Current step of the loading chain; each step returns the next step, and null ends the
		/// chain and lets phase switching begin.
		/// </summary>
		private Self mInterceptAction;
		/// <summary>
		/// Gates Draw_ in TaskDraw; InitializeMissionFunctions sets it back to true.
		/// </summary>
		private bool DrawEnabled;


		
		public CommonData Data = new CommonData();

		/// <summary>
		/// Loader i builds the context for the phase whose integer value is i.
		/// </summary>
		public delegate IGameContext<CommonData> ContextLoader();
		public abstract ContextLoader[] GameContextLoaders
		{
			get;
		}
		public GameContextBindTask(bool inMenuOperate = true)
		{
			// FaseEnum must be an actual enum type, because Enum.ToObject throws otherwise, even
			// though the constraints allow any IConvertible.
			GameContextBindTask<FaseEnum, CommonData>.sFase = ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), 1 );
			GameContextBindTask<FaseEnum, CommonData>.NextFase = ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), 0 );
			NowGameContext = null;
			InitializeMissionFunctions();
			isInitialized = false;
			isMenuOperate = inMenuOperate;
		}
		private Self nextLoader = null;
		/// <summary>
		/// Builds one context per call. For example, with 3 loaders, the calls at index 0, 1 and 2
		/// each build one context and return this method again, and the fourth call moves on to the
		/// title resources.
		/// </summary>
		private Self LoadContextsAsLittleByLittle()
		{
			if( loadedContextIndex < GameContextLoaders.Length )
			{
				GameContexts[loadedContextIndex] = GameContextLoaders[loadedContextIndex]();
				loadedContextIndex++;
				return new Self( LoadContextsAsLittleByLittle );
			}
			else
			{
				// The title context is found by the integer value of TitleFase, so that value must
				// be a valid index into GameContexts.
				nextLoader = new Self( GameContexts[System.Convert.ToInt32( TitleFase )].LittleByLittle.LoadLittleByLittle );
				return new Self( LoadFirstResources );
			}
		}
		private Self LoadFirstResources()
		{
			// Steps the title loader once per frame until it returns null.
			if( nextLoader != null )
			{
				nextLoader = nextLoader();
				return new Self( LoadFirstResources );
			}
			else
			{
				//ìùçáïîï™Ç™êVãKì«Ç›çûÇ›èIóπå„éüÇÃÉäÉ\Å[ÉXÇì«Ç›çûÇÒÇ≈Ç¢Ç≠(ç≈èâÇ…ì«Ç›çûÇÒÇæÉäÉ\Å[ÉXÇÕì«Ç›çûÇ›èIóπÇÃÇ‹Ç‹)
				if( GameMenu.g_Menu != null && CustomLoading == null )
				{
					//ìùçáïîï™ÇÃÉäÉ\Å[ÉXÇÕçÇë¨Ç©Ç¬è¨Ç≥Ç¢Ç©Ç≈îjä¸Ç≥ÇπÇƒÇ≠ÇæÇ≥Ç¢Ç≈Ç∑
					GameScene.s_GameScene.StopLoading();
				}
				// The scene loading started in TaskAction is stopped above when a menu exists and
				// no CustomLoading follows; the returned CustomLoading becomes the next step, and
				// null ends the chain.
				return CustomLoading;
			}
		}
		/// <summary>
		/// Builds every context in a single frame, then steps the title resources in the same way
		/// as the per-frame path.
		/// </summary>
		private Self LoadContextsAsAll()
		{
			for( int cnt = 0 ; cnt < GameContextLoaders.Length ; cnt++ )
			{
				GameContexts[cnt] = GameContextLoaders[cnt]();
			}
			nextLoader = new Self( GameContexts[System.Convert.ToInt32( TitleFase )].LittleByLittle.LoadLittleByLittle );
			return new Self( LoadFirstResources );
		}
		
		/// <summary>
		/// A subclass can return a step to run after the title resources; the default null ends
		/// loading there.
		/// </summary>
		protected virtual Self CustomLoading
		{
			get { return null; }
		}

		/// <summary>
		/// Null until the first TaskAction allocates it with one slot per loader.
		/// </summary>
		public IGameContext<CommonData>[] GameContexts { get; private set; }
		public IGameContext<CommonData> NowGameContext { get; set; }
		public static FaseEnum NowFase
		{
			get { return GameContextBindTask<FaseEnum, CommonData>.sFase; }
		}
		public static FaseEnum NextFase { get; set; }
		public virtual FaseEnum TitleFase
		{
			get
			{
				return ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), 0 );
			}
		}
		public virtual FaseEnum GameStartFase
		{
			get
			{
				return ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), 1 );
			}
		}
		/// <summary>
		/// Computed once per closed generic type, when the type is initialized.
		/// </summary>
		private static int MaxEnumValue = GetMaxEnumValue();
		private static int GetMaxEnumValue()
		{
			int max = int.MinValue;
			// Unboxing each value to int requires an enum backed by int.
			foreach( int value in System.Enum.GetValues( typeof( FaseEnum ) ) )
			{
				// For example, values 0, 1, 2 and 5 give 5, so ResultFase is the highest-valued
				// phase.
				max = (value > max) ? value : max;
			}
			return max;
		}

		public virtual FaseEnum ResultFase
		{
			get
			{
				return ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), MaxEnumValue );
			}
		}


		/// <summary>
		/// Clearing mInterceptAction also drops any loading step still pending.
		/// </summary>
		private void InitializeMissionFunctions()
		{
			mInterceptAction = null;
			DrawEnabled = true;
		}
		public void OnBackToTheTitle()
		{
			// The switch happens on the next TaskAction, because NextFase now differs from
			// NowFase.
			GameContextBindTask<FaseEnum, CommonData>.NextFase = TitleFase;
			InitializeMissionFunctions();
		}

		private void RestartNowFase()
		{
			// Setting NextFase alone would not trigger a switch while already in GameStartFase.
			// For example, with NowFase = 1 = GameStartFase, sFase becomes 0, so the next
			// TaskAction re-enters phase 1. It keeps every resource group, since the previous and
			// next contexts are the same object, and restarts the context's actions.
			GameContextBindTask<FaseEnum, CommonData>.sFase = ( FaseEnum ) System.Enum.ToObject( typeof( FaseEnum ), 0 );
			GameContextBindTask<FaseEnum, CommonData>.NextFase = GameStartFase;
		}

		public void OnRetry()
		{
			// A CompareTo result of 0 means the start phase is already running.
			if( GameStartFase.CompareTo( GameContextBindTask<FaseEnum, CommonData>.NowFase ) == 0 )
			{
				RestartNowFase();
			}
			else
			{
				GameContextBindTask<FaseEnum, CommonData>.NextFase = GameStartFase;
			}
			InitializeMissionFunctions();
		}
		public void OnRestart()
		{
			OnRetry();
		}

		private void ProcessChangeMenuType()
		{
		}

		/// <summary>
		/// With a current context, only its three actions are exited and its resources stay loaded.
		/// Without one, inIsStrongDelete disposes every resource group of the title context.
		/// Otherwise the call does nothing.
		/// </summary>
		public void DisposeNowContext( bool inIsStrongDelete = false )
		{
			//ìùçáãåï˚Ç™èúÇ≠ÇΩÇﬂÇ…çssessLogicÇ∆Draw
			if( NowGameContext != null )
			{
				NowGameContext.Logic_.Exit();
				NowGameContext.Draw_.Exit();
				NowGameContext.Input_.Exit();
			}
			else if( inIsStrongDelete )
			{
				var ctx = GameContexts[System.Convert.ToInt32( TitleFase )];
				{
					IResource r;
					foreach( var rg in ctx.ResourceGroupList )
					{
						r = rg;
						r.Dispose();
					}
				}
			}
		}
		
		public void StartNowContext()
		{
			// Actions are reset before they run, so every entry into a context starts its actions
			// from the beginning.
			NowGameContext.Logic_.ResetAction();
			NowGameContext.Draw_.ResetAction();
			NowGameContext.Input_.ResetAction();
			NowGameContext.Logic_.Run();
			NowGameContext.Draw_.Run();
			NowGameContext.Input_.Run();
		}
		
		public override void Dispose()
		{
			// Passes true so the title context's resources are also released when no context is
			// current.
			DisposeNowContext(true);
			if( NowGameContext != null )
			{
				NowGameContext.Dispose();
				GC.Collect();
			}
		}
		
		//ëŒè€âåï˚Ç…ä‹Ç‹ÇÍÇ»Ç¢ÉäÉ\Å[ÉXÇÃéwíËÇ™ñ≥Ç¢èÍçáÅAìùçáât)
		private bool IsContaintsResourceGroup( IResource inTarget, IGameContext<CommonData> inCtx )
		{
			// Compares by reference, so a group counts as shared only if the same object appears
			// in both lists.
			IResource r;
			foreach( var rg in inCtx.ResourceGroupList )
			{
				r = rg;
				if( inTarget == r )
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Disposes each group of the previous context that the next one does not hold; shared
		/// groups stay loaded. A null inPrevCtx disposes nothing.
		/// </summary>
		public void DisposeResources( IGameContext<CommonData> inPrevCtx, IGameContext<CommonData> inNextCtx )
		{
			if( inPrevCtx != null )
			{
				IResource r;
				foreach( var rg in inPrevCtx.ResourceGroupList )
				{
					r = rg;
					if( !IsContaintsResourceGroup( r, inNextCtx ) )
					{
						r.Dispose();
					}
				}
				GC.Collect();
			}
		}
		/// <summary>
		/// Loads each group of the next context that the previous one lacked. When inPrevCtx is
		/// null, as on the first switch, nothing is loaded here.
		/// </summary>
		public void LoadResources( IGameContext<CommonData> inPrevCtx, IGameContext<CommonData> inNextCtx )
		{
			if( inPrevCtx != null )
			{
				IResource r;
				foreach( var rg in inNextCtx.ResourceGroupList )
				{
					r = rg;
					if( !IsContaintsResourceGroup( r, inPrevCtx ) )
					{
						r.Load();
					}
				}
			}
		}
		
		/// <summary>
		/// Three states: the first call sets up loading, a pending step runs one loading step, and
		/// otherwise the task switches phase if needed and runs the current context.
		/// </summary>
		public override void TaskAction()
		{
			if( !isInitialized )
			{
				isInitialized = true;
				// One slot per loader; slot i is filled by loader i.
				GameContexts = new IGameContext<CommonData>[GameContextLoaders.Length];
				if( GameMenu.g_Menu != null )
				{
					//ÉÅÉjÉÖÅ[Ç…ïúãAÇµÇΩÇÁÅAÉäÉ\Å[ÉXÇçÅê›ì«Ç›çûÇ›Ç≥ÇπÇÈ
					loadedContextIndex = 0;
					// Paired with StopLoading in LoadFirstResources.
					GameScene.s_GameScene.StartLoading();
					mInterceptAction = new Self( LoadContextsAsLittleByLittle );
				}
				else
				{
					//ì«Ç›çûÇ›âÊñ è¡Ç∑
					mInterceptAction = new Self( LoadContextsAsAll );
				}	
			}
			else if( mInterceptAction != null )
			{
				//ì«Ç›çûÇ›âÊñ 
				mInterceptAction = mInterceptAction();
			}
			else
			{
				if( NextFase.CompareTo( NowFase ) != 0 )
				{
					// sFase is updated first, so NowFase below already names the new phase, while
					// NowGameContext still holds the old context for exiting and resource diffing.
					GameContextBindTask<FaseEnum, CommonData>.sFase = GameContextBindTask<FaseEnum, CommonData>.NextFase;
					ProcessChangeMenuType();
					DisposeNowContext();
					// For example, a phase with integer value 5 needs at least six loaders.
					var nextCtx = GameContexts[System.Convert.ToInt32( GameContextBindTask<FaseEnum, CommonData>.NowFase )];
					// Groups being dropped are released before the new ones are loaded.
					DisposeResources( NowGameContext, nextCtx );
					LoadResources( NowGameContext, nextCtx );
					// The context is replaced only after the diff has used the old one as the
					// previous context.
					NowGameContext = nextCtx;
					//ítópÉeÉLÉXÉgçÅê›äJénä÷êî(í≤êÆÇ∑ÇÈ?)
					StartNowContext();
				}
	
				//processLogic
				if( NowGameContext.Logic_ != null )
				{
					// Each frame, Logic_ runs before Input_.
					NowGameContext.Logic_.ExecuteNowContext();
				}
	
				//processInput
				if( NowGameContext.Input_ != null )
				{
					//ëOÉtÉåÅ[ÉÄÇ∆åªÉtÉåÅ[ÉÄÇÃì¸óÕèÓïÒÇä«óùÇ∑ÇÈ
					NowGameContext.Input_.ExecuteNowContext();
				}
			}
		}
		public override void TaskAction2()
		{
		}
		/// <summary>
		/// Until a context is current, each call restarts a zero-length black fade-in, whose sprite
		/// colour is opaque black, and draws it, so the screen stays black while loading.
		/// </summary>
		public override void TaskDraw()
		{
			if( NowGameContext != null )
			{
				// DrawEnabled can suppress drawing of the current context.
				if( NowGameContext.Draw_ != null && DrawEnabled )
				{
					NowGameContext.Draw_.ExecuteNowContext();
				}
			}
			else
			{
				Fade.StartBlackIn( 0 );
				Fade.Draw();
			}
		}
	}
}
