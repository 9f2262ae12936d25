/*
 * Makes a touch button act as a toggle whose IsOn flag flips whenever a touch-down lands inside
 * its hit rectangle. It reuses the base hit test and Enabled flag, but none of the base sounds,
 * press states or interceptor handling.
 */
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
    public class ButtonSwitchSprite2D : ButtonSprite2D
    {
        public ButtonSwitchSprite2D( string inTextureFilePath
                                   , int inButtonOffsetX   = 0
                                   , int inButtonOffsetY   = 0
                                   , float inZ             = 1.0f
                                   , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL
                                   )
            : this(new Material(inTextureFilePath, false)
                  ,inButtonOffsetX
                  ,inButtonOffsetY
                  ,inZ
                  ,inBLEND_MODE)
        {}

        public bool IsOn = false;

        public ButtonSwitchSprite2D( Material inMaterial
                             , int inButtonOffsetX   = 0
                             , int inButtonOffsetY   = 0
                             , float inZ             = 1.0f
                             , BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL
                             )
            : base(inMaterial
                  ,inButtonOffsetX
                  ,inButtonOffsetY
                  ,inZ
                  ,inBLEND_MODE)
        {}

        /// <summary>
        /// Hides rather than overrides the base Process, so a call through a ButtonSprite2D
        /// reference runs the press logic instead of toggling; a disabled switch returns IsOn
        /// unchanged.
        /// </summary>
        public new bool Process()
        {
            if (!this.Enabled)
                return this.IsOn;

            //タップされているか
            if ( this.IsPress(TouchStatus.Down) )
            {   //タッチ
                this.IsOn = !this.IsOn;
            }
            return this.IsOn;
        }
    }
}
