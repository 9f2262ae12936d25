/*
 * Drives one animated hero figure in a dungeon scene as a small state machine: the Begin* methods
 * pick a HeroState and restart the matching sheet, Update advances that sheet once per frame and
 * moves to the next state, and Draw renders the current state's body plus a dark offset copy.
 * Sheets are loaded from paths built by GetHeroPath and sized by per-type, per-animation tables,
 * so the enum orders must match the tables' row and column orders. Three hero types also get a
 * spell overlay. Finish callbacks let the owner chain or repeat actions. A separate damage shake
 * and hit overlay run alongside every state.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia {
	/// <summary>
	/// ƒ_ƒ“ƒWƒ‡ƒ““G‚Ìƒ‰ƒCƒuƒNƒ‰ƒX
	/// </summary>
	public class DungeonHero : IDisposable {
		#region Variables
		/// <summary>
		/// Current state; Update and Draw both switch on it. Writing it directly skips the restarts
		/// the Begin* methods perform.
		/// </summary>
		public HeroState stat = HeroState.Wait;
		private Sprite2D heroSp = null;
		private Sprite2D boneSp = null;
		/// <summary>
		/// Indexed by HeroAnimation. The Win slot stays null until BeginWin fills it.
		/// </summary>
		private FrameAnimation[] heroAnim = new FrameAnimation[(int)HeroAnimation.Max];
		/// <summary>
		/// Indexed by AttackAnimation. It is filled only for the types IsAttackEffect accepts and
		/// stays null for every other type.
		/// </summary>
		private FrameAnimation[] effectAnim = new FrameAnimation[(int)AttackAnimation.Max];
		private FrameAnimation damageFrameAnim = null;
		/// <summary>
		/// Horizontal shake that Draw adds to X. Only the Wait branch of Update advances it, so in
		/// other states Draw reuses whatever value it last held.
		/// </summary>
		private Animation damageAnim = null;

		/// <summary>
		/// Used as a frame counter, not as time. In Wait it counts down a still pause drawn with
		/// heroSp. In Dead it counts up after the death sheet ends.
		/// </summary>
		private float waitCount = 0;
		/// <summary>
		/// Set from BeginWait's bWalk and after an attack. When true, the end of the wait animation
		/// leads into BeginWalkDown instead of another random still pause.
		/// </summary>
		private bool bAttack = false;
		#endregion

		/// <summary>
		/// Builds every resource up front except the Win sheet, which BeginWin loads on first use;
		/// other state changes only restart animations. With async true the textures arrive later; IsLoaded and IsLoadedAll
		/// report when they are ready.
		/// </summary>
		public DungeonHero(HeroType type, int no, bool async = false) {
			Type = type;
			No = no;

			// Hit overlay. Update and Draw run it in every state, and Draw shows it only until
			// IsEndAnimation reports true.
			damageAnim = new Animation(5, false, false, 0);
			damageFrameAnim = new FrameAnimation(
				"/Application/C/HeroData/effect/daidamage.png",
				10,
				5,
				2,
				2,
				false,
				async
			);

			// One sheet per HeroAnimation slot. The Win slot is skipped, so heroAnim[Win] stays
			// null until BeginWin creates it, and IsLoadedAll skips it the same way.
			for(int i = 0; i < (int)HeroAnimation.Max; i++) {
				if(i == (int)HeroAnimation.Win) continue;
				string path = GetHeroPath(Type, No, i);
				heroAnim[i] = new FrameAnimation(
					path,
					frameN[(int)Type, i],
					frameH[(int)Type, i],
					frameV[(int)Type, i],
					frameInterval[(int)Type, i],
					true,
					async);
				// Each sheet starts at Y −100. Draw assigns the real position every frame before
				// drawing.
				heroAnim[i].Y = -100;
			}

			// heroSp loads the suffix-less image that Draw shows during still waits. With async,
			// SetDefaultSize runs in the load delegate because the size is known only once the
			// texture exists.
			heroSp = new Sprite2D(GetHeroPath(Type, No), async);
			heroSp.SetOnLoadDelegate(() => {
				heroSp.SetDefaultSize();
			});
			boneSp = new Sprite2D("/Application/C/HeroData/puz_hero_bone.png", async);
			boneSp.SetOnLoadDelegate(() => {
				boneSp.SetDefaultSize();
			});

			// The effect sheets are created only for Alchemist, Priest and Wizard, matching
			// IsAttackEffect. Wizard uses the same file for both directions.
			if(Type == HeroType.Alchemist) {
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Vert] = new FrameAnimation(
					"/Application/C/HeroData/effect/iwabasira_d.png",
					16, 6, 3, 2, false, async
				);
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Horz] = new FrameAnimation(
					"/Application/C/HeroData/effect/iwabasira_h.png",
					15, 5, 3, 2, false, async
				);
			} else if(Type == HeroType.Priest) {
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Vert] = new FrameAnimation(
					"/Application/C/HeroData/effect/chain_d.png",
					5, 5, 1, 2, false, async
				);
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Horz] = new FrameAnimation(
					"/Application/C/HeroData/effect/chain_h.png",
					5, 1, 5, 2, false, async
				);
			} else if(Type == HeroType.Wizard) {
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Vert] = new FrameAnimation(
					"/Application/C/HeroData/effect/bolcano.png",
					12, 4, 3, 2, false, async
				);
				// •ûŒüŽwŽè
				effectAnim[(int)AttackAnimation.Horz] = new FrameAnimation(
					"/Application/C/HeroData/effect/bolcano.png",
					12, 4, 3, 2, false, async
				);
			}

			// ‰ŠúƒXƒP[ƒ‹
			ScaleX = ScaleY = 2.0f;
			// The hero starts walking down, which overrides the field's Wait default. Scale 2 is
			// already set, so the first Draw uses it.
			BeginWalkDown();
		}

		/// <summary>
		/// Builds basePath + type + "/" + NN + "/puz_" + type + "_" + NN + suffix + ".png". For
		/// example, Warrior, no 3, AttackHorz gives
		/// "/Application/C/HeroData/warrior/03/puz_warrior_03_attack_h.png". With animType −1 the
		/// suffix part is left out entirely.
		/// </summary>
		public static string GetHeroPath(HeroType type, int no, int animType = -1) {
			string typeStr = "hero";
			string noStr = no.ToString();
			string result;
			string animStr = "_wait";

			// A single-character number gets a leading zero, so 3 becomes "03". Longer strings,
			// such as 12, 123 or −5, pass through unchanged.
			if(noStr.Length == 1) noStr = noStr.Insert(0, "0");

			switch(type) {
				case HeroType.Hero: typeStr = "hero"; break;
				case HeroType.Warrior: typeStr = "warrior"; break;
				case HeroType.Priest: typeStr = "priest"; break;
				case HeroType.Wizard: typeStr = "wizard"; break;
				case HeroType.Budo: typeStr = "budo"; break;
				case HeroType.Prophet: typeStr = "prophet"; break;
				case HeroType.Hunter: typeStr = "hunter"; break;
				case HeroType.Ironman: typeStr = "ironman"; break;
				case HeroType.Alchemist: typeStr = "alchemist"; break;
				case HeroType.Pirate: typeStr = "pirate"; break;
				case HeroType.Maou: typeStr = "maou"; break;
			}
			// The case values follow HeroAnimation, and the unnamed constants in the tables use
			// the same index order. An animType outside these cases, other than −1, keeps the
			// "_wait" default.
			switch(animType) {
				case (int)HeroAnimation.Wait: animStr = "_wait"; break;
				case (int)HeroAnimation.WalkDown: animStr = "_walk_d"; break;
				case (int)HeroAnimation.WalkUp: animStr = "_walk_u"; break;
				case (int)HeroAnimation.WalkHorz: animStr = "_walk_h"; break;
				case (int)HeroAnimation.AttackVert: animStr = "_attack_d"; break;
				case (int)HeroAnimation.AttackHorz: animStr = "_attack_h"; break;
				case (int)HeroAnimation.Dead: animStr = "_dead"; break;
				case (int)HeroAnimation.Win: animStr = "_win"; break;
				case (int)HeroAnimation.AttackSp: animStr = "_attack_sp"; break;
			}

			// Every Maou animation resolves to the wait image. The tables still give each Maou
			// column its own sheet values.
			if(type == HeroType.Maou) animStr = "_wait";

			result =
				(animType != -1) ?
				basePath + typeStr + "/" + noStr + "/" + "puz_" + typeStr + "_" + noStr + animStr + ".png" :
				basePath + typeStr + "/" + noStr + "/" + "puz_" + typeStr + "_" + noStr + ".png";

			return result;
		}

		/// <summary>
		/// Builds a single sheet synchronously, always passing false for async. The same table
		/// lookup used in the constructor selects its arguments. BeginWin uses this to create the
		/// Win sheet on demand.
		/// </summary>
		public static FrameAnimation CreateHeroAnimation(HeroType heroType, int no, int animType, bool bLoop) {
			string path = GetHeroPath(heroType, no, animType);
			return new FrameAnimation(
				path,
				frameN[(int)heroType, animType],
				frameH[(int)heroType, animType],
				frameV[(int)heroType, animType],
				frameInterval[(int)heroType, animType],
				bLoop,
				false
			);
		}

		/// <summary>
		/// Releases every sheet and sprite, including a lazily created Win sheet if one exists. The
		/// fields are nulled afterwards, so the instance cannot be drawn or updated after this.
		/// </summary>
		public void Dispose() {
			for(int i = 0; i < (int)HeroAnimation.Max; i++) {
				if(heroAnim[i] != null) heroAnim[i].Dispose();
				heroAnim[i] = null;
			}
			heroSp.Dispose();
			heroSp = null;
			boneSp.Dispose();
			boneSp = null;

			for(int i = 0; i < (int)AttackAnimation.Max; i++) {
				if(effectAnim[i] != null) {
					effectAnim[i].Dispose();
					effectAnim[i] = null;
				}
			}

			damageFrameAnim.Dispose();
			damageFrameAnim = null;
		}

		/// <summary>
		/// ‘Ò‹@ó‘Ô‚É“ü‚Á‚½Žž‚ÉŒÄ‚Î‚ê‚éƒR[ƒ‹ƒoƒbƒNŠÖ”‚ÌDelegate‚ðƒZƒbƒg
		/// </summary>
		public void SetWaitToWalkDelegate(OnWaitToWalkDelegate proc) {
			// Only one callback is kept; a new call replaces the previous one. It fires from
			// Update when a still pause counts down to zero.
			onWaitToWalkDelegate = proc;
		}

		/// <summary>
		/// XV
		/// </summary>
		public void Update(float elapsedTime) {
			// The hit overlay advances before the state switch, so it keeps playing through any
			// state change.
			damageFrameAnim.Update(elapsedTime);
			switch(stat) {
				case HeroState.Wait:
					// Only this state advances the shake.
					damageAnim.Process(elapsedTime);
					// This is a still pause, counted down one step per Update call regardless of
					// elapsedTime. When it reaches zero, the wait sheet restarts and the owner is
					// told the pause ended.
					if(waitCount > 0) {
						if(--waitCount == 0) {
							heroAnim[(int)HeroAnimation.Wait].Setup(8, false, true);
							if(onWaitToWalkDelegate != null) onWaitToWalkDelegate();
						}
					} else {
						// No pause is pending, so the wait sheet plays. When it ends, either a new
						// random pause starts or, after an attack, the hero walks down.
						heroAnim[(int)HeroAnimation.Wait].Update(elapsedTime);
						if(heroAnim[(int)HeroAnimation.Wait].IsEndAnimation()) {
							if(!bAttack) {
								// When GetI returns a non-negative value, this yields a pause of
								// 30 to 149 updates.
								waitCount = 30 + (PuzzleBase.sRandom.GetI() % 120);
							} else {
								BeginWalkDown();
							}
						}
					}
					break;
				case HeroState.WalkDown:
					heroAnim[(int)HeroAnimation.WalkDown].Update(elapsedTime);
					break;
				case HeroState.WalkUp:
					heroAnim[(int)HeroAnimation.WalkUp].Update(elapsedTime);
					break;
				case HeroState.WalkHorz:
					heroAnim[(int)HeroAnimation.WalkHorz].Update(elapsedTime);
					break;
				case HeroState.AttackVert:
					heroAnim[(int)HeroAnimation.AttackVert].Update(elapsedTime);
					if(IsAttackEffect()) {
						effectAnim[(int)AttackAnimation.Vert].Update(elapsedTime);
					}
					if(heroAnim[(int)HeroAnimation.AttackVert].IsEndAnimation()) {
						// If the finish callback returns true, the attack sheet and its effect are
						// rearmed for another swing. A null callback or a false result leaves the
						// attack.
						if(onFinishAttackDelegate != null && onFinishAttackDelegate()) {
							heroAnim[(int)HeroAnimation.AttackVert].Setup(2, false, false);
							if(IsAttackEffect()) {
								effectAnim[(int)AttackAnimation.Vert].Setup(2, false, false);
							}
						} else {
							// After an attack the hero pauses for 20 updates, then plays the wait
							// sheet, then walks down. bAttack must be set after BeginWait, because
							// BeginWait overwrites it with bWalk.
							BeginWait(20, false);
							bAttack = true;
						}
					}
					break;
				case HeroState.AttackHorz:
					heroAnim[(int)HeroAnimation.AttackHorz].Update(elapsedTime);
					if(IsAttackEffect()) {
						effectAnim[(int)AttackAnimation.Horz].Update(elapsedTime);
					}
					if(heroAnim[(int)HeroAnimation.AttackHorz].IsEndAnimation()) {
						if(onFinishAttackDelegate != null && onFinishAttackDelegate()) {
							heroAnim[(int)HeroAnimation.AttackHorz].Setup(2, false, false);
							if(IsAttackEffect()) {
								effectAnim[(int)AttackAnimation.Horz].Setup(2, false, false);
							}
						} else {
							BeginWait(20, false);
							bAttack = true;
						}
					}
					break;
				case HeroState.Dead:
					heroAnim[(int)HeroAnimation.Dead].Update(elapsedTime);
					if(heroAnim[(int)HeroAnimation.Dead].IsEndAnimation()) {
						// This is a post-increment test, so the switch to Bone happens on the 32nd
						// update after the death sheet ends, when waitCount reads 31.
						if(waitCount++ > 30) stat = HeroState.Bone;
					}
					break;
				case HeroState.Bone:
					// The death callback fires only once, because it is cleared right after the
					// call.
					if(onFinishDeadDelegate != null) {
						onFinishDeadDelegate();
						onFinishDeadDelegate = null;
					}
					break;
				case HeroState.Win:
					heroAnim[(int)HeroAnimation.Win].Update(elapsedTime);
					break;
				case HeroState.SpecialAttack:
					heroAnim[(int)HeroAnimation.AttackSp].Update(elapsedTime);
					if(heroAnim[(int)HeroAnimation.AttackSp].IsEndAnimation()) {
						// The state is set to Wait directly, without BeginWait, so waitCount and
						// the wait sheet keep their old values. A BeginWait call made from the
						// callback returns early because the state is already Wait.
						stat = HeroState.Wait;
						if(onFinishSpecialAttackDelegate != null) onFinishSpecialAttackDelegate();
					}
					break;
			}
		}

		/// <summary>
		/// •`‰æ
		/// </summary>
		public void Draw() {
			switch(stat) {
				case HeroState.Wait:
					// During a still pause the static heroSp image is drawn instead of the wait
					// sheet. The same two-pass pattern is used: a body at gray 128, then an offset
					// copy at gray 8. Maou is never shaken here.
					if(waitCount > 0) {
						// puyoPuyo‚Ì‚Æ‚«‚Í‰e‰\Ž¦ƒVƒFƒCƒN
						heroSp.R = heroSp.G = heroSp.B = 128;
						heroSp.X = X;
						if(Type != HeroType.Maou) {
							heroSp.X += damageAnim.GetNowValue();
						}
						heroSp.Y = Y;
						heroSp.Z = Z;
						heroSp.ScaleX = ScaleX;
						heroSp.ScaleY = ScaleY;
						heroSp.Draw();
						heroSp.X = heroSp.X + 5;
						heroSp.Y = heroSp.Y - 5;
						heroSp.Z = Z + 1;
						heroSp.R = heroSp.G = heroSp.B = 8;
						heroSp.Draw();
					} else {
						heroAnim[(int)HeroAnimation.Wait].R = heroAnim[(int)HeroAnimation.Wait].G = heroAnim[(int)HeroAnimation.Wait].B = 128;
						heroAnim[(int)HeroAnimation.Wait].X = X;
						if(Type != HeroType.Maou) {
							heroAnim[(int)HeroAnimation.Wait].X += damageAnim.GetNowValue();
						}
						heroAnim[(int)HeroAnimation.Wait].Y = Y;
						heroAnim[(int)HeroAnimation.Wait].Z = Z;
						heroAnim[(int)HeroAnimation.Wait].ScaleX = ScaleX;
						heroAnim[(int)HeroAnimation.Wait].ScaleY = ScaleY;
						heroAnim[(int)HeroAnimation.Wait].Draw();
						heroAnim[(int)HeroAnimation.Wait].X = heroAnim[(int)HeroAnimation.Wait].X + 5;
						heroAnim[(int)HeroAnimation.Wait].Y = heroAnim[(int)HeroAnimation.Wait].Y - 5;
						heroAnim[(int)HeroAnimation.Wait].Z = Z + 1;
						// This second pass is the shadow. Every state uses the same pattern: an
						// offset of +5 on X and −5 on Y, colour 0, and a Z one above the body.
						heroAnim[(int)HeroAnimation.Wait].R = heroAnim[(int)HeroAnimation.Wait].G = heroAnim[(int)HeroAnimation.Wait].B = 0;
						heroAnim[(int)HeroAnimation.Wait].Draw();
					}
					break;
				case HeroState.WalkDown:
					// The walk and attack states add the shake for every type, Maou included. The
					// Dead, Bone and Win states do not add it.
					heroAnim[(int)HeroAnimation.WalkDown].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.WalkDown].Y = Y;
					heroAnim[(int)HeroAnimation.WalkDown].Z = Z;
					heroAnim[(int)HeroAnimation.WalkDown].R = heroAnim[(int)HeroAnimation.WalkDown].G = heroAnim[(int)HeroAnimation.WalkDown].B = 128;
					heroAnim[(int)HeroAnimation.WalkDown].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.WalkDown].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.WalkDown].Draw();
					heroAnim[(int)HeroAnimation.WalkDown].X = heroAnim[(int)HeroAnimation.WalkDown].X + 5;
					heroAnim[(int)HeroAnimation.WalkDown].Y = heroAnim[(int)HeroAnimation.WalkDown].Y - 5;
					heroAnim[(int)HeroAnimation.WalkDown].Z = Z + 1;
					heroAnim[(int)HeroAnimation.WalkDown].R = heroAnim[(int)HeroAnimation.WalkDown].G = heroAnim[(int)HeroAnimation.WalkDown].B = 0;
					heroAnim[(int)HeroAnimation.WalkDown].Draw();
					break;
				case HeroState.WalkUp:
					heroAnim[(int)HeroAnimation.WalkUp].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.WalkUp].Y = Y;
					heroAnim[(int)HeroAnimation.WalkUp].Z = Z;
					heroAnim[(int)HeroAnimation.WalkUp].R = heroAnim[(int)HeroAnimation.WalkUp].G = heroAnim[(int)HeroAnimation.WalkUp].B = 128;
					heroAnim[(int)HeroAnimation.WalkUp].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.WalkUp].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.WalkUp].Draw();
					heroAnim[(int)HeroAnimation.WalkUp].X = heroAnim[(int)HeroAnimation.WalkUp].X + 5;
					heroAnim[(int)HeroAnimation.WalkUp].Y = heroAnim[(int)HeroAnimation.WalkUp].Y - 5;
					// WalkUp's offset copy uses Z + 5, where the other states use Z + 1.
					heroAnim[(int)HeroAnimation.WalkUp].Z = Z + 5;
					heroAnim[(int)HeroAnimation.WalkUp].R = heroAnim[(int)HeroAnimation.WalkUp].G = heroAnim[(int)HeroAnimation.WalkUp].B = 0;
					heroAnim[(int)HeroAnimation.WalkUp].Draw();
					break;
				case HeroState.WalkHorz:
					heroAnim[(int)HeroAnimation.WalkHorz].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.WalkHorz].Y = Y;
					heroAnim[(int)HeroAnimation.WalkHorz].Z = Z;
					heroAnim[(int)HeroAnimation.WalkHorz].R = heroAnim[(int)HeroAnimation.WalkHorz].G = heroAnim[(int)HeroAnimation.WalkHorz].B = 128;
					heroAnim[(int)HeroAnimation.WalkHorz].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.WalkHorz].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.WalkHorz].Draw();
					heroAnim[(int)HeroAnimation.WalkHorz].X = heroAnim[(int)HeroAnimation.WalkHorz].X + 5;
					heroAnim[(int)HeroAnimation.WalkHorz].Y = heroAnim[(int)HeroAnimation.WalkHorz].Y - 5;
					heroAnim[(int)HeroAnimation.WalkHorz].Z = Z + 1;
					heroAnim[(int)HeroAnimation.WalkHorz].R = heroAnim[(int)HeroAnimation.WalkHorz].G = heroAnim[(int)HeroAnimation.WalkHorz].B = 0;
					heroAnim[(int)HeroAnimation.WalkHorz].Draw();
					break;
				case HeroState.AttackVert:
					heroAnim[(int)HeroAnimation.AttackVert].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.AttackVert].Y = Y;
					heroAnim[(int)HeroAnimation.AttackVert].Z = Z;
					heroAnim[(int)HeroAnimation.AttackVert].R = heroAnim[(int)HeroAnimation.AttackVert].G = heroAnim[(int)HeroAnimation.AttackVert].B = 128;
					heroAnim[(int)HeroAnimation.AttackVert].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.AttackVert].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.AttackVert].Draw();
					// The effect is drawn between the body and its offset copy, at Z − 5, with a
					// vertical offset that depends on the type.
					if(IsAttackEffect()) {
						if(Type == HeroType.Alchemist) {
							effectAnim[(int)AttackAnimation.Vert].Y = Y + 80;
						} else if(Type == HeroType.Priest) {
							effectAnim[(int)AttackAnimation.Vert].Y = Y + 100;
						} else if(Type == HeroType.Wizard) {
							effectAnim[(int)AttackAnimation.Vert].Y = Y + 70;
						}
						effectAnim[(int)AttackAnimation.Vert].X = X;
						effectAnim[(int)AttackAnimation.Vert].Z = Z - 5;
						effectAnim[(int)AttackAnimation.Vert].ScaleX = ScaleX;
						effectAnim[(int)AttackAnimation.Vert].ScaleY = ScaleY;
						effectAnim[(int)AttackAnimation.Vert].Draw();
					}
					heroAnim[(int)HeroAnimation.AttackVert].X = heroAnim[(int)HeroAnimation.AttackVert].X + 5;
					heroAnim[(int)HeroAnimation.AttackVert].Y = heroAnim[(int)HeroAnimation.AttackVert].Y - 5;
					heroAnim[(int)HeroAnimation.AttackVert].Z = Z + 1;
					heroAnim[(int)HeroAnimation.AttackVert].R = heroAnim[(int)HeroAnimation.AttackVert].G = heroAnim[(int)HeroAnimation.AttackVert].B = 0;
					heroAnim[(int)HeroAnimation.AttackVert].Draw();
					break;
				case HeroState.AttackHorz:
					heroAnim[(int)HeroAnimation.AttackHorz].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.AttackHorz].Y = Y;
					heroAnim[(int)HeroAnimation.AttackHorz].Z = Z;
					heroAnim[(int)HeroAnimation.AttackHorz].R = heroAnim[(int)HeroAnimation.AttackHorz].G = heroAnim[(int)HeroAnimation.AttackHorz].B = 128;
					heroAnim[(int)HeroAnimation.AttackHorz].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.AttackHorz].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.AttackHorz].Draw();
					if(IsAttackEffect()) {
						if(Type == HeroType.Alchemist) {
							// The horizontal effect sits 100 units toward the side the hero faces.
							// Facing is read from the body sheet's mirroring, and the effect is
							// mirrored the same way.
							effectAnim[(int)AttackAnimation.Horz].X = X + (heroAnim[(int)HeroAnimation.AttackHorz].IsReverseH() ? 100 : -100);
							effectAnim[(int)AttackAnimation.Horz].Y = Y + 30;
						} else if(Type == HeroType.Priest) {
							effectAnim[(int)AttackAnimation.Horz].X = X + (heroAnim[(int)HeroAnimation.AttackHorz].IsReverseH() ? 100 : -100);
							effectAnim[(int)AttackAnimation.Horz].Y = Y + 10;
						} else if(Type == HeroType.Wizard) {
							effectAnim[(int)AttackAnimation.Horz].X = X + (heroAnim[(int)HeroAnimation.AttackHorz].IsReverseH() ? 100 : -100);
							effectAnim[(int)AttackAnimation.Horz].Y = Y - 10;
						}
						effectAnim[(int)AttackAnimation.Horz].Z = Z - 5;
						effectAnim[(int)AttackAnimation.Horz].ScaleX = ScaleX;
						effectAnim[(int)AttackAnimation.Horz].ScaleY = ScaleY;
						effectAnim[(int)AttackAnimation.Horz].ReverseH(heroAnim[(int)HeroAnimation.AttackHorz].IsReverseH());
						effectAnim[(int)AttackAnimation.Horz].Draw();
					}
					heroAnim[(int)HeroAnimation.AttackHorz].X = heroAnim[(int)HeroAnimation.AttackHorz].X + 5;
					heroAnim[(int)HeroAnimation.AttackHorz].Y = heroAnim[(int)HeroAnimation.AttackHorz].Y - 5;
					heroAnim[(int)HeroAnimation.AttackHorz].Z = Z + 1;
					heroAnim[(int)HeroAnimation.AttackHorz].R = heroAnim[(int)HeroAnimation.AttackHorz].G = heroAnim[(int)HeroAnimation.AttackHorz].B = 0;
					heroAnim[(int)HeroAnimation.AttackHorz].Draw();
					break;
				case HeroState.Dead:
					heroAnim[(int)HeroAnimation.Dead].X = X;
					heroAnim[(int)HeroAnimation.Dead].Y = Y;
					heroAnim[(int)HeroAnimation.Dead].Z = Z;
					heroAnim[(int)HeroAnimation.Dead].R = heroAnim[(int)HeroAnimation.Dead].G = heroAnim[(int)HeroAnimation.Dead].B = 128;
					heroAnim[(int)HeroAnimation.Dead].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.Dead].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.Dead].Draw();
					heroAnim[(int)HeroAnimation.Dead].X = heroAnim[(int)HeroAnimation.Dead].X + 5;
					heroAnim[(int)HeroAnimation.Dead].Y = heroAnim[(int)HeroAnimation.Dead].Y - 5;
					heroAnim[(int)HeroAnimation.Dead].Z = Z + 1;
					heroAnim[(int)HeroAnimation.Dead].R = heroAnim[(int)HeroAnimation.Dead].G = heroAnim[(int)HeroAnimation.Dead].B = 0;
					heroAnim[(int)HeroAnimation.Dead].Draw();
					break;
				// The bone sprite replaces the body with no offset copy. It is raised 25 above Y.
				case HeroState.Bone:
					boneSp.X = X;
					boneSp.Y = Y - 25;
					boneSp.Z = Z;
					boneSp.ScaleX = ScaleX;
					boneSp.ScaleY = ScaleY;
					boneSp.Draw();
					break;
				case HeroState.Win:
					heroAnim[(int)HeroAnimation.Win].X = X;
					heroAnim[(int)HeroAnimation.Win].Y = Y;
					heroAnim[(int)HeroAnimation.Win].Z = Z;
					heroAnim[(int)HeroAnimation.Win].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.Win].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.Win].R = heroAnim[(int)HeroAnimation.Win].G = heroAnim[(int)HeroAnimation.Win].B = 128;
					heroAnim[(int)HeroAnimation.Win].Draw();
					heroAnim[(int)HeroAnimation.Win].X = heroAnim[(int)HeroAnimation.Win].X + 5;
					heroAnim[(int)HeroAnimation.Win].Y = heroAnim[(int)HeroAnimation.Win].Y - 5;
					heroAnim[(int)HeroAnimation.Win].Z = Z + 1;
					heroAnim[(int)HeroAnimation.Win].R = heroAnim[(int)HeroAnimation.Win].G = heroAnim[(int)HeroAnimation.Win].B = 0;
					heroAnim[(int)HeroAnimation.Win].Draw();
					break;
				case HeroState.SpecialAttack:
					heroAnim[(int)HeroAnimation.AttackSp].X = X + damageAnim.GetNowValue();
					heroAnim[(int)HeroAnimation.AttackSp].Y = Y;
					heroAnim[(int)HeroAnimation.AttackSp].Z = Z;
					heroAnim[(int)HeroAnimation.AttackSp].ScaleX = ScaleX;
					heroAnim[(int)HeroAnimation.AttackSp].ScaleY = ScaleY;
					heroAnim[(int)HeroAnimation.AttackSp].R = heroAnim[(int)HeroAnimation.AttackSp].G = heroAnim[(int)HeroAnimation.AttackSp].B = 128;
					heroAnim[(int)HeroAnimation.AttackSp].Draw();
					heroAnim[(int)HeroAnimation.AttackSp].X = heroAnim[(int)HeroAnimation.AttackSp].X + 5;
					heroAnim[(int)HeroAnimation.AttackSp].Y = heroAnim[(int)HeroAnimation.AttackSp].Y - 5;
					heroAnim[(int)HeroAnimation.AttackSp].Z = Z + 1;
					heroAnim[(int)HeroAnimation.AttackSp].R = heroAnim[(int)HeroAnimation.AttackSp].G = heroAnim[(int)HeroAnimation.AttackSp].B = 0;
					heroAnim[(int)HeroAnimation.AttackSp].Draw();
					break;
			}

			// The hit overlay is drawn after whatever the state drew, at Z − 1, and without scale
			// being set.
			if(!damageFrameAnim.IsEndAnimation()) {
				damageFrameAnim.X = X;
				damageFrameAnim.Y = Y;
				damageFrameAnim.Z = Z - 1;
				damageFrameAnim.Draw();
			}
		}

		/// <summary>
		/// ƒ_ƒ[ƒWƒ‚[ƒVƒ‡ƒ“ŠJŽn
		/// </summary>
		public bool BeginDamage() {
			// Rebuilds the five-frame shake and plays it forward. Keyframes 1 to 3 carry 3, −3 and
			// 3 as their second argument, and ResetDamage replaces those with 0. The shake
			// restarts on every call.
			damageAnim.Reset();
			damageAnim.SetFrame(0, 0, 1, 0);
			damageAnim.SetFrame(1, 3, 2, 0);
			damageAnim.SetFrame(2, -3, 2, 0);
			damageAnim.SetFrame(3, 3, 1, 0);
			damageAnim.SetFrame(4, 0, 0, 0);
			damageAnim.SetForward();

			// The hit overlay restarts only if it has finished and the type is not Maou. A hit
			// during a running overlay restarts the shake but returns false.
			if(Type != HeroType.Maou && damageFrameAnim.IsEndAnimation()) {
				damageFrameAnim.Setup(2, false, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// ‘Ò‹@ó‘ÔŠJŽn”ÍˆÍÝ’è
		/// </summary>
		public void BeginWait(int count = -1, bool bWalk = false) {
			// Calling this while already waiting keeps the current pause and flags unchanged.
			if(stat == HeroState.Wait) return;
			stat = HeroState.Wait;
			// A count of −1 picks a random pause. Any other value, including 0, is used as given.
			// With 0, Update skips the pause and plays the wait sheet at once.
			waitCount = (count != -1) ? count : 30 + (PuzzleBase.sRandom.GetI() % 120);
			heroAnim[(int)HeroAnimation.Wait].Setup(8, false, true);
			bAttack = bWalk;
		}

		/// <summary>
		/// •à‚«ó‘ÔŠJŽn
		/// </summary>
		public void BeginWalkDown() {
			// Only the state changes here. The walk sheet was created looping and continues from
			// its current frame.
			stat = HeroState.WalkDown;
		}

		/// <summary>
		/// ãŒüŒü‚«•à‚«ó‘ÔŠJŽn
		/// </summary>
		public void BeginWalkUp() {
			stat = HeroState.WalkUp;
		}

		/// <summary>
		/// ³‰½•üŒü•à‚«ó‘ÔŠJŽn
		/// </summary>
		public void BeginWalkHorz(bool isRight = false) {
			// isRight true mirrors the walk sheet. false leaves it unmirrored.
			stat = HeroState.WalkHorz;
			heroAnim[(int)HeroAnimation.WalkHorz].ReverseH(isRight);
		}

		/// <summary>
		/// €–SŠJŽn
		/// </summary>
		public bool BeginDead(OnFinishDeadDelegate proc = null) {
			// Once dying or dead, further death requests are refused and return false, so the
			// first callback is kept.
			if(stat == HeroState.Dead || stat == HeroState.Bone) return false;
			stat = HeroState.Dead;
			heroAnim[(int)HeroAnimation.Dead].Setup(2, false, false);
			// waitCount is reused as the post-death counter that Update checks.
			waitCount = 0;
			onFinishDeadDelegate = proc;
			return true;
		}

		/// <summary>
		/// UŒ‚ŠJŽn
		/// </summary>
		public bool BeginAttack(HeroAttackDir dir, OnFinishAttackDelegate proc = null) {
			// A new attack is refused while any attack or the special attack is running. Wait,
			// walk, Dead, Bone and Win states all accept it.
			if(stat == HeroState.SpecialAttack) return false;
			if(stat == HeroState.AttackVert || stat == HeroState.AttackHorz) return false;
			if(dir == HeroAttackDir.Vert) {
				heroAnim[(int)HeroAnimation.AttackVert].Setup(2, false, false);
				if(IsAttackEffect()) {
					effectAnim[(int)AttackAnimation.Vert].Setup(2, false, false);
				}
				stat = HeroState.AttackVert;
			} else {
				// Both Left and Right take this branch. Only Right mirrors the sheet.
				heroAnim[(int)HeroAnimation.AttackHorz].ReverseH(dir == HeroAttackDir.Right);
				heroAnim[(int)HeroAnimation.AttackHorz].Setup(2, false, false);
				if(IsAttackEffect()) {
					effectAnim[(int)AttackAnimation.Horz].Setup(2, false, false);
				}
				stat = HeroState.AttackHorz;
			}
			// The callback is replaced on every accepted attack, so passing null clears an earlier
			// one.
			onFinishAttackDelegate = proc;
			return true;
		}

		/// <summary>
		/// •KŽEŠJŽn
		/// </summary>
		public void BeginSpecialAttack(OnFinishSpecialAttackDelegate proc = null) {
			// Only a running special attack blocks this. Any other state, including Dead, Bone and
			// an active attack, is interrupted.
			if(stat == HeroState.SpecialAttack) return;
			heroAnim[(int)HeroAnimation.AttackSp].Setup(4, false, false);
			stat = HeroState.SpecialAttack;
			onFinishSpecialAttackDelegate = proc;
		}

		/// <summary>
		/// ‚‚Ý‚ç‚¢ŠJŽn
		/// </summary>
		public void BeginWin() {
			// The Win sheet is created on first use, with looping enabled and loaded
			// synchronously. Later calls reuse it.
			if(heroAnim[(int)HeroAnimation.Win] == null) {
				heroAnim[(int)HeroAnimation.Win] = CreateHeroAnimation(Type, No, (int)HeroAnimation.Win, true);
				heroAnim[(int)HeroAnimation.Win].Y = -100;
			}
			heroAnim[(int)HeroAnimation.Win].Setup(4, false, false);
			stat = HeroState.Win;
		}

		/// <summary>
		/// UŒ‚Žž‚ÉŽg—p‚·‚éƒGƒtƒFƒNƒgƒAƒjƒ‚ÌŒŸõ
		/// </summary>
		public void ResetDamage() {
			// Reloads the shake with the same five-frame layout as BeginDamage but with every
			// second argument set to 0.
			damageAnim.Reset();
			damageAnim.SetFrame(0, 0, 1, 0);
			damageAnim.SetFrame(1, 0, 2, 0);
			damageAnim.SetFrame(2, 0, 2, 0);
			damageAnim.SetFrame(3, 0, 1, 0);
			damageAnim.SetFrame(4, 0, 0, 0);
			damageAnim.SetForward();
		}

		/// <summary>
		/// Requires every constructed sheet plus both sprites to be loaded. heroAnim[Win] is created
		/// only by BeginWin, so it is skipped.
		/// </summary>
		public bool IsLoadedAll() {
			for(int i = 0; i < (int)HeroAnimation.Max; i++) {
				if(i == (int)HeroAnimation.Win) continue;
				// The loop indexes each non-Win slot directly, so it expects the constructor to
				// have filled all of them.
				if(!heroAnim[i].IsLoaded()) return false;
			}
			if(!heroSp.IsLoaded) return false;
			if(!boneSp.IsLoaded) return false;
			return true;
		}

		public bool IsLoaded() {
			// GetTexture is called on five sheets and heroSp's texture is read before any IsLoaded
			// test.
			heroAnim[(int)HeroAnimation.Wait].GetTexture();
			heroAnim[(int)HeroAnimation.WalkDown].GetTexture();
			heroAnim[(int)HeroAnimation.AttackVert].GetTexture();
			heroAnim[(int)HeroAnimation.AttackHorz].GetTexture();
			heroAnim[(int)HeroAnimation.Dead].GetTexture();
			Sce.PlayStation.Core.Graphics.Texture2D tex = heroSp.Material.Texture;

			// Only Wait, WalkDown, AttackVert, AttackHorz, Dead and heroSp are checked. WalkUp,
			// WalkHorz, AttackSp and boneSp may still be loading when this returns true.
			if(!heroAnim[(int)HeroAnimation.Wait].IsLoaded()) return false;
			if(!heroAnim[(int)HeroAnimation.WalkDown].IsLoaded()) return false;
			if(!heroAnim[(int)HeroAnimation.AttackVert].IsLoaded()) return false;
			if(!heroAnim[(int)HeroAnimation.AttackHorz].IsLoaded()) return false;
			if(!heroAnim[(int)HeroAnimation.Dead].IsLoaded()) return false;
			if(!heroSp.IsLoaded) return false;
			return true;
		}

		public bool IsAttackEffect() {
			// Every effectAnim access in Update, Draw and BeginAttack goes through this check, so
			// the null effect slots of other types are never touched.
			if(Type == HeroType.Alchemist || Type == HeroType.Priest || Type == HeroType.Wizard) return true;
			return false;
		}

		// Member Properties
		public HeroType Type { get; set; }
		public int No { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Z { get; set; }
		public float ScaleX { get; set; }
		public float ScaleY { get; set; }

		#region Events and Delegate
		/// <summary>
		/// Each callback slot holds one delegate at a time. Only the death callback is cleared
		/// after it fires.
		/// </summary>
		private OnWaitToWalkDelegate onWaitToWalkDelegate = null;
		private OnFinishDeadDelegate onFinishDeadDelegate = null;
		private OnFinishAttackDelegate onFinishAttackDelegate = null;
		private OnFinishSpecialAttackDelegate onFinishSpecialAttackDelegate = null;
		#endregion

		#region define, const parameters
		private const string basePath = "/Application/C/HeroData/";

		/// <summary>
		/// Rows are indexed by (int)HeroType and columns by (int)HeroAnimation. Each table must
		/// keep 11 rows and 9 columns in those orders.
		/// </summary>
		private static int[,] frameN = new int[,] {
		{4,10,10,10,5,5,12,27,8}, /*hero*/
		{4,10,10,10,13,13,12,21,7},/*wari*/
		{4,10,10,10,8,8,11,22,20}, /*mah*/
		{4,10,10,10,11,10,9,18,8}, /*maou*/
		{4,12,12,12,9,10,13,18,14},/*ko*/
		{4,8,8,8,17,17,15,18,27}, /*end*/
		{12,8,7,10,10,9,13,25,17},
		{4,10,10,5,10,10,16,10,19},
		{4,10,10,11,10,10,27,18,11},
		{4,10,10,10,5,5,12,36,8},
		{10,10,10,10,13,13,12,21,7},
	};
		private static int[,] frameH = new int[,] {
		{4,5,5,5,3,3,6,6,4}, /*hero*/
		{4,5,5,5,5,5,5,6,4}, /*wari*/
		{4,5,5,5,4,4,6,6,5}, /*mah*/
		{4,5,5,5,4,4,5,6,4}, /*maou*/
		{4,6,6,6,5,5,7,6,7},
		{4,4,4,4,6,6,5,6,7},
		{4,4,4,5,5,5,5,5,5},
		{4,5,5,5,5,5,4,5,5},
		{4,5,5,4,4,5,5,6,4},
		{4,5,5,5,5,5,4,6,4},
		{5,5,5,5,5,5,5,6,4},
	};
		private static int[,] frameV = new int[,] {
		{ 1, 2, 2, 2, 2, 2,2,5,2 }, /*hero*/
		{1,2,2,2,3,3,3,4,2}, /*wari*/
		{1,2,2,2,2,2,2,4,4}, /*mah*/
		{1,2,2,2,3,3,2,3,2}, /*maou*/
		{ 1, 2, 2, 2, 2, 2,2,3,2},
		{ 1, 2, 2, 2, 3, 3,3,3,4},
		{3,2,2,2,2,2,3,5,4},
		{ 1, 2, 2, 1, 2,2,4,2,4},
		{1,2,2,3,3,2,6,3,3},
		{1,2,2,2,1,1,3,6,2},
		{2,2,2,2,3,3,3,4,2},
	};
		/// <summary>
		/// Every row of this table holds the same values.
		/// </summary>
		private static int[,] frameInterval = new int[,] {
		{8,2,2,2,4,4,8,2,4}, /*hero*/
		{8,2,2,2,4,4,8,2,4}, /*wari*/
		{8,2,2,2,4,4,8,2,4}, /*mah*/
		{8,2,2,2,4,4,8,2,4}, /*maou*/
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
		{8,2,2,2,4,4,8,2,4},
	};
		/// <summary>
		/// The order must match the table rows. Max equals the row count, 11.
		/// </summary>
		public enum HeroType {
			Hero = 0,
			Warrior,
			Priest,
			Wizard,
			Budo,
			Prophet,
			Hunter,
			Ironman,
			Alchemist,
			Pirate,
			Maou,
			Max
		}
		/// <summary>
		/// Vert takes the vertical attack path. Left and Right share the horizontal sheet and
		/// differ only in mirroring.
		/// </summary>
		public enum HeroAttackDir {
			Vert = 0,
			Left,
			Right,
		}
		public const int TypeHero = 0;
		public const int TypeWarrior = 1;
		public const int TypePriest = 2;
		public const int TypeWizard = 3;
		public const int TypeBudo = 4;
		public const int TypeProphet = 5;
		public const int TypeHunter = 6;
		public const int TypeIronman = 7;
		public const int TypeAlchemist = 8;
		public const int TypePirate = 9;
		/// <summary>
		/// TypeHeroMax has the same value as TypeMaou. A loop that stops below it covers every type
		/// except Maou.
		/// </summary>
		public const int TypeHeroMax = 10;

		public const int TypeMaou = 10;
		public const int TypeMax = 11;
		/// <summary>
		/// This order differs from HeroAnimation, where AttackSp sits before Dead, so a state value
		/// cannot be used directly as an animation index.
		/// </summary>
		public enum HeroState {
			Wait = 0,
			WalkDown,
			WalkUp,
			WalkHorz,
			AttackVert,
			AttackHorz,
			Dead,
			Bone,
			Win,
			SpecialAttack,
		}

		/// <summary>
		/// The order must match GetHeroPath's suffix switch and the table columns. Max equals the
		/// column count, 9.
		/// </summary>
		public enum HeroAnimation {
			Wait = 0,
			WalkDown,
			WalkUp,
			WalkHorz,
			AttackVert,
			AttackHorz,
			AttackSp,
			Dead,
			Win,
			Max
		}
		public enum AttackAnimation {
			Vert = 0,
			Horz,
			Max
		}
		/// <summary>
		/// These are integer copies of the HeroAnimation values, for callers that pass animType as
		/// an int, such as CreateHeroAnimation.
		/// </summary>
		public const int AnimWait = (int)HeroAnimation.Wait;
		public const int AnimWalkD = (int)HeroAnimation.WalkDown;
		public const int AnimWalkU = (int)HeroAnimation.WalkUp;
		public const int AnimWalkH = (int)HeroAnimation.WalkHorz;
		public const int AnimAtkV = (int)HeroAnimation.AttackVert;
		public const int AnimAtkH = (int)HeroAnimation.AttackHorz;
		public const int AnimAtkS = (int)HeroAnimation.AttackSp;
		public const int AnimDead = (int)HeroAnimation.Dead;
		public const int AnimWin = (int)HeroAnimation.Win;
		private const int AnimMax = (int)HeroAnimation.Max;

		/// <summary>
		/// These are integer copies of the AttackAnimation indices used for effectAnim.
		/// </summary>
		public const int EffectV = (int)AttackAnimation.Vert;
		public const int EffectH = (int)AttackAnimation.Horz;
		public const int EffectMax = (int)AttackAnimation.Max;
		#endregion
	}
}
