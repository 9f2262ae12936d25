/*
 * Builds a tree of state-machine contexts. Each context has an action delegate, run once per
 * ExecuteNowContext call while its state is RUNNING, and a doubly linked list of children sorted
 * by ascending Priority. Run, Suspend, Resume and Exit only post REQUEST_* states; ProcessContext
 * turns these into RUNNING, SUSPEND or FINISHED on the next execution, and a child whose exit is
 * processed is unlinked from its parent. ContextWithData adds a shared data object,
 * LittleByLittleData spreads loading over repeated calls, and GameContext bundles logic, draw and
 * input contexts with their resources.
 */
using System;

namespace Mellavia
{
public abstract class Context
{
	protected ContextState mState = ContextState.READY;
	protected Context mNext = null;
	protected Context mPrev = null;
	protected Context mContextEntry = null;
	protected abstract Action EntryAction { get; }
	protected Action mAction;
	
	public	Context() { mAction = EntryAction; }
	/// <summary>
	/// The OnInitialize and OnExit hooks fire before the new state is stored, so they still see the
	/// old state, and they fire on every such assignment, including repeated ones.
	/// </summary>
	public	ContextState State { get{ return mState; } set { if (value==ContextState.REQUEST_RUN) OnInitialize(); else if(value==ContextState.REQUEST_EXIT) OnExit(); mState = value; } }
	public void Run(bool inIsRecursive = false){ ChangeState(ContextState.REQUEST_RUN, inIsRecursive); }
	public	void Suspend(bool inIsRecursive = false){ ChangeState(ContextState.REQUEST_SUSPEND, inIsRecursive); }
	public	void Resume(bool inIsRecursive = false){ ChangeState(ContextState.REQUEST_RESUME, inIsRecursive); }
	public	void Exit(bool inIsRecursive = false){ ChangeState(ContextState.REQUEST_EXIT, inIsRecursive); }

	private void ChangeState(ContextState inState, bool inIsRecursive)
	{
		State = inState;
		// Only the direct children are reached, and their State is set directly rather than
		// through ChangeState, so grandchildren keep their state.
		if (inIsRecursive)
		{
			for (Context ctx = mContextEntry; ctx != null; ctx = ctx.mNext)
			{
				ctx.State = inState;
			}
		}
	}

	public	Action GetNowAction() { return mAction; }
	public	void SetNextAction(Action inNextAction) { mAction = inNextAction; }
	public	void ResetAction() { mAction = EntryAction; }
	
	public	void InsertChildContext(Context inChildContext, bool inIsRunChildContextNow = true)
	{
		if (mContextEntry == null)
		{
			mContextEntry = inChildContext;
			mContextEntry.InitializeMember();
		}
		else 
		{
			// Lower Priority goes first; an equal priority goes behind existing entries through
			// Insert, so equal-priority children keep insertion order.
			if (inChildContext.Priority < mContextEntry.Priority)
			{
				mContextEntry.mPrev = inChildContext;
				inChildContext.mNext = mContextEntry;
				inChildContext.mPrev = null;
				mContextEntry = inChildContext;
			}
			else
			{
				mContextEntry.Insert(inChildContext);
			}
		}

		// This resets the action of the child just inserted.
		inChildContext.ResetAction();

        // With false, the child keeps its current state; a READY child is skipped by
        // ProcessContext until Run is called.
        if (inIsRunChildContextNow)
        {
            inChildContext.Run(false);
        }
	}
	
	/// <summary>
	/// Unlinks the child and advances the head if the child was the head, then clears the child's
	/// links and sets it to READY.
	/// </summary>
	public	void RemoveChildContext(Context inChildContext)
	{
		if (inChildContext.mPrev != null) { inChildContext.mPrev.mNext = inChildContext.mNext; }
		if (inChildContext.mNext != null) { inChildContext.mNext.mPrev = inChildContext.mPrev; }
		if (mContextEntry == inChildContext) { mContextEntry = mContextEntry.mNext; }
		inChildContext.InitializeMember();
	}
	
	protected void InitializeMember()
	{
		mNext = mPrev = null;
		State = ContextState.READY;
	}

	// NONE_RECURSIVE CONTEXT EXECUTOR ------------------------------------
	private static void ProcessContext(Context inTarget, Action inRunningAction, Action inExitAction)
	{
		// The action runs in the same call as the switch to RUNNING, and the checks after it see
		// any state the action set: an action that calls Exit() gets its exit step in that same
		// call, and one that calls Suspend() ends as SUSPEND. READY, SUSPEND and FINISHED do
		// nothing.
		if (inTarget.State == ContextState.REQUEST_RUN || inTarget.State == ContextState.REQUEST_RESUME) { inTarget.State = ContextState.RUNNING; }
		if (inTarget.State == ContextState.RUNNING) { inRunningAction(); }
		if (inTarget.State == ContextState.REQUEST_SUSPEND) { inTarget.State = ContextState.SUSPEND; } else if (inTarget.State == ContextState.REQUEST_EXIT) { inExitAction(); }
	}
	
	private void DoThisContext()
	{
		if (mAction != null)
		{
			ProcessContext(this, () => mAction(), () => State = ContextState.FINISHED);
		}
	}
	
	private void DoChildContext(Context ctx)
	{
		while(ctx != null)
		{
			// next is read first because the exit step removes ctx and InitializeMember clears its
			// mNext.
			Context next = ctx.mNext;
			// A child's running step is its whole ExecuteNowContext, so the walk descends through
			// every level; on exit the child is unlinked, which sets READY, and then marked
			// FINISHED.
			ProcessContext(ctx, () => ctx.ExecuteNowContext(), () => { RemoveChildContext(ctx);ctx.State = ContextState.FINISHED; });
			ctx = next;
		}
	}

	public	void ExecuteNowContext()
	{
		Context p = mContextEntry;
		// The parent runs before its children only when its Priority is lower than the head
		// child's; on a tie or with no children it runs after them.
		if (p != null && Priority < p.Priority)
		{
			DoThisContext();
			DoChildContext(p);
		}else
		{
			DoChildContext(p);
			DoThisContext();
		}
	}
	// NONE_RECURSIVE CONTEXT EXECUTOR ------------------------------------
	
	
protected abstract int Priority { get; }
protected virtual void OnInitialize() { }
protected virtual void OnExit() { }

protected void Insert(Context inNextContext) {
	if (mNext == null) {
		mNext = inNextContext;
		inNextContext.mPrev = this;
		inNextContext.mNext = null;
	} else {
		if (inNextContext == mNext) { return; }// invalid input-value because next-context is same
		// Recurses forward until the successor has a higher priority, keeping the list ascending.
		if (inNextContext.Priority < mNext.Priority) {
			mNext.mPrev = inNextContext;
			inNextContext.mPrev = this;
			inNextContext.mNext = mNext;
			mNext = inNextContext;
		} else {
			mNext.Insert(inNextContext);
		}
	}
}
}


public abstract class ContextWithData<CommonData> : Context where CommonData : class
{
public CommonData Data;
/// <summary>
/// The default action requests exit, so a context that never calls SetNextAction finishes during
/// its first processed run.
/// </summary>
protected override Action EntryAction { get { return () => Exit(); } }
protected override int Priority { get { return 0; } }

public class Nop : ContextWithData<CommonData> { public Nop() { } }
}


public abstract class LittleByLittleData
{
	private int loadCounter;
	protected abstract Action[] LoadActionList { get; set;}
	
	public LittleByLittleData() { loadCounter = 0; }
	
	/// <summary>
	/// Runs one load action per call and returns a delegate to itself while actions remain, or null
	/// after the last one or when the list is empty. Example with 3 actions: calls 1 and 2 return
	/// the delegate, call 3 returns null.
	/// </summary>
	public Self LoadLittleByLittle()
	{
		if (LoadActionList.Length > 0)
		{
			LoadActionList [loadCounter] ();
			loadCounter++;
			if (loadCounter < LoadActionList.Length) return LoadLittleByLittle;
		}
		return null;
	}
}


public abstract class GameContext<CommonData, LogicContext, DrawContext, InputContext> : LittleByLittleData, IGameContext<CommonData>, IResource, IDisposable
	where CommonData : class
	where LogicContext : ContextWithData<CommonData>, new()
	where DrawContext : ContextWithData<CommonData>, new()
	where InputContext : ContextWithData<CommonData>, new()
{
public	LogicContext	mLogic;
public	DrawContext		mDraw;
public	InputContext mInput;

public GameContext(CommonData inData, params IResource[] inResourceGroupList) {
	mLogic = System.Activator.CreateInstance<LogicContext>();
	mDraw = System.Activator.CreateInstance<DrawContext>();
	mInput = System.Activator.CreateInstance<InputContext>();
	// All three contexts get the same CommonData object, so state written by one is seen by the
	// others.
	Logic_.Data = Draw_.Data = Input_.Data = inData;
	ResourceGroupList = inResourceGroupList;
	
	// Counts one load step per resource inside a ResourceGroup and one per other entry. Example: a
	// group of 3 plus one single resource gives 4 steps.
	int maxResourceCountInSingleTarget = 0;
	for (int i = 0; i < inResourceGroupList.Length; i++)
	{
		var rgr = inResourceGroupList[i] as ResourceGroup;
		if (rgr != null)
		{
			maxResourceCountInSingleTarget += rgr.ResourceList.Length;
		}else
		{
			maxResourceCountInSingleTarget++;
		}
	}
	LoadActionList = new Action[maxResourceCountInSingleTarget];
	int maxResourceCount = 0;
	for (int i = 0; i < inResourceGroupList.Length; i++)
	{
		var rgr = inResourceGroupList[i] as ResourceGroup;
		if (rgr != null)
		{
			for (int j = 0; j < rgr.ResourceList.Length; j++)
			{
				// Copy j so each lambda captures its own index; the for variable is shared, and
				// every lambda would otherwise read its final value, ResourceList.Length.
				var idx = j;
				LoadActionList[maxResourceCount] = ()=> { rgr.ResourceList[idx].Load(); };
				maxResourceCount++;
			}
		}else
		{
			var res = inResourceGroupList[i];
			LoadActionList[maxResourceCount] = () => { res.Load(); };
			maxResourceCount++;
		}
	}
}

public	IResource[]		ResourceGroupList {	get; set; }

public virtual void Dispose() { foreach (var i in ResourceGroupList) i.Dispose(); }
public void Load() { foreach (var i in ResourceGroupList) i.Load(); }

public ContextWithData<CommonData> Logic_ { get { return mLogic; } }
public ContextWithData<CommonData> Draw_  { get { return mDraw; } }
public ContextWithData<CommonData> Input_ { get { return mInput; } }

public LittleByLittleData LittleByLittle
{
	get { return this; }
}

protected		override Action[] LoadActionList { get; set; }
}
}
