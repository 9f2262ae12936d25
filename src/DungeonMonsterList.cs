/*
 * Keeps a pool of DungeonMonster objects that are created ahead of time and switched on one at a
 * time when an attack spawns them. It then drives them through attack, damage and death. A spawned
 * monster takes the next of three sides around a target point, picked by how many monsters are
 * already alive. GetMovePos turns a side and slot into a position and depth, and CalcMovePos later
 * slides a monster down into a free lower slot. Update, Draw and the query methods act only on
 * enabled monsters.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel;
using Sce.PlayStation.Core.Audio;

namespace Mellavia
{
	public class DungeonMonsterList : List<DungeonMonster>, IDisposable
	{
		/// <summary>
		/// Monster type and count from the latest CreateList call.
		/// </summary>
		MonsterType type;
		int max;

		public EndlessDungeon Parent{get;set;}
		/// <summary>
		/// Base depth that each spawned monster's Z is offset from.
		/// </summary>
		public float Z{get;set;}
		/// <summary>
		/// Controls only the attack sound in BeginAttack(proc), and starts as true.
		/// </summary>
		public bool IsAttack{get;set;}

		public DungeonMonsterList(EndlessDungeon parent)
		{
			Parent = parent;
			IsAttack = true;
		}

		/// <summary>
		/// Appends num monsters without clearing the list, so a second call grows the pool.
		/// </summary>
		public void CreateList(MonsterType monsterType, int num, bool bAsync = false)
		{
			type = monsterType;
			max = num;
			for(int i = 0; i < max; i ++){
				Add(new DungeonMonster(this, type, bAsync));
			}
		}

		public void Dispose()
		{
			for(int i = 0; i < Count; i ++){
				this[i].Dispose();
				this[i] = null;
			}
			Clear();
		}

		public void Update(float elapsedTime)
		{
			MonsterSoundEffect.ClearSoundNum();
			foreach(DungeonMonster o in this){
				if(o.Enable){
					o.Update(elapsedTime);
				}
			}
		}

		public void Draw()
		{
			foreach(DungeonMonster o in this){
				if(o.Enable){
					o.Draw();
				}
			}
		}

		/// <summary>
		/// The row is index / 5, one 60-pixel step outward per row. The place in the row is index %
		/// 5: 0 is the centre, 1 and 2 are half a span to either side and half a step further out,
		/// and 3 and 4 are a full span to either side and another half step out. Example, Vert
		/// index 7: X -= 30, Y += 120 + 30 = 150, z -= 4 + 1 = 5.
		/// </summary>
		static void GetMovePos(int index, DungeonMonster.MonsterDir dir, ref Vector2 pos, ref float z)
		{
			int spanX = 60;
			switch(dir){
			case DungeonMonster.MonsterDir.Vert:
				if(index % 5 == 1) pos.X += spanX/2;
				if(index % 5 == 2) pos.X -= spanX/2;
				if(index % 5 == 3) pos.X += spanX;
				if(index % 5 == 4) pos.X -= spanX;
				pos.Y += (index / 5 + 1) * spanX;
				if(index % 5 != 0) pos.Y += spanX/2;
				if(index % 5 > 2) pos.Y += spanX/2;
				z -= (index / 5 + 1) * 2;
				if(index % 5 != 0) z -= 1;
				if(index % 5 > 2) z -= 1;
				break;
			// For Left and Right the row moves X outward and the place sets Y and z, so depth
			// follows only the place. Example, Left index 3: X -= 120, Y += 60, z -= 2.
			case DungeonMonster.MonsterDir.Left:
				pos.X -= (index / 5 + 1) * spanX;
				if(index % 5 != 0) pos.X -= spanX/2;
				if(index % 5 > 2) pos.X -= spanX/2;
				if(index % 5 == 1) pos.Y += spanX/2;
				if(index % 5 == 2) pos.Y -= spanX/2;
				if(index % 5 == 3) pos.Y += spanX;
				if(index % 5 == 4) pos.Y -= spanX;
				if(index % 5 == 1) z -= 1;
				if(index % 5 == 2) z += 1;
				if(index % 5 == 3) z -= 2;
				if(index % 5 == 4) z += 2;
				break;
			case DungeonMonster.MonsterDir.Right:
				pos.X += (index / 5 + 1) * spanX;
				if(index % 5 != 0) pos.X += spanX/2;
				if(index % 5 > 2) pos.X += spanX/2;
				if(index % 5 == 1) pos.Y += spanX/2;
				if(index % 5 == 2) pos.Y -= spanX/2;
				if(index % 5 == 3) pos.Y += spanX;
				if(index % 5 == 4) pos.Y -= spanX;
				if(index % 5 == 1) z -= 1;
				if(index % 5 == 2) z += 1;
				if(index % 5 == 3) z -= 2;
				if(index % 5 == 4) z += 2;
				break;
			}
		}

		/// <summary>
		/// Takes the lowest slot below the current PosIdx that no other enabled monster on the same
		/// side holds, then rebuilds PosIdx, Z and the position from Parent.HeroPos. If there is no
		/// such slot, the monster's own X and Y are returned unchanged.
		/// </summary>
		public Vector2 CalcMovePos(DungeonMonster monster)
		{
			Vector2 pos = new Vector2(monster.X, monster.Y);
			int posIdx = monster.PosIdx;
			// 下から調べて空いている位置に挿入
			for(int j = 0; j < monster.PosIdx; j ++){
				bool bEmpty = true;
				foreach(DungeonMonster o in this){
					if(monster == o)continue;
					if(!o.Enable)continue;
					if(monster.Dir != o.Dir)continue;
					if(o.PosIdx == j){
						bEmpty = false;
						break;
					}
				}
				if(bEmpty){
					posIdx = j;
					break;
				}
			}
			if(posIdx != monster.PosIdx){
				pos = Parent.HeroPos;
				monster.PosIdx = posIdx;
				float z = Z;
				GetMovePos(monster.PosIdx, monster.Dir, ref pos, ref z);
				monster.Z = z;
			}
			return pos;
		}

		/// <summary>
		/// Spawns at most one monster, the first disabled one of the given type, and does nothing
		/// if none is left. The count of enabled, living monsters modulo 3 picks the side: 0 is
		/// below with an upward attack, 1 is left and mirrored, 2 is right. The count / 3 picks the
		/// row.
		/// </summary>
		public void BeginAttack(MonsterType type, int damage, Vector2 srcPos, Vector2 dstPos, int delay, OnFinishAnimDelegate proc = null)
		{
			int num = 0;
			foreach(DungeonMonster o in this){
				if(o.Enable && o.AnimType != DungeonMonster.AnimationType.Dead){
					num ++;
				}
			}
			foreach(DungeonMonster o in this){
				if(o.Type == type && !o.Enable){
					DungeonMonster.AnimationType anim = DungeonMonster.AnimationType.AttackLR;
					bool reverse = false;
					int mod = num % 3;
					float z = Z;
					// Dragons never take the centre: a count of 3 becomes 7, which gives left and
					// PosIdx 2.
					if(type == MonsterType.Dragon){
						if(mod == 0){
							num += 4;
							mod = num % 3;
						}
					}
					o.PosIdx = num / 3;
					switch(mod){
					case 0:
						anim = DungeonMonster.AnimationType.AttackUp;
						o.BaseY = dstPos.Y + 100;
						o.Dir = DungeonMonster.MonsterDir.Vert;
						break;
					case 1:
						reverse = true;
						o.BaseX = dstPos.X - 100;
						o.Dir = DungeonMonster.MonsterDir.Left;
						break;
					case 2:
						o.BaseX = dstPos.X + 100;
						o.Dir = DungeonMonster.MonsterDir.Right;
						break;
					}
					// dstPos is a by-value parameter, so only the local copy moves, and that copy
					// is what BeginAnim receives.
					GetMovePos(o.PosIdx, o.Dir, ref dstPos, ref z);
					o.Z = z;
					switch(mod){
					case 0:
						o.BaseX = dstPos.X;
						break;
					case 1:
					case 2:
						o.BaseY = dstPos.Y;
						break;
					}
					if(type == MonsterType.Dragon) o.Z -= 0.1f;
					if(type == MonsterType.Demon) o.Z -= 0.2f;
					// BeginDead counts these hit points down: demons get 3, dragons 6, all others
					// 1.
					o.hp = 1;
					switch(type){
					case MonsterType.Demon:
						o.hp = 3;
						break;
					case MonsterType.Dragon:
						o.hp = 6;
						break;
					}
					o.BeginAnim(anim, damage, srcPos, dstPos, reverse, delay, proc);
					MonsterSoundEffect.Play(type, MonsterSoundEffect.SE.Born);
					break;
				}
			}
		}

		/// <summary>
		/// Each enabled, living monster hurts the hero and switches from its walk animation to the
		/// matching attack. Marking it Dead first makes later calls skip it.
		/// </summary>
		public void BeginAttack(OnFinishAnimDelegate proc = null)
		{
			foreach(DungeonMonster o in this){
				if(!o.Enable)continue;
				if(o.AnimType == DungeonMonster.AnimationType.Dead)continue;
				Parent.DamageHero(o.Damage);
				DungeonMonster.AnimationType anim = o.AnimType;
				if(anim == DungeonMonster.AnimationType.WalkLR){
					anim = DungeonMonster.AnimationType.AttackLR;
				}else if(anim == DungeonMonster.AnimationType.WalkUp){
					anim = DungeonMonster.AnimationType.AttackUp;
				}
				o.AnimType = DungeonMonster.AnimationType.Dead;
				o.ChangeAnim(anim, proc, false);
				if(IsAttack) MonsterSoundEffect.Play(o.Type, MonsterSoundEffect.SE.Attack);
			}
		}

		/// <summary>
		/// Each attacking monster loses one hit point and starts dying at zero or on a critical
		/// hit. A critical hit also switches off, without any animation, the enabled monsters that
		/// are not attacking.
		/// </summary>
		public void BeginDead(bool bCritical = false)
		{
			foreach(DungeonMonster o in this){
				if(o.Enable && o.IsAttackAnim()){
					o.hp --;
					if(o.hp <= 0 || bCritical){
						MonsterSoundEffect.Play(o.Type, MonsterSoundEffect.SE.Dead);
						o.ChangeAnim(DungeonMonster.AnimationType.Dead);
					}else{
						MonsterSoundEffect.Play(o.Type, MonsterSoundEffect.SE.Damage);
					}
					o.BeginDamage();
				}else if(o.Enable && bCritical){
					o.Enable = false;
				}
			}
		}

		/// <summary>
		/// Also true for an empty list.
		/// </summary>
		public bool IsDisableAll()
		{
			foreach(DungeonMonster o in this){
				if(o.Enable && o.IsAttackAnim())
					return false;
			}
			return true;
		}
		
		public bool IsMonster()
		{
			foreach(DungeonMonster o in this){
				if(o.Enable)
					return true;
			}
			return false;
		}
		
		public DungeonMonster GetMonsterAtFirst()
		{
			foreach(DungeonMonster o in this){
				if(o.Enable){
					return o;
				}
			}
			return null;
		}
	}
}
