/*
 * Runs as a task that swaps UI scenes: callers assign NextMenu, and whenever a TaskAction2 call
 * finds it differs from CurrentMenu, the child tasks and the current scene's data are released and
 * the scene from GetNextScene is installed with the Transition property. Static helpers poll the
 * four left-pad directions, each with its own repeat counter.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using System;

namespace Mellavia
{
    public class Menu< MenuEnum > : Task where MenuEnum: IConvertible, IComparable
    {
        public MenuEnum CurrentMenu
        {
            get
            { return currentMenu; }
            set
            { currentMenu = value; }
        }
        private MenuEnum currentMenu;

        public MenuEnum NextMenu
        {
            get
            { return nextMenu; }
            set
            { nextMenu = value; }
        }
        private MenuEnum nextMenu;

        /// <summary>
        /// Virtual so a subclass can supply its own transition; the base starts with null, and
        /// TaskAction2 passes whatever this returns to UISystem.SetScene.
        /// </summary>
        protected virtual Transition Transition
        {
            get
            { return transition; }
            set
            { transition = value; }
        }
        private Transition transition;

        /// <summary>
        /// Registration through g_Task happens in the base constructor, before any subclass
        /// constructor body runs.
        /// </summary>
        public Menu()
        {
            // Task登録
            g_Task.TaskAddChild( this );
            Transition = null;
        }

        private void HandleTransitionTransitionStopped( object sender, EventArgs e )
        {
            IMenuScene scene = UISystem.CurrentScene as IMenuScene;
            if( scene != null )
            {
                scene.Init ++;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Order matters: child tasks and the old scene's data go before CurrentMenu changes, and
        /// CurrentMenu is updated before GetNextScene so an override can build the scene for the
        /// new value.
        /// </summary>
        public override void TaskAction2()
        {
            // 次メニューへ変更
            if( NextMenu.CompareTo( CurrentMenu ) != 0 )
            {
                // 自分の子Taskを消す
                TaskDeleteChild();

                // 消される前に Scene がもっている Data を破棄
                IDisposable  disposeThis = UISystem.CurrentScene as IDisposable;
                if( disposeThis != null )
                {
                    disposeThis.Dispose();
                }

                CurrentMenu = NextMenu;
                UISystem.SetScene( GetNextScene(), Transition );
            }
        }

        public virtual Sce.PlayStation.HighLevel.UI.Scene GetNextScene()
        {
            return null;
        }

        
        public enum MenuKey
        {
            KEY_BTN_LL,
            KEY_BTN_LU,
            KEY_BTN_LR,
            KEY_BTN_LD,
        };

        /// <summary>
        /// Static, so each direction's counter is shared by all instances of the same closed Menu
        /// type; PadRepeat receives it by ref to keep repeat state between calls.
        /// </summary>
        private static UInt32 repeatLeft = 0;
        private static UInt32 repeatUp = 0;
        private static UInt32 repeatRight = 0;
        private static UInt32 repeatDown = 0;

        public static bool IsKeyPress(MenuKey dir)
        {
            bool flag = false;

            switch( dir )
            {
            case MenuKey.KEY_BTN_LL: flag = WidgetDefine.PadRepeat( 
                                        ref repeatLeft, Pad.PAD_BTN.PAD_BTN_LL
                                        ) ; break;
            case MenuKey.KEY_BTN_LU: flag = WidgetDefine.PadRepeat(
                                        ref repeatUp, Pad.PAD_BTN.PAD_BTN_LU
                                        ) ; break;
            case MenuKey.KEY_BTN_LR: flag = WidgetDefine.PadRepeat( 
                                        ref repeatRight, Pad.PAD_BTN.PAD_BTN_LR
                                        ) ; break;
            case MenuKey.KEY_BTN_LD: flag = WidgetDefine.PadRepeat( 
                                        ref repeatDown, Pad.PAD_BTN.PAD_BTN_LD
                                        ) ; break;
            }

            return flag;   
        }

        /// <summary>
        /// Since || short-circuits, polling stops at the first direction reporting true, in the
        /// order left, right, up, down, and the later counters skip PadRepeat on that call.
        /// </summary>
        public static bool IsDirKeyPress()
        {

            if( IsKeyPress( MenuKey.KEY_BTN_LL ) || IsKeyPress( MenuKey.KEY_BTN_LR ) ||IsKeyPress( MenuKey.KEY_BTN_LU ) || IsKeyPress( MenuKey.KEY_BTN_LD ) )
            {
                return true;
            }

            return false;
        }
    }
}
