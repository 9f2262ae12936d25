/*
 * Holds the names of shared sound effects and jingles, plus one static Resource that plays them.
 * Load builds that Resource from the given entries in a fixed folder, replacing any previous one,
 * and Play looks a name up in it. A constant reaches a sound only when some Entry's filename
 * equals it, since Resource keys its lookup by filename.
 */
namespace Mellavia {
    // 各ゲームごとの共通サウンドエフェクト定義です。使用するときは、
    public static class StandardGameSoundEffect
    {
        // アプリごとに継承して使うプロパティ
        // 効果音
        public const string SE_APPEAR_GUIDE     = "game_se01_guide";
        public const string SE_DRAW_CARD        = "game_se08_carddraw";
        public const string SE_MOVE_CARD        = "game_se09_cardset";
        
        public const string SE_DECIDE_BET       = "game_se05_medal1";
        public const string SE_INCRISE_CHIP_SMALL   = "game_se06_medal2";
        public const string SE_INCRISE_CHIP_BIG     = "game_se07_medal3";
        
        public const string SE_APPEAR_BUTTON    = "game_se10_appear";
        public const string SE_REMOVE_BUTTON    = "game_se11_disppear";

		public const string SE_SELECT			= "all_se08_press";
		public const string SE_DECIDE			= "all_se01_kettei";
		public const string SE_CANCEL			= "all_se02_cancel";
		public const string SE_SELECT_PAD		= "all_se03_sentaku";
		public const string SE_MEDAL_V2			= "all_se10_medal_v2";
	    

        // 確定音
        public const string JINGLE_GOOD         = "game_jingle02_good_v1";
        public const string JINGLE_BAD          = "game_jingle03_bad_v1";
        public const string JINGLE_DOUBLEUP     = "game_jingle15_doubleup_v1";
        public const string JINGLE_WIN          = "game_jingle12_win_v1";
        public const string JINGLE_DRAW         = "game_jingle14_draw_v1";
        public const string JINGLE_LOSE         = "game_jingle13_lose_v1";
		public const string JINGLE_GAMEOVER     = "game_jingle16_gameover_v1";
		public const string JINGLE_PROGRESS     = "game_jingle04_start_v1";
        
        // ゲーム固有で変更される可能性を排除するためのプロパティ
        public static string SE_RANKING_SMALL
        {
            // The three ranking sounds reuse the bet and chip sounds, whatever a game defines
            // elsewhere.
            get{ return SE_DECIDE_BET; }
        }
        public static string SE_RANKING_MIDDLE
        {
            get{ return SE_INCRISE_CHIP_SMALL; }
        }
        public static string SE_RANKING_BIG
        {
            get{ return SE_INCRISE_CHIP_BIG; }
        }


        // アプリで使う前に、読み込む必要あり
        public static void Load( Sound.Entry[] inSoundEntrys ) {
            
            // Disposing first releases a previously loaded set before it is replaced.
            Dispose();
            // The folder ends in a separator because Resource prefixes it directly to each entry's
            // file name.
            sResource = new Sound.Resource( inSoundEntrys ,"/Application/SoundData/StandardGame/");
        }

        // アプリで使用した後に解放
        public static void Dispose() {
            if( sResource != null ) {
                sResource.Dispose();
            }
            sResource = null;
        }

        // 再生
        public static void Play( string inSENameByDefine ) {
            if( sResource != null ) {
                // Does nothing before Load or after Dispose; the returned player is discarded, so
                // a sound started here cannot be stopped through this class.
                sResource.PlayName( inSENameByDefine );
            }
        }

        /// <summary>
        /// Null until Load and again after Dispose.
        /// </summary>
        private static Sound.Resource sResource = null;
    }
}
