/*
 * Plays monster sound effects by name, picking the name from a table where the row is the monster
 * type and the column is the SE kind. Load builds a Sound.Resource and resets the per-kind play
 * counters. Play then checks the bDispose flag, the resource, the saved SE setting and the counter
 * before it plays anything. Dispose and DisposePlayer set bDispose so that later Play calls do
 * nothing, and only Load or CreatePlayer clears it again.
 */
namespace Mellavia {
  public static class MonsterSoundEffect {
    /// <summary>
    /// SEの種類
    /// </summary>
    public enum SE {
      Born,     // 誕生
      Move,     // 移動
      Attack,   // 攻撃
      Damage,   // ダメージ
      Dead,     // 死亡
      Max
    }
    public const string SE_MOSS_BORN = "se00_koke_born";
    public const string SE_MOSS_MOVE = "se01_koke_move";
    public const string SE_MOSS_ATTACK = "se04_koke_atk";
    public const string SE_MOSS_DAMAGE = "";
    public const string SE_MOSS_DEAD = "se05_koke_die";

    public const string SE_INSECT_BORN = "se14_bug_born";
    public const string SE_INSECT_MOVE = "se15_bug_move";
    public const string SE_INSECT_ATTACK = "se16_bug_atk";
    public const string SE_INSECT_DAMAGE = "";
    public const string SE_INSECT_DEAD = "se17_bug_die";

    public const string SE_LIZARD_BORN = "se29_tokage_born";
    public const string SE_LIZARD_MOVE = "se30_tokage_move";
    public const string SE_LIZARD_ATTACK = "se31_tokage_atk";
    public const string SE_LIZARD_DAMAGE = "se36_tokage_dmg";
    public const string SE_LIZARD_DEAD = "se37_tokage_die";

    public const string SE_DEMON_BORN = "se66_demon_born";
    public const string SE_DEMON_MOVE = "se67_demon_move";
    public const string SE_DEMON_ATTACK = "se68_demon_atk";
    public const string SE_DEMON_DAMAGE = "se458_demon_dmg";
    public const string SE_DEMON_DEAD = "se72_demon_starv";

    public const string SE_ELEMENT_BORN = "se49_elem_atk";
    public const string SE_ELEMENT_MOVE = "se454_elem_move";
    public const string SE_ELEMENT_ATTACK = "se48_elem_born";
    public const string SE_ELEMENT_DAMAGE = "";
    public const string SE_ELEMENT_DEAD = "se51_elem_die";

    public const string SE_LILITH_BORN = "se58_lilith_born";
    public const string SE_LILITH_MOVE = "se456_lilith_move";
    public const string SE_LILITH_ATTACK = "se61_lilith_atkV";
    public const string SE_LILITH_DAMAGE = "se63_lilith_dmg";
    public const string SE_LILITH_DEAD = "se64_lilith_die";

    public const string SE_LADY_BORN = "se541_lady_birth";
    public const string SE_LADY_MOVE = "se01_koke_move";
    public const string SE_LADY_ATTACK = "se545_lady_atk";
    public const string SE_LADY_DAMAGE = "";
    public const string SE_LADY_DEAD = "se546_lady_dead";

    public const string SE_GOLEM_BORN = "se535_golem_birth";
    public const string SE_GOLEM_MOVE = "se67_demon_move";
    public const string SE_GOLEM_ATTACK = "se537_golem_atk";
    public const string SE_GOLEM_DAMAGE = "";
    public const string SE_GOLEM_DEAD = "se538_golem_dead";


    public const string SE_DRAGON_BORN = "se39_dragon_born";
    public const string SE_DRAGON_MOVE = "se67_demon_move";
    public const string SE_DRAGON_ATTACK = "se41_dragon_eat";
    public const string SE_DRAGON_DAMAGE = "se45_dragon_dmg";
    public const string SE_DRAGON_DEAD = "se46_dragon_die";

	
	/// <summary>
	/// The row comes from the integer value of MonsterType and the column from SE, so a value
	/// outside 0..8 or 0..4 throws IndexOutOfRangeException.
	/// </summary>
	private static string[,] soundList = new string[9,5]{
	
	//													Born			Move	    Attack		Damage	Dead
		{	/*None*/	SE_ELEMENT_BORN,SE_ELEMENT_MOVE,SE_ELEMENT_ATTACK,	SE_ELEMENT_DAMAGE,	SE_ELEMENT_DEAD, },
		{	/*Moss*/ 	SE_MOSS_BORN, 	SE_MOSS_MOVE, 	SE_MOSS_ATTACK, 	SE_MOSS_DAMAGE, 	SE_MOSS_DEAD,},
		{	/*Insect*/	SE_INSECT_BORN,	SE_INSECT_MOVE,	SE_INSECT_ATTACK,	SE_INSECT_DAMAGE,	SE_INSECT_DEAD,},
		{	/*Lizard*/	SE_LIZARD_BORN,	SE_LIZARD_MOVE,	SE_LIZARD_ATTACK,	SE_LIZARD_DAMAGE,	SE_LIZARD_DEAD,},
		{	/*Lilith*/	SE_LILITH_BORN,	SE_LILITH_MOVE,	SE_LILITH_ATTACK,	SE_LILITH_DAMAGE,	SE_LILITH_DEAD,},
		{	/*Demon*/	SE_DEMON_BORN,	SE_DEMON_MOVE,	SE_DEMON_ATTACK,	SE_DEMON_DAMAGE,	SE_DEMON_DEAD,},
		{	/*Golem*/	SE_GOLEM_BORN,	SE_GOLEM_MOVE,	SE_GOLEM_ATTACK,	SE_GOLEM_DAMAGE,	SE_GOLEM_DEAD,},
		{	/*Lady*/	SE_LADY_BORN,	SE_LADY_MOVE,	SE_LADY_ATTACK,		SE_LADY_DAMAGE,		SE_LADY_DEAD,},
		  {	/*Dragon*/	SE_DRAGON_BORN, SE_DRAGON_MOVE, SE_DRAGON_ATTACK,	SE_DRAGON_DAMAGE,	SE_DRAGON_DEAD,},
	};


    static Sound.Resource sResource = null;     // サウンドリソース
    /// <summary>
    /// Counts plays per SE kind across all monsters together, not per monster, until ClearSoundNum
    /// resets them.
    /// </summary>
    static int[] s_soundTypeNum = new int[ (int)SE.Max ];

		static bool bDispose = false;

		/// <summary>
    /// 時間がかかるので、ゲーム開始前に先にエントリーを行って下さい
    /// </summary>
    /// <param name="entry">Entry.</param>
    /// <param name="path">Path.</param>
    public static void Load( Sound.Entry[] entry, string path ) {
				// Releases any previous resource first so that loading twice does not keep the old
				// one. Dispose sets bDispose, which is cleared again at the end of this method.
				Dispose ();
				sResource = new Sound.Resource (entry, path);
      ClearSoundNum ();

			bDispose = false;
    }

    /// <summary>
    /// モンスターSEを鳴らす
    /// </summary>
    public static void Play( MonsterType monsterType, SE seType ) {
				// This is true after Dispose or DisposePlayer, and Play stays silent until Load or
				// CreatePlayer is called.
				if (bDispose) return;

        if( sResource != null ) {
            if( libdef.g_pSaveData.save_sys_data.se ) {
                // The check uses <= rather than <, so each kind plays at most twice between
                // clears. At a count of 0 it plays and the count becomes 1, at 1 it plays and
                // becomes 2, and at 2 it is skipped.
                if( s_soundTypeNum[ (int)seType ] <= 1 ) {

                    // 登録されているなら再生
                    string str = soundList[(int)monsterType, (int)seType];
                    if( str != null ) {

                        sResource.PlayName( str );
                        // The counter goes up only when a sound was actually played.
                        s_soundTypeNum[ (int)seType ]++;
                    }
                }
            }
        }
    }
    public static void Dispose() {
        if( sResource != null ) {
            sResource.Dispose();
            sResource = null;
        }
			bDispose = true;
    }
    /// <summary>
    /// Call this between rounds or frames so the two-play limit in Play starts again.
    /// </summary>
    public static void ClearSoundNum() {
        for( int i = 0; i<(int)SE.Max; i++ ) {
            s_soundTypeNum[ i ] = 0;
        }
    }

		public static void CreatePlayer() {
			if( sResource != null ) {
				sResource.CreatePlayer();
			}
			bDispose = false;
		}
		/// <summary>
		/// Unlike Dispose, this keeps sResource, so CreatePlayer can restore playback without
		/// calling Load again.
		/// </summary>
		public static void DisposePlayer() {
			if( sResource != null ) {
				sResource.DisposePlayer();
			}
			bDispose = true;

		}
  } // MonsterSoundEffect

}
