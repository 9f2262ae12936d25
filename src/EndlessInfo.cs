/*
 * Reads per-level hero data from a CSV table through the inherited Reader, one row per level, and
 * turns cells into game values: integers, enum values chosen by short codes, sound tables and
 * message strings. Every getter first steps a row index that is not below the row count back by
 * one, so a row equal to the count reads the last row. Unlisted codes fall back to a default
 * rather than failing, while the two maou message getters parse the cell as a UIStringID name and
 * return its localised text.
 */
using System;
using Mellavia.LIB.CSV;

namespace Mellavia
{
    public class EndlessInfo : Reader
    {
      /// <summary>
      /// The values are CSV column indexes. Column 1 is never read. Entries from attack onward
      /// count up from turn, so attack is 10 and msg_maou_dead is 21: a row has 22 columns.
      /// </summary>
      private enum col
      {
        level = 0,
        boss = 2,
        name = 3,
        type = 4,
        sound = 5,
        color = 6,
        hp = 7,
        time = 8,
        turn = 9,
        attack,
        boss_effect,
        msg_job,
        msg_comment,
        msg_dead,
        msg_find,
        msg_skill1,
        msg_skill2,
        msg_skill3,
        msg_wait,
        msg_maou_start,
        msg_maou_dead,
      };

      public EndlessInfo() { }

      public bool
      IsBoss( int row )
      {
      // The step back is taken once; getters that call other getters, such as GetFullName, pass
      // the adjusted row, which then passes the second check unchanged.
      if( !( row < GetNumRow() ) ) row--;
        int b = GetI( row, (int)col.boss );
        // Any value other than 1, including 0 or 2, reads as not a boss.
        return( b == 1 );
      }

      public int
      GetLevel( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetI( row, (int)col.level );
      }

      public string
      GetType( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.type );
      }
      public DungeonHero.HeroType
      GetHeroType( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        DungeonHero.HeroType ht = DungeonHero.HeroType.Hero;
        // Codes match exactly and case-sensitively; an unlisted code keeps the default Hero, the
        // same result as HR_NORMAL.
        switch( GetType( row ) )
        {
          case "HR_ALCHE": ht = DungeonHero.HeroType.Alchemist; break;
          case "HR_HUNT":  ht = DungeonHero.HeroType.Hunter; break;
          case "HR_IRON":  ht = DungeonHero.HeroType.Ironman; break;
          case "HR_MAGE":  ht = DungeonHero.HeroType.Wizard; break;
          case "HR_MARTIAL": ht = DungeonHero.HeroType.Budo; break;
          case "HR_NORMAL": ht = DungeonHero.HeroType.Hero; break;
          case "HR_PRIEST": ht = DungeonHero.HeroType.Priest; break;
          case "HR_PROPHET": ht = DungeonHero.HeroType.Prophet; break;
          case "HR_WARRIOR": ht = DungeonHero.HeroType.Warrior; break;
          case "HR_PIRATE": ht = DungeonHero.HeroType.Pirate; break;
        }
        return ht;
      }

      public int
      GetColor( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetI( row, (int)col.color );
      }

      public int
      GetHitPoint( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetI( row, (int)col.hp );
      }

      public int
      GetTime( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetI( row, (int)col.time );
      }

      public int
      GetTurn( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetI( row, (int)col.turn );
      }

      // とくしゅこうげき
      public EndlessDungeon.TypeSpecialAttack
      GetAttack( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        // Random1 is the default for an unlisted code; the bare letters V and H are aliases for
        // Vert6 and Horz7, and VH selects Cross.
        EndlessDungeon.TypeSpecialAttack attack = EndlessDungeon.TypeSpecialAttack.Random1;
        switch( GetC( row, (int)col.attack ) )
        {
          case "R1": attack = EndlessDungeon.TypeSpecialAttack.Random1; break;
          case "R2": attack = EndlessDungeon.TypeSpecialAttack.Random2; break;
          case "R3": attack = EndlessDungeon.TypeSpecialAttack.Random3; break;
          case "R6": attack = EndlessDungeon.TypeSpecialAttack.Random6; break;
          case "V1": attack = EndlessDungeon.TypeSpecialAttack.Vert1; break;
          case "V2": attack = EndlessDungeon.TypeSpecialAttack.Vert2; break;
          case "V3": attack = EndlessDungeon.TypeSpecialAttack.Vert3; break;
          case "V6":
          case "V":  attack = EndlessDungeon.TypeSpecialAttack.Vert6; break;
          case "H1": attack = EndlessDungeon.TypeSpecialAttack.Horz1; break;
          case "H2": attack = EndlessDungeon.TypeSpecialAttack.Horz2; break;
          case "H4": attack = EndlessDungeon.TypeSpecialAttack.Horz4; break;
          case "H7": 
          case "H": attack = EndlessDungeon.TypeSpecialAttack.Horz7; break;
          case "VH": attack = EndlessDungeon.TypeSpecialAttack.Cross; break;
        }
        return attack;
      }

      public string
      GetFullName( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
			return( GetName( row ) + "　LV." + GetLevel( row ) );
      }

      public string
      GetName( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.name );
      }

      public string
      GetJob( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.msg_job );
      }

      public int
      GetSoundType( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        int snd = 0;
        // HV_A to HV_X map to 0 to 23 and the doubled codes HV_AA to HV_FF to 24 to 29; an
        // unlisted code gives 0, the same as HV_A.
        switch( GetC( row, (int)col.sound ) )
        {
          case "HV_A": snd = 0; break;
          case "HV_B": snd = 1; break;
          case "HV_C": snd = 2; break;
          case "HV_D": snd = 3; break;
          case "HV_E": snd = 4; break;
          case "HV_F": snd = 5; break;
          case "HV_G": snd = 6; break;
          case "HV_H": snd = 7; break;
          case "HV_I": snd = 8; break;
          case "HV_J": snd = 9; break;
          case "HV_K": snd = 10; break;
          case "HV_L": snd = 11; break;
          case "HV_M": snd = 12; break;
          case "HV_N": snd = 13; break;
          case "HV_O": snd = 14; break;
          case "HV_P": snd = 15; break;
          case "HV_Q": snd = 16; break;
          case "HV_R": snd = 17; break;
          case "HV_S": snd = 18; break;
          case "HV_T": snd = 19; break;
          case "HV_U": snd = 20; break;
          case "HV_V": snd = 21; break;
          case "HV_W": snd = 22; break;
          case "HV_X": snd = 23; break;
          case "HV_AA": snd = 24; break;
          case "HV_BB": snd = 25; break;
          case "HV_CC": snd = 26; break;
          case "HV_DD": snd = 27; break;
          case "HV_EE": snd = 28; break;
          case "HV_FF": snd = 29; break;
        }
        return snd;
      }
      public Sound.Entry[]
      GetSoundEntry( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        // Uses the same codes as GetSoundType; HV_A is not listed because the default already
        // holds its table, so an unlisted code also yields sSndDef_Hero_A.
        Sound.Entry[] entry = SoundDef.sSndDef_Hero_A;
        switch( GetC( row, (int)col.sound ) )
        {
          case "HV_B": entry = SoundDef.sSndDef_Hero_B; break;
          case "HV_C": entry = SoundDef.sSndDef_Hero_C; break;
          case "HV_D": entry = SoundDef.sSndDef_Hero_D; break;
          case "HV_E": entry = SoundDef.sSndDef_Hero_E; break;
          case "HV_F": entry = SoundDef.sSndDef_Hero_F; break;
          case "HV_G": entry = SoundDef.sSndDef_Hero_G; break;
          case "HV_H": entry = SoundDef.sSndDef_Hero_H; break;
          case "HV_I": entry = SoundDef.sSndDef_Hero_I; break;
          case "HV_J": entry = SoundDef.sSndDef_Hero_J; break;
          case "HV_K": entry = SoundDef.sSndDef_Hero_K; break;
          case "HV_L": entry = SoundDef.sSndDef_Hero_L; break;
          case "HV_M": entry = SoundDef.sSndDef_Hero_M; break;
          case "HV_N": entry = SoundDef.sSndDef_Hero_N; break;
          case "HV_O": entry = SoundDef.sSndDef_Hero_O; break;
          case "HV_P": entry = SoundDef.sSndDef_Hero_P; break;
          case "HV_Q": entry = SoundDef.sSndDef_Hero_Q; break;
          case "HV_R": entry = SoundDef.sSndDef_Hero_R; break;
          case "HV_S": entry = SoundDef.sSndDef_Hero_S; break;
          case "HV_T": entry = SoundDef.sSndDef_Hero_T; break;
          case "HV_U": entry = SoundDef.sSndDef_Hero_U; break;
          case "HV_V": entry = SoundDef.sSndDef_Hero_V; break;
          case "HV_W": entry = SoundDef.sSndDef_Hero_W; break;
          case "HV_X": entry = SoundDef.sSndDef_Hero_X; break;
          case "HV_AA": entry = SoundDef.sSndDef_Hero_AA; break;
          case "HV_BB": entry = SoundDef.sSndDef_Hero_BB; break;
          case "HV_CC": entry = SoundDef.sSndDef_Hero_CC; break;
          case "HV_DD": entry = SoundDef.sSndDef_Hero_DD; break;
          case "HV_EE": entry = SoundDef.sSndDef_Hero_EE; break;
          case "HV_FF": entry = SoundDef.sSndDef_Hero_FF; break;
        }
        return entry;
      }

      public string
      GetMsgComment( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        string msg = GetC( row, (int)col.msg_comment );
        // A cell holding "なし" comes back as the empty string.
        return( msg != "なし" ?
            msg : "" );
      }

      public string
      GetMsgDead( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.msg_dead );
      }

      public string
      GetMsgFind( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.msg_find );
      }

      public string
      GetMsgSkill( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        // Counts the skill cells that do not hold "なし", then picks among s1, s2, s3 by random %
        // num; with num 2 the result is s1 or s2, and with num 0 the empty string is returned.
        int num = 0;
        string dest = "";
        string s1 = GetC( row, (int)col.msg_skill1 );
        if( s1 != "なし" ) num++;
        string s2 = GetC( row, (int)col.msg_skill2 );
        if( s2 != "なし" ) num++;
        string s3 = GetC( row, (int)col.msg_skill3 );
        if( s3 != "なし" ) num++;
        if( num == 0 ) return dest;
        switch( PuzzleBase.sRandom.GetI() % num )
        {
          case 0: dest = s1; break;
          case 1: dest = s2; break;
          case 2: dest = s3; break;
        }
        return dest;
      }

      public string
      GetMsgWait( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        return GetC( row, (int)col.msg_wait );
      }
      public string
      GetMsgMaouStart( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        string id = GetC( row, (int)col.msg_maou_start );
        // Enum.Parse needs the cell to hold a UIStringID member name or numeric value and throws
        // ArgumentException otherwise; the parsed ID is then resolved through UIStringTable.
        UIStringID strID = (UIStringID)Enum.Parse(typeof(UIStringID), id);
        id = UIStringTable.Get( strID );
        return id;
      }

      public string
      GetMsgMaouDead( int row )
      {
      if( !( row < GetNumRow() ) ) row--;
        string id = GetC( row, (int)col.msg_maou_dead );
        // Same lookup as GetMsgMaouStart, read from the msg_maou_dead column.
        UIStringID strID = (UIStringID)Enum.Parse(typeof(UIStringID), id);
        id = UIStringTable.Get( strID );
        return id;
      }
	}
}
