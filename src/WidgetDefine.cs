/*
 * Static UI helpers: the decide and cancel checks read g_Pad trigger fields chosen by the system
 * button meaning, the other pad calls forward to g_Pad, and ScaleAnime eases a value toward a
 * target.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
  public class WidgetDefine : libdef {
    public static bool PadDecideOn() {
      // Decide reads RR when circle is enter and RD otherwise; PadCancelOn reads the opposite
      // field in each case.
      if( Sce.PlayStation.Core.Environment.SystemParameters.GamePadButtonMeaning == Sce.PlayStation.Core.Environment.GamePadButtonMeaning.CircleIsEnter)
        return g_Pad.Trg.RR == 0;
      else
        return g_Pad.Trg.RD == 0;
    }
    public static bool PadCancelOn() {
      if( Sce.PlayStation.Core.Environment.SystemParameters.GamePadButtonMeaning == Sce.PlayStation.Core.Environment.GamePadButtonMeaning.CircleIsEnter)
        return g_Pad.Trg.RD == 0;
      else
        return g_Pad.Trg.RR == 0;
    }
    public static bool PadRepeat( ref UInt32 cnt, CPPCompatible.Enum<Pad.PAD_BTN> btn ) { return ( g_Pad.IsBtnRepeat (ref cnt, btn, 2, 9) ); }
    public static void PadDecideReset() { g_Pad.InvalidBtn( Pad.PAD_BTN.PAD_BTN_RD ); g_Pad.ResetBtn( Pad.PAD_BTN.PAD_BTN_RD ); }
    public static void PadCancelReset() { g_Pad.InvalidBtn( Pad.PAD_BTN.PAD_BTN_RR ); g_Pad.ResetBtn( Pad.PAD_BTN.PAD_BTN_RR ); }

    // 徐々にscaleを上げる
    public static float ScaleAnime(float scale, float target = 1.0f, float rate = 0.75f)
    {
      const float disable = 0.01f;

      scale += (target - scale) * rate;
      // With the defaults starting from 0, the values go 0.75, 0.9375, 0.984375 and then
      // 0.99609375, which is within 0.01 of 1, so 1 is returned and the animation stops.
      return (FMath.Abs(target - scale) >= disable) ? scale : target;
    }
  }
}
