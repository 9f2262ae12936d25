/*
 * Keeps a tree of tasks under the static root g_Task, each task holding its children in ListChild
 * and a link to its parent. TaskProcess runs one of three processes (action, action2, draw) in six
 * priority passes, and each pass walks the tree depth-first through TaskProcessSub, which calls a
 * task's handler only when its flags allow and its priority for that process matches the pass.
 * TaskMessageAll walks the tree in the same way to deliver TaskMessage. Dispose removes the
 * children first, then unlinks the task from its parent and resets the parent's walk iterators so
 * an ongoing walk stops. KeyCode acts as a marker, asserted almost everywhere, that is cleared
 * when a task is disposed.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	public class Task : mathmisc , IDisposable
	{
		/// <summary>
		/// Child list type; the code uses both its begin/end iterators and its list-style Add,
		/// Count, indexer and Clear.
		/// </summary>
		public class TaskList : CPPCompatibleWithSTL.list< Task > { }

		                                                                     /* ñ¢égópÅI*/ 
		public enum TASK_PRI { TASK_PRI_SYSTEM, TASK_PRI_SCENE, TASK_PRI_CAMERA, TASK_PRI_EFFECT, TASK_PRI_WINDOW, TASK_PRI_INFO, TASK_PRI_NUM, TASK_PRI_DEFAULT = TASK_PRI_SCENE };
		/// <summary>
		/// Indexes TaskProcPara and picks the handler in TaskProcessSub's switch.
		/// </summary>
		public enum TASK_PROC { TASK_PROC_ACTION, TASK_PROC_ACTION2, TASK_PROC_DRAW, TASK_PROC_NUM };

		/// <summary>
		/// When bAct is off for a priority, TaskProcessSub skips this task and its whole subtree in
		/// that priority's pass.
		/// </summary>
		protected struct TaskPriorityParamater
		{
			public bool bAct;
		}

		/// <summary>
		/// bAct gates only this task's own handler, bActAll skips the task and its whole subtree,
		/// and Pri chooses which priority pass runs the handler.
		/// </summary>
		protected struct TaskProcParamater
		{
			public bool bAct;
			public bool bActAll;
			public CPPCompatible.Enum< TASK_PRI > Pri;
		}

		/// <summary>
		/// Written in the constructor and set to 0 at the end of Dispose, so the asserts catch any
		/// use of a disposed task.
		/// </summary>
		const int KEYCODE = 19088743;

		public const int TASK_PRI_SYSTEM = 0;
		public const int TASK_PRI_SCENE = 1;
		public const int TASK_PRI_CAMERA = 2;
		public const int TASK_PRI_EFFECT = 3;
		public const int TASK_PRI_WINDOW = 4;
		public const int TASK_PRI_INFO = 5;
		public const int TASK_PRI_NUM = 6;
		public const int TASK_PRI_DEFAULT = 1;
		public const int TASK_PROC_ACTION = 0;
		public const int TASK_PROC_ACTION2 = 1;
		public const int TASK_PROC_DRAW = 2;
		public const int TASK_PROC_NUM = 3;

		protected int KeyCode;

		protected Task pTaskParent;
		protected TaskList ListChild = new TaskList();
		/// <summary>
		/// Position of the walk in progress over ListChild; it equals end() when no walk is
		/// running, which TaskAddChild and TaskProcessSub assert.
		/// </summary>
		protected CPPCompatibleWithSTL.list< Task >.iterator ProcChildIterator = null;
		protected CPPCompatibleWithSTL.list< Task >.iterator MessageChildIterator = null;

		protected TaskPriorityParamater [] TaskPriPara = new TaskPriorityParamater[(int)TASK_PRI.TASK_PRI_NUM];
		protected TaskProcParamater [] TaskProcPara = new TaskProcParamater[(int)TASK_PROC.TASK_PROC_NUM];

		/// <summary>
		/// Above zero while some Dispose is running; the constructor and TaskAddChild assert zero,
		/// so no task is created or attached during a dispose.
		/// </summary>
		public static int task_delete_cnt = 0;

		/// <summary>
		/// Root of the tree; TaskCheckExist on it tells whether a task is attached anywhere.
		/// </summary>
		public static Task g_Task = new Task();

		/// <summary>
		/// Static accumulator shared by TaskGetChildNumAll and TaskGetChildNumAllSub.
		/// </summary>
		public static int task_num = 0;

		public Task()
		{
			libdef.assert( task_delete_cnt == 0 );
			KeyCode = KEYCODE;
			ProcChildIterator = ListChild.end();
			MessageChildIterator = ListChild.end();

			pTaskParent = null;

			int i;
			for( i = 0 ; i < (int)TASK_PRI.TASK_PRI_NUM ; i++ ) { TaskPriPara[i].bAct = true; }
			// By default every process is enabled and runs in the TASK_PRI_SCENE pass.
			for( i = 0 ; i < (int)TASK_PROC.TASK_PROC_NUM ; i++ ) { TaskProcPara[i].bAct = true; TaskProcPara[i].bActAll = true; TaskProcPara[i].Pri = (int)TASK_PRI.TASK_PRI_DEFAULT; }

		}

		public virtual void Dispose()
		{
			libdef.assert( KeyCode == KEYCODE );
			task_delete_cnt++;

			// The task being disposed must be reachable from g_Task.
			if( !g_Task.TaskCheckExist( this ) ) { libdef.assert( false ); }

			// Descendants are disposed before this task unlinks itself.
			TaskDeleteChild();

			libdef.assert( KeyCode == KEYCODE );

			if( pTaskParent != null )
			{
				libdef.assert( pTaskParent.ListChild.size() );

				CPPCompatibleWithSTL.list< Task >.iterator i;
				// Linear search by reference for this task in the parent's list.
				for( i = pTaskParent.ListChild.begin() ; i != pTaskParent.ListChild.end() ; i++ )
				{
					if( (object)i.Entity == this )
					{
						pTaskParent.ListChild.erase( i );

						// After the erase, the parent's iterators are set to end, so a walk over
						// the parent stops instead of continuing over the changed list.
						pTaskParent.ProcChildIterator = pTaskParent.ListChild.end();
						pTaskParent.MessageChildIterator = pTaskParent.ListChild.end();

						break;
					}
				}

				libdef.assert( ( pTaskParent.ListChild.Count == 0 ) || ( i != pTaskParent.ListChild.end() ) );
			}

			task_delete_cnt--;

			KeyCode = 0;
		}

		public virtual void TaskAction() {}
		public virtual void TaskAction2() {}
		public virtual void TaskDraw() {}
		public void TaskSetPriority( CPPCompatible.Enum< TASK_PRI > pri )
		{
			for( int i = 0 ; i < (int)TASK_PROC.TASK_PROC_NUM ; i++ ) { TaskProcPara[i].Pri = pri; }
		}
		public void TaskSetPriority( CPPCompatible.Enum< TASK_PROC > proc, CPPCompatible.Enum< TASK_PRI > pri ) { TaskProcPara[(int)proc].Pri = pri; }
		public void TaskSetActive( bool bact )
		{
			for( int i = 0 ; i < (int)TASK_PROC.TASK_PROC_NUM ; i++ ) { TaskProcPara[i].bAct = bact; }
		}
		public void TaskSetActive( CPPCompatible.Enum< TASK_PROC > proc, bool bact ) { TaskProcPara[(int)proc].bAct = bact; }
		public void TaskSetActivePriority( CPPCompatible.Enum< TASK_PRI > pri, bool bact ) { TaskPriPara[(int)pri].bAct = bact; }
		public void TaskSetActiveProcess( CPPCompatible.Enum< TASK_PROC > proc, bool bact ) { TaskProcPara[(int)proc].bActAll = bact; }
		
		/// <summary>
		/// The child must not already be in the tree, and no walk may be running over this list.
		/// The child inherits the parent's per-process priorities; for example, a parent drawing in
		/// the TASK_PRI_INFO pass makes the child draw there too, until the child changes it.
		/// </summary>
		public void TaskAddChild( Task pchild )
		{
			libdef.assert( task_delete_cnt == 0 );
			libdef.assert( pchild.KeyCode == KEYCODE );

			if( g_Task.TaskCheckExist( pchild ) ) { libdef.assert( false ); }

			libdef.assert( ProcChildIterator == ListChild.end() && MessageChildIterator == ListChild.end() );

			ListChild.Add( pchild );

			ProcChildIterator = ListChild.end();
			MessageChildIterator = ListChild.end();

			pchild.pTaskParent = this;

			for( int i = 0 ; i < (int)TASK_PROC.TASK_PROC_NUM ; i++ ) { pchild.TaskProcPara[i].Pri = TaskProcPara[i].Pri; }
		}

		/// <summary>
		/// Depth-first search by reference through this task's subtree.
		/// </summary>
		public bool TaskCheckExist( Task ptask )
		{
			libdef.assert( KeyCode == KEYCODE );
			libdef.assert( ptask.KeyCode == KEYCODE );

			if( ptask == this ) { return true; }
			else
			{
				if( ListChild.size() != 0 )
				{
					CPPCompatibleWithSTL.list< Task >.iterator i;
					for( i = ListChild.begin() ; i != ListChild.end() ; i++ )
					{
						if( i.Entity.TaskCheckExist( ptask ) ) { return true; }
					}
				}
		
				return false;
			}
		}

		public void TaskDeleteChild()
		{
			// Goes from the last child to the first because each child's Dispose erases it from
			// this list, which keeps the lower indices still to be visited in place.
			for( int i = ListChild.Count - 1; i >= 0; i-- )
			{
				ListChild[i].Dispose();
			}

			ListChild.Clear();

			ProcChildIterator = ListChild.end();
			MessageChildIterator = ListChild.end();
			
			libdef.assert( KeyCode == KEYCODE );
		}
		
		public int TaskGetChildNum() { return ListChild.size(); }

		public Task TaskGetChild( int no )
		{
			// no counts from 0 at the first child and must be below the child count.
			libdef.assert( no < ListChild.size() );

			TaskList.iterator i = ListChild.begin();
			for( int loopi = 0 ; loopi < no ; loopi++ ) { i++; }

			return (Task)i;
		}

		/// <summary>
		/// no = 0 gives the direct parent and no = 1 the grandparent; each further step asserts
		/// that a parent exists.
		/// </summary>
		public Task TaskGetParent( int no )
		{
			Task pt = pTaskParent;
			for( int loopi = 0 ; loopi < no ; loopi++ )
			{
				libdef.assert( pt.pTaskParent != null );
				pt = pt.pTaskParent;
			}

			return pt;
		}

		/// <summary>
		/// Counts this task plus all of its descendants; for example, a task with two children, one
		/// of which has a child, gives 4.
		/// </summary>
		public int TaskGetChildNumAll()
		{
			libdef.assert( KeyCode == KEYCODE );

			task_num = 0;
			TaskGetChildNumAllSub();

			return( task_num );
		}

		public void TaskGetChildNumAllSub()
		{
			libdef.assert( KeyCode == KEYCODE );

			if( ListChild.size() != 0 )
			{
				CPPCompatibleWithSTL.list< Task >.iterator i;
				for( i = ListChild.begin() ; i != ListChild.end() ; i++ )
				{
					i.Entity.TaskGetChildNumAllSub();
				}
			}

			task_num++;
		}

		/// <summary>
		/// Priority passes run from TASK_PRI_SYSTEM to TASK_PRI_INFO, so across the whole tree
		/// every TASK_PRI_SCENE handler runs before any TASK_PRI_INFO one.
		/// </summary>
		public void TaskProcess( CPPCompatible.Enum< TASK_PROC > id )
		{
			for( int i = 0 ; i < (int)TASK_PRI.TASK_PRI_NUM ; i++ ) { TaskProcessSub( id, (CPPCompatible.Enum< TASK_PRI >)i ); }
		}
		public void TaskProcessSub( CPPCompatible.Enum< TASK_PROC > id, CPPCompatible.Enum< TASK_PRI > pri )
		{
			libdef.assert( KeyCode == KEYCODE );
			libdef.assert( ProcChildIterator == ListChild.end() );

			// A disabled priority or process returns before the children are walked, so the whole
			// subtree is skipped.
			if( !TaskPriPara[(int)pri].bAct ) { return; }//èàóùÇµÇ»Ç¢
			if( !TaskProcPara[(int)id].bActAll ) { return; }//èàóùÇµÇ»Ç¢
			
			// The task's own handler runs only if its process is active and its priority equals
			// this pass.
			if( TaskProcPara[(int)id].bAct && TaskProcPara[(int)id].Pri == (int)pri )//éqÇ∆ÇµÇƒÇ¢ÇÈêeÇê∂ê¨
			{
				switch( (int)id )
				{
					case	(int)TASK_PROC.TASK_PROC_ACTION: TaskAction(); break;
					case	(int)TASK_PROC.TASK_PROC_ACTION2: TaskAction2(); break;
					case	(int)TASK_PROC.TASK_PROC_DRAW: TaskDraw(); break;
					default: libdef.assert( 0 ); break;
				}
				libdef.assert( KeyCode == KEYCODE );
			}

			// Children are walked after the task's own handler, in list order.
			if( ListChild.size() != 0 )
			{
				ProcChildIterator = ListChild.begin();

				while( ProcChildIterator != ListChild.end() )
				{
					// Remembers the position before the child runs, so the code can tell whether
					// the child moved it.
					TaskList.iterator next = ProcChildIterator;

					ProcChildIterator.Entity.TaskProcessSub( id, pri );

					libdef.assert( KeyCode == KEYCODE );

					// A child's work that empties the list or resets the iterator, as a Dispose
					// does, ends the walk, so the remaining siblings are not visited in this pass.
					if( ListChild.size() == 0 ) { break; }
					if( ProcChildIterator == ListChild.end() ) { break; }
					// Moves on only when the iterator was left where it was; the walk uses the
					// field ProcChildIterator itself, so a Dispose resetting it is seen here.
					if( ProcChildIterator == next ) { ProcChildIterator++; }
				}
				
				// Back to end, so later asserts and TaskAddChild see that no walk is running.
				ProcChildIterator = ListChild.end();
			}
		}

		/// <summary>
		/// The default ignores the message and returns 0; TaskMessageAll discards the return value.
		/// </summary>
		public virtual int TaskMessage( int msg, int arg, object parg )//égópÇµÇƒÇ¢ÇÈÉ^ÉXÉNÇ…è¡ÇµÇƒÇ‡ÇÁÇ§
		{
			return 0;
		}

		/// <summary>
		/// Unlike TaskProcessSub, it ignores priorities and active flags: every task in the subtree
		/// receives the message, each parent before its children.
		/// </summary>
		private void TaskMessageAll( int msg, int arg, object parg )//äeé©ÇÃÉÅÉbÉZÅ[ÉWèàóù+éqÇ‡ÅB
		{
			libdef.assert( KeyCode == KEYCODE );
			libdef.assert( MessageChildIterator == ListChild.end() );

			TaskMessage( msg, arg, parg );

			libdef.assert( KeyCode == KEYCODE );

			if( ListChild.size() != 0 )
			{
				MessageChildIterator = ListChild.begin();

				while( MessageChildIterator != ListChild.end() )
				{
					TaskList.iterator next = MessageChildIterator;

					MessageChildIterator.Entity.TaskMessageAll( msg, arg ,parg);

					libdef.assert( KeyCode == KEYCODE );

					if( ListChild.size() == 0 ) { break; }
					if( MessageChildIterator == ListChild.end() ) { break; }
					if( MessageChildIterator == next ) { MessageChildIterator++; }
				}

				MessageChildIterator = ListChild.end();
			}
		}
	}

}
