/*
 * Turns the per-frame game pad snapshot into button bitmasks, two-bit press states and a
 * dead-zoned left stick direction. PadUpdate runs each frame: it points the global pad at the
 * system instance, keeps the previous snapshot, reads controller 0 into the shared static pad_data
 * and calls Update on that instance. Update builds Btn, masks buttons in BtnDis until they are
 * released, then derives each button's PAD_TRG state from the previous and current Btn.
 * DisableInput and EnableInput swap which instance the globals refer to.
 */
using System;
using System.Runtime.CompilerServices;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core;
namespace Mellavia
{
	public class Pad : mathmisc {
		public const int PADHISTORY_BUF_SIZE = 21600;
		/// <summary>
		/// Left stick dead zone in units of 1/127: deflections up to 64/127 (about 0.504) give a
		/// zero DirectionL.
		/// </summary>
		public const int PAD_ANALOG_CALIBRATE_GAP = 64;
		public const int PAD_ANALOG_CALIBRATE_GAP_DBG = 96;
		
		/// <summary>
		/// Bits 0-15 are digital buttons and bits 16-23 are stick directions that Update builds
		/// from the axes; PAD_BTN_NUM is the bit count, not a mask.
		/// </summary>
		[Flags]
		public enum PAD_BTN {
			PAD_BTN_LL      = 1 << 0,
			PAD_BTN_LU      = 1 << 1,
			PAD_BTN_LR      = 1 << 2,
			PAD_BTN_LD      = 1 << 3,
			PAD_BTN_RL      = 1 << 4,
			PAD_BTN_RU      = 1 << 5,
			PAD_BTN_RR      = 1 << 6,
			PAD_BTN_RD      = 1 << 7,
			PAD_BTN_START   = 1 << 8,
			PAD_BTN_SELECT  = 1 << 9,
			PAD_BTN_L1      = 1 << 10,
			PAD_BTN_R1      = 1 << 11,
			PAD_BTN_L2      = 1 << 12,
			PAD_BTN_R2      = 1 << 13,
			PAD_BTN_L3      = 1 << 14,
			PAD_BTN_R3      = 1 << 15,
			PAD_BTN_ALU     = 1 << 16,  // アナログスティック左
			PAD_BTN_ALR     = 1 << 17,  // アナログスティック左
			PAD_BTN_ALD     = 1 << 18,  // アナログスティック左
			PAD_BTN_ALL     = 1 << 19,  // アナログスティック左
			PAD_BTN_ARU     = 1 << 20,  // アナログスティック右
			PAD_BTN_ARR     = 1 << 21,  // アナログスティック右
			PAD_BTN_ARD     = 1 << 22,  // アナログスティック右
			PAD_BTN_ARL     = 1 << 23,  // アナログスティック右
			PAD_BTN_NUM     = 24
		};
		
		/// <summary>
		/// The numbering matters, because Update computes these values arithmetically from the
		/// current and previous bits.
		/// </summary>
		public enum PAD_TRG {
			PAD_TRG_PUSH,
			PAD_TRG_HOLD,
			PAD_TRG_FREE,
			PAD_TRG_PULL,
			PAD_TRG_NUM
		};
		
		/// <summary>
		/// Packs one two-bit PAD_TRG value per button in PAD_BTN order: ButtonTrg holds the 16
		/// digital buttons and AnlgTrg the 8 stick directions. Setters clear only their own field
		/// and OR in value unmasked, so value must be 0-3 or it spills into the next field.
		/// </summary>
		public class TRG {
			public uint ButtonTrg;
			public uint AnlgTrg;

			public uint LL {
				get { return ButtonTrg & ((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u); ButtonTrg |= value; }
			}
			public uint LU {
				get { return (ButtonTrg >> 2) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 2); ButtonTrg |= value << 2; }
			}
			public uint LR {
				get { return (ButtonTrg >> 4) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 4); ButtonTrg |= value << 4; }
			}
			public uint LD {
				get { return (ButtonTrg >> 6) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 6); ButtonTrg |= value << 6; }
			}
			public uint RL {
				get { return (ButtonTrg >> 8) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 8); ButtonTrg |= value << 8; }
			}
			public uint RU {
				get { return (ButtonTrg >> 10) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 10); ButtonTrg |= value << 10; }
			}
			public uint RR {
				get { return (ButtonTrg >> 12) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 12); ButtonTrg |= value << 12; }
			}
			public uint RD {
				get { return (ButtonTrg >> 14) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 14); ButtonTrg |= value << 14; }
			}
			public uint Start {
				get { return (ButtonTrg >> 16) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 16); ButtonTrg |= value << 16; }
			}
			public uint Select {
				get { return (ButtonTrg >> 18) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 18); ButtonTrg |= value << 18; }
			}
			public uint L1 {
				get { return (ButtonTrg >> 20) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 20); ButtonTrg |= value << 20; }
			}
			public uint R1 {
				get { return (ButtonTrg >> 22) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 22); ButtonTrg |= value << 22; }
			}
			public uint L2 {
				get { return (ButtonTrg >> 24) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 24); ButtonTrg |= value << 24; }
			}
			public uint R2 {
				get { return (ButtonTrg >> 26) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 26); ButtonTrg |= value << 26; }
			}
			public uint L3 {
				get { return (ButtonTrg >> 28) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 28); ButtonTrg |= value << 28; }
			}
			public uint R3 {
				get { return (ButtonTrg >> 30) & +((1u << 2) - 1u); }
				set { ButtonTrg &= ~((1u << 2) - 1u << 30); ButtonTrg |= value << 30; }
			}
			public uint ALU {
				get { return AnlgTrg & ((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u); AnlgTrg |= value; }
			}
			public uint ALR {
				get { return (AnlgTrg >> 2) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 2); AnlgTrg |= value << 2; }
			}
			public uint ALD {
				get { return (AnlgTrg >> 4) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 4); AnlgTrg |= value << 4; }
			}
			public uint ALL {
				get { return (AnlgTrg >> 6) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 6); AnlgTrg |= value << 6; }
			}
			public uint ARU {
				get { return (AnlgTrg >> 8) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 8); AnlgTrg |= value << 8; }
			}
			public uint ARR {
				get { return (AnlgTrg >> 10) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 10); AnlgTrg |= value << 10; }
			}
			public uint ARD {
				get { return (AnlgTrg >> 12) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 12); AnlgTrg |= value << 12; }
			}
			public uint ARL {
				get { return (AnlgTrg >> 14) & +((1u << 2) - 1u); }
				set { AnlgTrg &= ~((1u << 2) - 1u << 14); AnlgTrg |= value << 14; }
			}
			
			public void Free() {
				// ~0u / 3u is 0x55555555, and doubling it gives 0xAAAAAAAA, which sets every
				// two-bit field to 2, PAD_TRG_FREE.
				ButtonTrg = AnlgTrg = ~0u / 3u * 2u;
			}
		}
		
		public class ANLG {
			public float LH;
			public float LV;
			public float RH;
			public float RV;
			public Vector4 DirectionL = new Vector4();
			public Vector4 DirectionR = new Vector4();
		}
	
		/// <summary>
		/// While false, Update returns at once, so Btn, Trg and Anlg keep their last values.
		/// </summary>
		public bool bAct;
		public int AnlgWaitCnt;
		public bool bL3R3Emu;
		
		public static GamePadData pad_data_prv;
		public static GamePadData pad_data;

		/// <summary>
		/// Processed mask from the last Update (digital bits after BtnDis, plus stick bits); the
		/// next Update uses it as the previous state.
		/// </summary>
		public uint Btn;
		/// <summary>
		/// Bits set here are suppressed by Update until that button is seen released, and then the
		/// bit clears itself.
		/// </summary>
		public uint BtnDis;  // 通常ボタンのビットパタン
		public static void PadUpdate() {
			// Reassigning the globals here replaces, on every call, any routing made by
			// DisableInput.
			libdef.g_pPad = libdef.g_Pad = libdef.g_PadSystem;
			pad_data_prv = pad_data;
			pad_data = GamePad.GetData(0);
			libdef.g_Pad.Update();
		}
		public TRG Trg = new TRG();
		public ANLG Anlg = new ANLG();
		
		public Pad() {
			libdef.Log(2, "Pad");
			AnlgWaitCnt = 0x10;
			Reset();
		}
		
		public void Dispose() {
		}
		
		public void Reset() {
			ResetInput();
			SetActive(true);
		}
		
		public void ResetInput() {
			libdef.Log(3, "Pad.ResetInput");
			Btn = 0u;
			
			float f;
			Anlg.RH = Anlg.RV = Anlg.LH = Anlg.LV = f = 0f;
			Anlg.DirectionL.X = Anlg.DirectionL.Y = Anlg.DirectionL.Z = Anlg.DirectionL.W = f = 0f;
			Anlg.DirectionR.X = Anlg.DirectionR.Y = Anlg.DirectionR.Z = Anlg.DirectionR.W = f;
			
			Trg.Free();

			// Suppresses all 16 digital buttons until each is released, so a button held through a
			// reset is not taken as a new press.
			BtnDis = 0xFFFFu;
		}
		
		public void SetActive(bool bact, bool bkeep = false) {
			// Setting the current state again does nothing. Deactivating clears all input unless
			// bkeep is set; activating sets BtnDis, so held buttons wait for release.
			if(bact == bAct) return;
			bAct = bact;
			if(!bkeep) {
				if(!bact) {
					ResetInput();
				} else {
					BtnDis = 0xFFFFu;
				}
			}
		}
		
		public void InvalidBtn(CPPCompatible.Enum<PAD_BTN> btn) {
			// Drops the bits from Btn and marks the matching digital Trg fields FREE, leaving
			// AnlgTrg alone. The next Update uses Btn as the previous state, so a button still
			// held then reads as PUSH again.
			Btn &= (uint)~(int)btn;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_SELECT) != 0) Trg.Select = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_L3) != 0) Trg.L3 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_R3) != 0) Trg.R3 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_START) != 0) Trg.Start = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_LU) != 0) Trg.LU = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_LR) != 0) Trg.LR = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_LD) != 0) Trg.LD = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_LL) != 0) Trg.LL = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_L2) != 0) Trg.L2 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_R2) != 0) Trg.R2 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_L1) != 0) Trg.L1 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_R1) != 0) Trg.R1 = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_RU) != 0) Trg.RU = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_RR) != 0) Trg.RR = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_RD) != 0) Trg.RD = (int)PAD_TRG.PAD_TRG_FREE;
			if(((int)btn & (int)PAD_BTN.PAD_BTN_RL) != 0) Trg.RL = (int)PAD_TRG.PAD_TRG_FREE;
		}
		
		/// <summary>
		/// bdis true adds the buttons to BtnDis, which suppresses them until they are released;
		/// false removes them, so they count again on the next Update.
		/// </summary>
		public void ResetBtn(CPPCompatible.Enum<PAD_BTN> btn, bool bdis = true) {
			if(bdis) {
				BtnDis |= (uint)btn;
			} else {
				BtnDis &= (uint)~(int)btn;
			}
		}
		
		public void Update() {
			if(!bAct) return;
			
			// Skips the axes for the first 16 active updates after construction; until then Anlg
			// keeps its previous values, which are zero after a reset.
			if(AnlgWaitCnt != 0) {
				AnlgWaitCnt--;
			} else {
				Anlg.LH = pad_data.AnalogLeftX;
				Anlg.LV = pad_data.AnalogLeftY;
				Anlg.RH = pad_data.AnalogRightX;
				Anlg.RV = pad_data.AnalogRightY;
				
				// Scaling by 127 and truncating quantizes each axis to steps of 1/127, and the
				// vertical axis is negated into Z.
				var v = (int)(Anlg.LH * 127f);
				var w = (int)(Anlg.LV * 127f);
				var f = PAD_ANALOG_CALIBRATE_GAP / 127f;
				var fx = v / 127f;
				var fy = -w / 127f;
				Vector4 dir;
				if(fx != 0f || fy != 0f) {
					dir = NormalizeXZ(new Vector4(fx, 0f, fy, 0f));
				} else {
					dir = new Vector4(0f, 0f, 1f, 0f);
				}
				// The larger of |fx| and |fy| is rescaled past the dead zone onto 0..1, which
				// works out to (v-64)/63. With v = 95 this gives 31/63, about 0.49, and with 127
				// it gives 1.
				var fl = libdef.MAX(libdef.ABS(fx), libdef.ABS(fy));
				if(fl <= f) fl = 0f;
				else fl = (fl - f) / (1f - f);
				Anlg.DirectionL = dir * fl;
				
				Anlg.DirectionR.X = Anlg.DirectionR.Y = Anlg.DirectionR.Z = Anlg.DirectionR.W = 0f;
			}
			
			var btn_prv = Btn;
			var btn = (uint)pad_data.Buttons;
			
			// Clears raw bits 16 and 17 so those positions come only from the axes. Any nonzero
			// axis value sets its direction bit, with no dead zone.
			btn &= ~(uint)(PAD_BTN.PAD_BTN_ALU | PAD_BTN.PAD_BTN_ALR);
			btn |= (Anlg.LV < 0f ? 1u : 0u) << 16;
			btn |= (Anlg.LH > 0f ? 1u : 0u) << 17;
			btn |= (Anlg.LV > 0f ? 1u : 0u) << 18;
			btn |= (Anlg.LH < 0f ? 1u : 0u) << 19;
			btn |= (Anlg.RV < 0f ? 1u : 0u) << 20;
			btn |= (Anlg.RH > 0f ? 1u : 0u) << 21;
			btn |= (Anlg.RV > 0f ? 1u : 0u) << 22;
			btn |= (Anlg.RH < 0f ? 1u : 0u) << 23;
			
			// ボタン無効！
			if(BtnDis != 0u) {
				// Keeps only the disabled bits that are still held, so a button re-enables itself
				// once released. For example, START held through ResetInput is ignored until it is
				// let go.
				BtnDis &= btn;
				btn &= ~BtnDis;
				// L3 & 左スティック
				if((BtnDis & (0xfu << 16)) != 0u) {
					// A disabled stick direction also zeroes its axis; for example, ALU (bit 16)
					// blocks a negative LV.
					if(Anlg.LV < 0f && (BtnDis & (0x1u << 16)) != 0 || Anlg.LV > 0f && (BtnDis & (0x1u << 18)) != 0) Anlg.LV = 0f;
					if(Anlg.LH < 0f && (BtnDis & (0x1u << 19)) != 0 || Anlg.LH > 0f && (BtnDis & (0x1u << 17)) != 0) Anlg.LH = 0f;
				}
				// R3 & 右スティック
				if((BtnDis & (0xfu << 20)) != 0u) {
					if(Anlg.RV < 0f && (BtnDis & (0x1u << 20)) != 0 || Anlg.RV > 0f && (BtnDis & (0x1u << 22)) != 0) Anlg.RV = 0f;
					if(Anlg.RH < 0f && (BtnDis & (0x1u << 23)) != 0 || Anlg.RH > 0f && (BtnDis & (0x1u << 21)) != 0) Anlg.RH = 0f;
				}
			}
			
			Btn = btn;
			
			uint trg = 0u;
			var prv = btn_prv;
			for(int i = 0; i < 16; i++) {
				// For each bit, ((cur<<1)|prev) - 2, masked to two bits, gives the PAD_TRG value.
				// 1,0 gives 0 PUSH; 1,1 gives 1 HOLD; 0,0 wraps to 2 FREE; 0,1 wraps to 3 PULL.
				trg |= ((((btn & 1u) << 1) | (prv & 1u)) - 2u & 3u) << (i + i);
				btn >>= 1;
				prv >>= 1;
			}
			Trg.ButtonTrg = trg;
			
			trg = 0u;
			// The same mapping for the eight stick bits, shifted down into AnlgTrg fields 0-7.
			btn = Btn >> 16;
			prv = btn_prv >> 16;
			for(int i = 0; i < 8; i++) {
				trg |= ((((btn & 1u) << 1) | (prv & 1u)) - 2u & 3u) << (i + i);
				btn >>= 1;
				prv >>= 1;
			}
			Trg.AnlgTrg = trg;
		}
		
		/// <summary>
		/// Counts consecutive calls with btn held in raw pad_data, ignoring BtnDis and Btn. The
		/// caller owns cnt, and it resets to 0 on release. Fires on the first call, then at
		/// frmstart, then every frmrepeat calls after that.
		/// </summary>
		public bool IsBtnRepeat(ref uint cnt, CPPCompatible.Enum<PAD_BTN> btn, int frmrepeat, int frmstart = 0) {
			libdef.assert(frmrepeat > 0);
			if(((int)pad_data.Buttons & (int)btn) != 0) {
				cnt++;
				// Saturates at ~0u instead of wrapping; from then on it returns false while the
				// button is held.
				if(cnt == 0u) {
					cnt = ~0u;
					return false;
				}
			} else {
				cnt = 0u;
				return false;
			}
			if(cnt == 1u) return true;
			if(cnt < frmstart) return false;
			var cntd = (int)cnt - frmstart;
			// For IsBtnRepeatB (repeat 2, start 4): cnt 1 gives true, 2 and 3 false, 4 true, 5
			// false, 6 true, and so on.
			return cntd == 0 || cntd % frmrepeat == 0;
		}
		
		public bool IsBtnRepeatA(ref uint cnt, CPPCompatible.Enum<PAD_BTN> btn) {
			// Fires on the first call, then on every call from the eighth onward.
			return IsBtnRepeat(ref cnt, btn, 1, 8);
		}
		
		public bool IsBtnRepeatB(ref uint cnt, CPPCompatible.Enum<PAD_BTN> btn) {
			return IsBtnRepeat(ref cnt, btn, 2, 4);
		}
		
		/// <summary>
		/// Routes the global pad to the disable-input instance, and clears its input, as the dummy's is.
		/// </summary>
		public static void DisableInput() {
			libdef.g_pPad = libdef.g_Pad = libdef.g_PadDisableInput;
			libdef.g_PadDisableInput.Reset();
		}
		
		/// <summary>
		/// Routes back without resetting g_PadSystem, so its Btn and Trg continue from its last
		/// Update.
		/// </summary>
		public static void EnableInput() {
			libdef.g_pPad = libdef.g_Pad = libdef.g_PadSystem;
		}
		
		public static bool IsDisableInput() {
			return object.ReferenceEquals(libdef.g_pPad, libdef.g_PadDisableInput);
		}
	}
}
