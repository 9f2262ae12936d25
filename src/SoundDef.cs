/*
 * Gathers the game's audio catalogue in one static class: full file paths for background music and
 * jingles, directory paths for the sound-effect groups, and arrays of Sound.Entry objects for
 * system, message-voice, puzzle, monster and hero sounds. The BGM and jingle paths are
 * compile-time string constants, while each effect table is an ordinary array built once when the
 * class's static fields are initialized, so an entry's position in its array is what selects it.
 * Three small methods wrap Sound.Bgm. PlayBGM and IsPlayBGM read the saved BGM option on every
 * call and reach Sound.Bgm only while that option is on, whereas StopBGM always forwards. The
 * saved option in libdef.g_pSaveData is the only outside state touched here, so it must already be
 * loaded before any of the three methods runs.
 */
using System;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
    //****************************************
    // BGM SE cue シートなどをここで管理する.
    //****************************************
    public static class SoundDef
    {
        /// <summary>
        /// Private, so code outside this class only ever sees the finished paths built from it;
        /// every BGM and jingle constant below is this prefix plus a file name, so changing it
        /// moves all of them at once. The trailing slash matters because the file names are
        /// appended directly with no separator added: without it the first title path would begin
        /// "/Application/SoundData/bgm02_WorldMap1" and name a file that is not in the bgm folder.
        /// Jingles share this same directory with the looping tracks.
        /// </summary>
        private const string BGM_PATH = "/Application/SoundData/bgm/";	// BGMのファイルパス
        /// <summary>
        /// Because both operands are constants, the concatenation is done at compile time and
        /// BGM_TITLE_01 is one fixed string. If it is passed to PlayBGM, it reaches Sound.Bgm.Play
        /// unchanged, so the file name here must match the packaged file character for character,
        /// including the parentheses and underscores.
        /// </summary>
        public const string BGM_TITLE_01 = BGM_PATH + "02_WorldMap1_(091021)_LOOP.mp3";
        /// <summary>
        /// A second title track in the same folder. The two title constants are independent paths;
        /// nothing in this class chooses between them, so whichever one a caller passes is the one
        /// requested.
        /// </summary>
        public const string BGM_TITLE_02 = BGM_PATH + "03_WorldMap2_(091021)_LOOP.mp3";

        /// <summary>
        /// The six puzzle tracks are numbered 01 to 06 in constant order, which follows the numeric
        /// prefixes 04 to 09 of their file names. The files come in pairs by area name: 01 and 02
        /// share one area, 03 and 04 the next, 05 and 06 the third.
        /// </summary>
        public const string BGM_PUZZLE_01 = BGM_PATH + "04_Area1-1_(091021)_LOOP.mp3";
        /// <summary>
        /// Second track of the first area pair; like every other puzzle constant it ends in _LOOP,
        /// and PlayBGM's loop argument already defaults to true, so a plain PlayBGM(BGM_PUZZLE_02)
        /// requests looping playback.
        /// </summary>
        public const string BGM_PUZZLE_02 = BGM_PATH + "05_Area1-2_(091021)_LOOP.mp3";
        /// <summary>
        /// First track of the second area pair. Renumbering these constants would not rename any
        /// file; only the string on the right decides which track plays.
        /// </summary>
        public const string BGM_PUZZLE_03 = BGM_PATH + "06_Area2-1_(091021)_LOOP.mp3";
        /// <summary>
        /// Second track of the second area pair; the constant name and the file prefix differ (04
        /// versus 07), so look at the string rather than the constant's number when matching a
        /// track to a file.
        /// </summary>
        public const string BGM_PUZZLE_04 = BGM_PATH + "07_Area2-2_(091021)_LOOP.mp3";

        /// <summary>
        /// First track of the third area pair, set apart by a blank line but built in the same way
        /// from BGM_PATH.
        /// </summary>
        public const string BGM_PUZZLE_05 = BGM_PATH + "08_Area3-1_(091021)_LOOP.mp3";
        /// <summary>
        /// Last of the six puzzle tracks; any code that maps a stage number to one of these
        /// constants has to stop at 06, since no further puzzle constant is declared here.
        /// </summary>
        public const string BGM_PUZZLE_06 = BGM_PATH + "09_Area3-2_(091021)_LOOP.mp3";

        /// <summary>
        /// Three separate invasion tracks follow, numbered 1 to 3 in constant order and 14 to 16 in
        /// their file prefixes. Each ends in _LOOP, so the loop default of PlayBGM fits them
        /// without extra arguments.
        /// </summary>
        public const string BGM_HERO_BOSS_1 = BGM_PATH + "14_YushaInvade_(091021)_LOOP.mp3";
        /// <summary>
        /// Second invasion track; it is a distinct file from BGM_HERO_BOSS_1, so switching between
        /// them means a new PlayBGM call rather than a change of loop range.
        /// </summary>
        public const string BGM_HERO_BOSS_2 = BGM_PATH + "15_YushaRushInvade_(091021)_LOOP.mp3";
        /// <summary>
        /// Third invasion track; its file name differs from the other two in its middle word, but
        /// it is reached through the same BGM_PATH prefix and the same PlayBGM gate.
        /// </summary>
        public const string BGM_HERO_BOSS_3 = BGM_PATH + "16_BossInvade_(091021)_LOOP.mp3";

        /// <summary>
        /// This constant and the next share one base file name and differ only in the INTRO versus
        /// LOOP suffix, so they are two separate files. Nothing in this class plays them in
        /// sequence; a caller that wants the intro once and then the loop must issue both PlayBGM
        /// calls itself, passing loop as false for the intro, because the default of true would
        /// otherwise repeat it.
        /// </summary>
        public const string BGM_PUZZLE_TIMELIMIT1 = BGM_PATH + "17_MaouDangerous_(091021)_INTRO.mp3";
        /// <summary>
        /// The looping half of the pair above. Played alone it starts without the intro; played
        /// after the intro it needs its own PlayBGM call, since PlayBGM hands one file name to
        /// Sound.Bgm.Play per call.
        /// </summary>
        public const string BGM_PUZZLE_TIMELIMIT2 = BGM_PATH + "17_MaouDangerous_(091021)_LOOP.mp3";

        /// <summary>
        /// The training track ends in _LOOP and sits in the same folder, so it follows the same
        /// rules as the puzzle tracks: looping by default, and silent while the saved BGM option is
        /// off.
        /// </summary>
        public const string BGM_PUZZLE_TRAINING = BGM_PATH + "20_Briefing_(091021)_LOOP.mp3";

        // ジングル
        public const string JINGLE_START_NORMAL = BGM_PATH + "10_StageStart_(091021).mp3";
        /// <summary>
        /// Unlike the tracks above, none of the jingle file names end in _LOOP or INTRO, yet
        /// PlayBGM's loop parameter still defaults to true and the default does not look at the
        /// file name. A caller that wants a jingle to play once has to pass loop as false
        /// explicitly.
        /// </summary>
        public const string JINGLE_START_BOSS = BGM_PATH + "11_ExStageStart_(091021).mp3";
        /// <summary>
        /// Jingles are only paths; if played through PlayBGM they go through Sound.Bgm and are
        /// gated by the same saved BGM option as the music, so with that option off a stage-clear
        /// jingle is not requested at all.
        /// </summary>
        public const string JINGLE_STAGECLEAR = BGM_PATH + "23_StageClear_(091021).mp3";
        /// <summary>
        /// File prefixes of the jingles are not in constant order (this one is 18 while the
        /// stage-clear jingle is 23), so the constant name, not the prefix, is how callers should
        /// refer to them.
        /// </summary>
        public const string JINGLE_ALLCLEAR = BGM_PATH + "18_AreaClear_(091021).mp3";
        /// <summary>
        /// Like every jingle, this is a plain path with no playback settings attached; fade time,
        /// loop flag and loop range all come from the PlayBGM call that uses it.
        /// </summary>
        public const string JINGLE_GAMEOVER = BGM_PATH + "19_GameOver_(091021).mp3";
        /// <summary>
        /// This jingle and the next both come from BGM_PATH and follow the same rules; they are
        /// separate files, not intro and loop halves of one track.
        /// </summary>
        public const string JINGLE_HERO_APPEAR = BGM_PATH + "12_YushaAppear_(091021).mp3";
        /// <summary>
        /// Last path built from BGM_PATH. Any new track or jingle added here should use the same
        /// prefix so that a change to BGM_PATH still moves every music path together.
        /// </summary>
        public const string JINGLE_HERO_CAUTION = BGM_PATH + "13_YushaRush_(091021).mp3";

        // サウンド
        //-----------------------------------------------------------------------
        public const string sSndDef_System_path = "/Application/SoundData/system/";
        /// <summary>
        /// This and the neighbouring directory constants are public and end in a slash, unlike
        /// BGM_PATH which is private. No entry in the tables below is built with them: each
        /// Sound.Entry receives only a bare name with no directory or extension, so these paths
        /// stay separate strings. The puzzle table has 8 entries, covering the dig and refusal
        /// cues, the window-open cue, the three result-counting cues, skill use and recovery.
        /// </summary>
        public const string sSndDef_Puzzle_path = "/Application/SoundData/puzzle/";
        /// <summary>
        /// Two monster tables sit under this directory. sSndDef_Monster_A holds 18 entries grouped
        /// by creature, three or four per creature, and sSndDef_Monster_B holds 17. The last four
        /// entries of Monster_B repeat the same four dragon names that close Monster_A under new
        /// labels, so both tables create their own Sound.Entry objects for the same names.
        /// Creatures do not all have the same set of cues (some have a damage cue, some do not), so
        /// the offset of, say, a death cue differs from creature to creature.
        /// </summary>
        public const string sSndDef_Monster_path = "/Application/SoundData/monster/";
        /// <summary>
        /// Hero tables under this directory mostly hold 10 entries each; sSndDef_Hero_E and
        /// sSndDef_Hero_P hold 9. Slot order is not the same across tables by their labels: Hero_A
        /// starts with a second skill cue, most others with a thanks cue, Hero_N with a skill cue
        /// and Hero_P with a start cue, so index 0 does not mean the same action in every table.
        /// sSndDef_Hero_AA through sSndDef_Hero_FF list exactly the same ten names and labels as
        /// Hero_A, each as its own array of new entries.
        /// </summary>
        public const string sSndDef_Hero_path = "/Application/SoundData/hero/";
        /// <summary>
        /// The 6 system cues are the first of the entry tables; every table is a public static
        /// array created once during static field initialization and shared by all readers. The
        /// label beside each entry gives the slot it stands for, so inserting, removing or
        /// reordering an entry shifts every later index in that table. The message table that
        /// follows has 45 entries: 30 mao voice names in rising numeric order, then 15 musume names
        /// whose numbers do not rise in array order, which means an index there follows array
        /// position, not file number.
        /// </summary>
        public static Sound.Entry[] sSndDef_System = {
			new Sound.Entry( "se200_mes_diside" ),		// SYSTEM_BASE_MES_DIS
			new Sound.Entry( "se206_pause" ),			// SYSTEM_BASE_PAUSE
			new Sound.Entry( "se208_menu_ok" ),			// SYSTEM_BASE_MENU_OK
			new Sound.Entry( "se209_menu_cancel" ),		// SYSTEM_BASE_MENU_CAN
			new Sound.Entry( "se521_wipe" ),			// SYSTEM_BASE_WIPE
			new Sound.Entry( "se198_mes_open" ),		// SYSTEM_BASE_MES_OPEN
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Message = {
			new Sound.Entry( "se382_mao11" ),			// MSG_VOICE_MTK_MES_LETT1
			new Sound.Entry( "se383_mao12" ),			// MSG_VOICE_MTK_MES_LETT2
			new Sound.Entry( "se384_mao13" ),			// MSG_VOICE_MTK_MES_LETT3
			new Sound.Entry( "se385_mao14" ),			// MSG_VOICE_MTK_MES_LETT4
			new Sound.Entry( "se386_mao15" ),			// MSG_VOICE_MTK_MES_LETT5
			new Sound.Entry( "se387_mao16" ),			// MSG_VOICE_MTK_MES_LETT6
			new Sound.Entry( "se388_mao17" ),			// MSG_VOICE_MTK_MES_LETT7
			new Sound.Entry( "se389_mao18" ),			// MSG_VOICE_MTK_MES_LETT8
			new Sound.Entry( "se390_mao19" ),			// MSG_VOICE_MTK_MES_LETT9
			new Sound.Entry( "se391_mao20" ),			// MSG_VOICE_MTK_MES_LETT10
			new Sound.Entry( "se392_mao21" ),			// MSG_VOICE_MTK_MES_LETT11
			new Sound.Entry( "se393_mao22" ),			// MSG_VOICE_MTK_MES_LETT12
			new Sound.Entry( "se394_mao23" ),			// MSG_VOICE_MTK_MES_LETT13
			new Sound.Entry( "se395_mao24" ),			// MSG_VOICE_MTK_MES_LETT14
			new Sound.Entry( "se396_mao25" ),			// MSG_VOICE_MTK_MES_LETT15
			new Sound.Entry( "se397_mao26" ),			// MSG_VOICE_MTK_MES_LETT16
			new Sound.Entry( "se398_mao27" ),			// MSG_VOICE_MTK_MES_LETT17
			new Sound.Entry( "se399_mao28" ),			// MSG_VOICE_MTK_MES_LETT18
			new Sound.Entry( "se400_mao29" ),			// MSG_VOICE_MTK_MES_LETT19
			new Sound.Entry( "se401_mao30" ),			// MSG_VOICE_MTK_MES_LETT20
			new Sound.Entry( "se402_mao31" ),			// MSG_VOICE_MTK_MES_LETT21
			new Sound.Entry( "se403_mao32" ),			// MSG_VOICE_MTK_MES_LETT22
			new Sound.Entry( "se404_mao33" ),			// MSG_VOICE_MTK_MES_LETT23
			new Sound.Entry( "se405_mao34" ),			// MSG_VOICE_MTK_MES_LETT24
			new Sound.Entry( "se406_mao35" ),			// MSG_VOICE_MTK_MES_LETT25
			new Sound.Entry( "se407_mao36" ),			// MSG_VOICE_MTK_MES_LETT26
			new Sound.Entry( "se408_mao37" ),			// MSG_VOICE_MTK_MES_LETT27
			new Sound.Entry( "se409_mao38" ),			// MSG_VOICE_MTK_MES_LETT28
			new Sound.Entry( "se410_mao39" ),			// MSG_VOICE_MTK_MES_LETT29
			new Sound.Entry( "se411_mao40" ),			// MSG_VOICE_MTK_MES_LETT30
			new Sound.Entry( "se767_musume" ),			// MSG_VOICE_MUS_MES_LETT1
			new Sound.Entry( "se777_musume" ),			// MSG_VOICE_MUS_MES_LETT2
			new Sound.Entry( "se769_musume" ),			// MSG_VOICE_MUS_MES_LETT3
			new Sound.Entry( "se779_musume" ),			// MSG_VOICE_MUS_MES_LETT4
			new Sound.Entry( "se771_musume" ),			// MSG_VOICE_MUS_MES_LETT5
			new Sound.Entry( "se781_musume" ),			// MSG_VOICE_MUS_MES_LETT6
			new Sound.Entry( "se773_musume" ),			// MSG_VOICE_MUS_MES_LETT7
			new Sound.Entry( "se787_musume" ),			// MSG_VOICE_MUS_MES_LETT8
			new Sound.Entry( "se775_musume" ),			// MSG_VOICE_MUS_MES_LETT9
			new Sound.Entry( "se789_musume" ),			// MSG_VOICE_MUS_MES_LETT10
			new Sound.Entry( "se783_musume" ),			// MSG_VOICE_MUS_MES_LETT11
			new Sound.Entry( "se785_musume" ),			// MSG_VOICE_MUS_MES_LETT12
			new Sound.Entry( "se791_musume" ),			// MSG_VOICE_MUS_MES_LETT13
			new Sound.Entry( "se793_musume" ),			// MSG_VOICE_MUS_MES_LETT14
			new Sound.Entry( "se795_musume" ),			// MSG_VOICE_MUS_MES_LETT15
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Puzzle = {
			new Sound.Entry( "se193_mtk_dig" ),			// PUZZLE_BASE_TARGET
			new Sound.Entry( "se195_mtk_NG" ),			// PUZZLE_BASE_UNSEL
			new Sound.Entry( "se186_comm_open" ),		// PUZZLE_BASE_WINDOPEN
			new Sound.Entry( "se202_result_count" ),	// PUZZLE_RESULT_COUNT
			new Sound.Entry( "se203_result_stop" ),		// PUZZLE_RESULT_STOP
			new Sound.Entry( "se204_result_total" ),	// PUZZLE_RESULT_TOTAL
			new Sound.Entry( "se106_skill_spin" ),		// PUZZLE_BASE_USESKILL
			new Sound.Entry( "se462_skill_heal2" ),		// PUZZLE_BASE_RECOVER
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Monster_A = {
            new Sound.Entry( "se00_koke_born" ),			// SOUND_BASE_KOKE_BOHN
            new Sound.Entry( "se04_koke_atk" ),			// SOUND_BASE_KOKE_ATACK
            new Sound.Entry( "se05_koke_die" ),			// SOUND_BASE_KOKE_DIE
            new Sound.Entry( "se14_bug_born" ),			// SOUND_BASE_BUG_BORN
            new Sound.Entry( "se16_bug_atk" ),			// SOUND_BASE_BUG_ATACK
            new Sound.Entry( "se17_bug_die" ),			// SOUND_BASE_BUG_DIE
            new Sound.Entry( "se29_tokage_born" ),		// SOUND_BASE_TOKAGE_BORN
            new Sound.Entry( "se31_tokage_atk" ),		// SOUND_BASE_TOKAGE_ATACK
            new Sound.Entry( "se36_tokage_dmg" ),		// SOUND_BASE_TOKAGE_DMG
            new Sound.Entry( "se37_tokage_die" ),		// SOUND_BASE_TOKAGE_DIE
            new Sound.Entry( "se66_demon_born" ),		// SOUND_BASE_DEMON_BORN
            new Sound.Entry( "se68_demon_atk" ),		// SOUND_BASE_DEMON_ATACK
            new Sound.Entry( "se458_demon_dmg" ),		// SOUND_BASE_DEMON_DMG
            new Sound.Entry( "se72_demon_starv" ),		// SOUND_BASE_DEMON_STARV
            new Sound.Entry( "se39_dragon_born" ),		// SOUND_BASE_DRAGON_BORN
            new Sound.Entry( "se41_dragon_eat" ),		// SOUND_BASE_DRAGON_EAT
            new Sound.Entry( "se45_dragon_dmg" ),		// SOUND_BASE_DRAGON_DMG
            new Sound.Entry( "se46_dragon_die" ),		// SOUND_BASE_DRAGON_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Monster_B = {
            new Sound.Entry( "se49_elem_atk" ),			// SOUND_BASE_ELEM_ATACK
            new Sound.Entry( "se48_elem_born" ),		// SOUND_BASE_ELEM_BORN
            new Sound.Entry( "se51_elem_die" ),			// SOUND_BASE_ELEM_DIE
            new Sound.Entry( "se58_lilith_born" ),		// SOUND_BASE_LILITH_BORN
            new Sound.Entry( "se61_lilith_atkV" ),		// SOUND_BASE_LILITH_ATACK
            new Sound.Entry( "se63_lilith_dmg" ),		// SOUND_BASE_LILITH_DMG
            new Sound.Entry( "se64_lilith_die" ),		// SOUND_BASE_LILITH_DIE
            new Sound.Entry( "se541_lady_birth" ),		// SOUND_BASE_LADY_BIRTH
            new Sound.Entry( "se545_lady_atk" ),		// SOUND_BASE_LADY_ATK
            new Sound.Entry( "se546_lady_dead" ),		// SOUND_BASE_LADY_DEAD
            new Sound.Entry( "se535_golem_birth" ),		// SOUND_BASE_GOLEM_BIRTH
            new Sound.Entry( "se537_golem_atk" ),		// SOUND_BASE_GOLEM_ATK
            new Sound.Entry( "se538_golem_dead" ),		// SOUND_BASE_GOLEM_DEAD
            new Sound.Entry( "se39_dragon_born" ),		// SOUND_BASE_DRAGON2_BORN
            new Sound.Entry( "se41_dragon_eat" ),		// SOUND_BASE_DRAGON2_EAT
            new Sound.Entry( "se45_dragon_dmg" ),		// SOUND_BASE_DRAGON2_DMG
            new Sound.Entry( "se46_dragon_die" ),		// SOUND_BASE_DRAGON2_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_A = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_B = {
            new Sound.Entry( "se127_heroB_thx" ),		// SOUND_BASE_HERO2_THANKSED
            new Sound.Entry( "se230_heroB_find" ),		// SOUND_BASE_HERO2_FIND
            new Sound.Entry( "se124_heroB_atks" ),		// SOUND_BASE_HERO2_ATKS
            new Sound.Entry( "se125_heroB_atkl" ),		// SOUND_BASE_HERO2_ATKL
            new Sound.Entry( "se225_heroB_atks2" ),		// SOUND_BASE_HERO2_ATKS2
            new Sound.Entry( "se126_heroB_skill" ),		// SOUND_BASE_HERO2_SKILL
            new Sound.Entry( "se129_heroB_dmgs" ),		// SOUND_BASE_HERO2_DMGS
            new Sound.Entry( "se130_heroB_dmgl" ),		// SOUND_BASE_HERO2_DMGL
            new Sound.Entry( "se231_heroB_dmgs2" ),		// SOUND_BASE_HERO2_DMGS2
            new Sound.Entry( "se131_heroB_die" ),		// SOUND_BASE_HERO2_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_C = {
            new Sound.Entry( "se137_heroC_thx" ),		// SOUND_BASE_HERO3_THANKSED
            new Sound.Entry( "se238_heroC_find" ),		// SOUND_BASE_HERO3_FIND
            new Sound.Entry( "se135_heroC_atkl" ),		// SOUND_BASE_HERO3_ATKL
            new Sound.Entry( "se234_heroC_atkl2" ),		// SOUND_BASE_HERO3_ATKL2
            new Sound.Entry( "se236_heroC_atkl3" ),		// SOUND_BASE_HERO3_ATKL3
            new Sound.Entry( "se136_heroC_skill" ),		// SOUND_BASE_HERO3_SKILL
            new Sound.Entry( "se139_heroC_dmgs" ),		// SOUND_BASE_HERO3_DMGS
            new Sound.Entry( "se140_heroC_dmgl" ),		// SOUND_BASE_HERO3_DMGL
            new Sound.Entry( "se239_heroC_dmgs2" ),		// SOUND_BASE_HERO3_DMGS2
            new Sound.Entry( "se141_heroC_die" ),		// SOUND_BASE_HERO3_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_D = {
            new Sound.Entry( "se148_heroD_glad" ),		// SOUND_BASE_HERO4_GLAD
            new Sound.Entry( "se246_heroD_find" ),		// SOUND_BASE_HERO4_FIND
            new Sound.Entry( "se144_heroD_atks" ),		// SOUND_BASE_HERO4_ATKS
            new Sound.Entry( "se145_heroD_atkl" ),		// SOUND_BASE_HERO4_ATKL
            new Sound.Entry( "se241_heroD_atks2" ),		// SOUND_BASE_HERO4_ATKS2
            new Sound.Entry( "se244_heroD_atkl3" ),		// SOUND_BASE_HERO4_ATKL3
            new Sound.Entry( "se149_heroD_dmgs" ),		// SOUND_BASE_HERO4_DMGS
            new Sound.Entry( "se150_heroD_dmgl" ),		// SOUND_BASE_HERO4_DMGL
            new Sound.Entry( "se247_heroD_dmgs2" ),		// SOUND_BASE_HERO4_DMGS2
            new Sound.Entry( "se151_heroD_die" ),		// SOUND_BASE_HERO4_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_E = {
            new Sound.Entry( "se157_heroE_thx" ),		// SOUND_BASE_HERO5_THANKSED
            new Sound.Entry( "se153_heroE_look" ),		// SOUND_BASE_HERO5_LOOK
            new Sound.Entry( "se249_heroE_atks2" ),		// SOUND_BASE_HERO5_ATKS2
            new Sound.Entry( "se250_heroE_atkl2" ),		// SOUND_BASE_HERO5_ATKL2
            new Sound.Entry( "se252_heroE_atkl3" ),		// SOUND_BASE_HERO5_ATKL3
            new Sound.Entry( "se159_heroE_dmgs" ),		// SOUND_BASE_HERO5_DMGS
            new Sound.Entry( "se160_heroE_dmgl" ),		// SOUND_BASE_HERO5_DMGL
            new Sound.Entry( "se255_heroE_dmgs2" ),		// SOUND_BASE_HERO5_DMGS2
            new Sound.Entry( "se161_heroE_die" ),		// SOUND_BASE_HERO5_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_F = {
            new Sound.Entry( "se167_heroF_thx" ),		// SOUND_BASE_HERO6_THANKSED
            new Sound.Entry( "se262_heroF_find" ),		// SOUND_BASE_HERO6_FIND
            new Sound.Entry( "se165_heroF_atkl" ),		// SOUND_BASE_HERO6_ATKL
            new Sound.Entry( "se257_heroF_atks2" ),		// SOUND_BASE_HERO6_ATKS2
            new Sound.Entry( "se258_heroF_atkl2" ),		// SOUND_BASE_HERO6_ATKL2
            new Sound.Entry( "se166_heroF_skill" ),		// SOUND_BASE_HERO6_SKILL
            new Sound.Entry( "se169_heroF_dmgs" ),		// SOUND_BASE_HERO6_DMGS
            new Sound.Entry( "se170_heroF_dmgl" ),		// SOUND_BASE_HERO6_DMGL
            new Sound.Entry( "se264_heroF_dmgl2" ),		// SOUND_BASE_HERO6_DMGL2
            new Sound.Entry( "se171_heroF_die" ),		// SOUND_BASE_HERO6_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_G = {
            new Sound.Entry( "se177_heroG_thx" ),		// SOUND_BASE_HERO7_THANKSED
            new Sound.Entry( "se270_heroG_find" ),		// SOUND_BASE_HERO7_FIND
            new Sound.Entry( "se174_heroG_atks" ),		// SOUND_BASE_HERO7_ATKS
            new Sound.Entry( "se175_heroG_atkl" ),		// SOUND_BASE_HERO7_ATKL
            new Sound.Entry( "se268_heroG_atkl3" ),		// SOUND_BASE_HERO7_ATKL3
            new Sound.Entry( "se176_heroG_skill" ),		// SOUND_BASE_HERO7_SKILL
            new Sound.Entry( "se179_heroG_dmgs" ),		// SOUND_BASE_HERO7_DMGS
            new Sound.Entry( "se180_heroG_dmgl" ),		// SOUND_BASE_HERO7_DMGL
            new Sound.Entry( "se271_heroG_dmgs2" ),		// SOUND_BASE_HERO7_DMGS2
            new Sound.Entry( "se273_heroG_die" ),		// SOUND_BASE_HERO7_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_H = {
            new Sound.Entry( "se285_heroH_thx" ),		// SOUND_BASE_HERO8_THANKSED
            new Sound.Entry( "se274_heroH_start" ),		// SOUND_BASE_HERO8_START
            new Sound.Entry( "se277_heroH_atkl" ),		// SOUND_BASE_HERO8_ATKL
            new Sound.Entry( "se278_heroH_atks2" ),		// SOUND_BASE_HERO8_ATKS2
            new Sound.Entry( "se280_heroH_atks3" ),		// SOUND_BASE_HERO8_ATKS3
            new Sound.Entry( "se281_heroH_atkl3" ),		// SOUND_BASE_HERO8_ATKL3
            new Sound.Entry( "se287_heroH_dmgs" ),		// SOUND_BASE_HERO8_DMGS
            new Sound.Entry( "se288_heroH_dmgl" ),		// SOUND_BASE_HERO8_DMGL
            new Sound.Entry( "se289_heroH_dmgs2" ),		// SOUND_BASE_HERO8_DMGS2
            new Sound.Entry( "se291_heroH_die" ),		// SOUND_BASE_HERO8_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_I = {
            new Sound.Entry( "se303_heroI_thx" ),		// SOUND_BASE_HERO9_THANKSED
            new Sound.Entry( "se302_heroI_find" ),		// SOUND_BASE_HERO9_FIND
            new Sound.Entry( "se295_heroI_atkl" ),		// SOUND_BASE_HERO9_ATKL
            new Sound.Entry( "se296_heroI_atks2" ),		// SOUND_BASE_HERO9_ATKS2
            new Sound.Entry( "se297_heroI_atkl2" ),		// SOUND_BASE_HERO9_ATKL2
            new Sound.Entry( "se301_heroI_skill2" ),	// SOUND_BASE_HERO9_SKILL2
            new Sound.Entry( "se305_heroI_dmgs" ),		// SOUND_BASE_HERO9_DMGS
            new Sound.Entry( "se306_heroI_dmgl" ),		// SOUND_BASE_HERO9_DMGL
            new Sound.Entry( "se307_heroI_dmgs2" ),		// SOUND_BASE_HERO9_DMGS2
            new Sound.Entry( "se308_heroI_dmgl2" ),		// SOUND_BASE_HERO9_DMGL2
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_J = {
            new Sound.Entry( "se321_heroJ_thx" ),		// SOUND_BASE_HERO10_THANKSED
            new Sound.Entry( "se320_heroJ_find" ),		// SOUND_BASE_HERO10_FIND
            new Sound.Entry( "se312_heroJ_atks" ),		// SOUND_BASE_HERO10_ATKS
            new Sound.Entry( "se313_heroJ_atkl" ),		// SOUND_BASE_HERO10_ATKL
            new Sound.Entry( "se314_heroJ_atks2" ),		// SOUND_BASE_HERO10_ATKS2
            new Sound.Entry( "se316_heroJ_atks3" ),		// SOUND_BASE_HERO10_ATKS3
            new Sound.Entry( "se323_heroJ_dmgs" ),		// SOUND_BASE_HERO10_DMGS
            new Sound.Entry( "se324_heroJ_dmgl" ),		// SOUND_BASE_HERO10_DMGL
            new Sound.Entry( "se325_heroJ_dmgs2" ),		// SOUND_BASE_HERO10_DMGS2
            new Sound.Entry( "se327_heroJ_die" ),		// SOUND_BASE_HERO10_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_K = {
            new Sound.Entry( "se339_heroK_thx" ),		// SOUND_BASE_HERO11_THANKSED
            new Sound.Entry( "se338_heroK_find" ),		// SOUND_BASE_HERO11_FIND
            new Sound.Entry( "se330_heroK_atks" ),		// SOUND_BASE_HERO11_ATKS
            new Sound.Entry( "se333_heroK_atkl2" ),		// SOUND_BASE_HERO11_ATKL2
            new Sound.Entry( "se334_heroK_atks3" ),		// SOUND_BASE_HERO11_ATKS3
            new Sound.Entry( "se336_heroK_skill" ),		// SOUND_BASE_HERO11_SKILL
            new Sound.Entry( "se341_heroK_dmgs" ),		// SOUND_BASE_HERO11_DMGS
            new Sound.Entry( "se342_heroK_dmgl" ),		// SOUND_BASE_HERO11_DMGL
            new Sound.Entry( "se344_heroK_dmgl2" ),		// SOUND_BASE_HERO11_DMGL2
            new Sound.Entry( "se345_heroK_die" ),		// SOUND_BASE_HERO11_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_L = {
            new Sound.Entry( "se357_heroL_thx" ),		// SOUND_BASE_HERO12_THANKSED
            new Sound.Entry( "se356_heroL_find" ),		// SOUND_BASE_HERO12_FIND
            new Sound.Entry( "se351_heroL_atkl2" ),		// SOUND_BASE_HERO12_ATKL2
            new Sound.Entry( "se352_heroL_atks3" ),		// SOUND_BASE_HERO12_ATKS3
            new Sound.Entry( "se353_heroL_atkl3" ),		// SOUND_BASE_HERO12_ATKL3
            new Sound.Entry( "se355_heroL_skill2" ),	// SOUND_BASE_HERO12_SKILL2
            new Sound.Entry( "se359_heroL_dmgs" ),		// SOUND_BASE_HERO12_DMGS
            new Sound.Entry( "se360_heroL_dmgl" ),		// SOUND_BASE_HERO12_DMGL
            new Sound.Entry( "se361_heroL_dmgs2" ),		// SOUND_BASE_HERO12_DMGS2
            new Sound.Entry( "se363_heroL_die" ),		// SOUND_BASE_HERO12_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_M = {
            new Sound.Entry( "se375_heroM_thx" ),		// SOUND_BASE_HERO13_THANKSED
            new Sound.Entry( "se374_heroM_find" ),		// SOUND_BASE_HERO13_FIND
            new Sound.Entry( "se367_heroM_atkl" ),		// SOUND_BASE_HERO13_ATKL
            new Sound.Entry( "se368_heroM_atks2" ),		// SOUND_BASE_HERO13_ATKS2
            new Sound.Entry( "se371_heroM_atkl3" ),		// SOUND_BASE_HERO13_ATKL3
            new Sound.Entry( "se373_heroM_skill2" ),	// SOUND_BASE_HERO13_SKILL2
            new Sound.Entry( "se377_heroM_dmgs" ),		// SOUND_BASE_HERO13_DMGS
            new Sound.Entry( "se378_heroM_dmgl" ),		// SOUND_BASE_HERO13_DMGL
            new Sound.Entry( "se379_heroM_dmgs2" ),		// SOUND_BASE_HERO13_DMGS2
            new Sound.Entry( "se381_heroM_die" ),		// SOUND_BASE_HERO13_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_N = {
            new Sound.Entry( "se427_heroN_skill" ),		// SOUND_BASE_HERO14_SKILL
            new Sound.Entry( "se426_heroN_find" ),		// SOUND_BASE_HERO14_FIND
            new Sound.Entry( "se415_heroN_atks" ),		// SOUND_BASE_HERO14_ATKS
            new Sound.Entry( "se416_heroN_atkl" ),		// SOUND_BASE_HERO14_ATKL
            new Sound.Entry( "se420_heroN_atkl3" ),		// SOUND_BASE_HERO14_ATKL3
            new Sound.Entry( "se428_heroN_skill2" ),	// SOUND_BASE_HERO14_SKILL2
            new Sound.Entry( "se421_heroN_dmgs" ),		// SOUND_BASE_HERO14_DMGS
            new Sound.Entry( "se422_heroN_dmgl" ),		// SOUND_BASE_HERO14_DMGL
            new Sound.Entry( "se425_heroN_die" ),		// SOUND_BASE_HERO14_DIE
            new Sound.Entry( "se430_heroN_glad" ),		// SOUND_BASE_HERO14_GRAD
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_O = {
            new Sound.Entry( "se446_heroO_thx" ),		// SOUND_BASE_HERO15_THANKSED
            new Sound.Entry( "se443_heroO_find" ),		// SOUND_BASE_HERO15_FIND
            new Sound.Entry( "se433_heroO_atkl" ),		// SOUND_BASE_HERO15_ATKL
            new Sound.Entry( "se434_heroO_atks2" ),		// SOUND_BASE_HERO15_ATKS2
            new Sound.Entry( "se435_heroO_atkl2" ),		// SOUND_BASE_HERO15_ATKL2
            new Sound.Entry( "se445_heroO_skill2" ),	// SOUND_BASE_HERO15_SKILL2
            new Sound.Entry( "se438_heroO_dmgs" ),		// SOUND_BASE_HERO15_DMGS
            new Sound.Entry( "se439_heroO_dmgl" ),		// SOUND_BASE_HERO15_DMGL
            new Sound.Entry( "se441_heroO_dmgl2" ),		// SOUND_BASE_HERO15_DMGL2
            new Sound.Entry( "se442_heroO_die" ),		// SOUND_BASE_HERO15_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_P = {
            new Sound.Entry( "se83_mao2" ),				// SOUND_BASE_MAO1_START
            new Sound.Entry( "se85_mao4" ),				// SOUND_BASE_MAO1_FIND
            new Sound.Entry( "se448_mao_atks" ),		// SOUND_BASE_MAO1_ATKS
            new Sound.Entry( "se449_mao_atkl" ),		// SOUND_BASE_MAO1_ATKL
            new Sound.Entry( "se84_mao3" ),				// SOUND_BASE_MAO1_SKILL
            new Sound.Entry( "se451_mao_dmgs" ),		// SOUND_BASE_MAO1_DMGS
            new Sound.Entry( "se452_mao_dmgl" ),		// SOUND_BASE_MAO1_DMGL
            new Sound.Entry( "se89_mao8" ),				// SOUND_BASE_MAO1_DIE
            new Sound.Entry( "se91_mao10" ),			// SOUND_BASE_MAO1_GLAD
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_Q = {
            new Sound.Entry( "se641_heroQ" ),			// SOUND_BASE_HERO17_THANKSED
            new Sound.Entry( "se645_heroQ" ),			// SOUND_BASE_HERO17_FIND
            new Sound.Entry( "se643_heroQ" ),			// SOUND_BASE_HERO17_ATKS
            new Sound.Entry( "se649_heroQ" ),			// SOUND_BASE_HERO17_ATKL
            new Sound.Entry( "se642_heroQ" ),			// SOUND_BASE_HERO17_ATKS2
            new Sound.Entry( "se651_heroQ" ),			// SOUND_BASE_HERO17_ATKS3
            new Sound.Entry( "se654_heroQ" ),			// SOUND_BASE_HERO17_DMGS
            new Sound.Entry( "se655_heroQ" ),			// SOUND_BASE_HERO17_DMGL
            new Sound.Entry( "se657_heroQ" ),			// SOUND_BASE_HERO17_DMGS2
            new Sound.Entry( "se658_heroQ" ),			// SOUND_BASE_HERO17_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_R = {
            new Sound.Entry( "se661_heroR" ),			// SOUND_BASE_HERO18_THANKSED
            new Sound.Entry( "se662_heroR" ),			// SOUND_BASE_HERO18_FIND
            new Sound.Entry( "se663_heroR" ),			// SOUND_BASE_HERO18_ATKS
            new Sound.Entry( "se665_heroR" ),			// SOUND_BASE_HERO18_ATKL
            new Sound.Entry( "se668_heroR" ),			// SOUND_BASE_HERO18_ATKS2
            new Sound.Entry( "se669_heroR" ),			// SOUND_BASE_HERO18_ATKS3
            new Sound.Entry( "se674_heroR" ),			// SOUND_BASE_HERO18_DMGS
            new Sound.Entry( "se675_heroR" ),			// SOUND_BASE_HERO18_DMGL
            new Sound.Entry( "se677_heroR" ),			// SOUND_BASE_HERO18_DMGS2
            new Sound.Entry( "se678_heroR" ),			// SOUND_BASE_HERO18_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_S = {
            new Sound.Entry( "se681_heroS" ),			// SOUND_BASE_HERO19_THANKSED
            new Sound.Entry( "se682_heroS" ),			// SOUND_BASE_HERO19_FIND
            new Sound.Entry( "se683_heroS" ),			// SOUND_BASE_HERO19_ATKS
            new Sound.Entry( "se684_heroS" ),			// SOUND_BASE_HERO19_ATKL
            new Sound.Entry( "se685_heroS" ),			// SOUND_BASE_HERO19_ATKS2
            new Sound.Entry( "se689_heroS" ),			// SOUND_BASE_HERO19_ATKS3
            new Sound.Entry( "se694_heroS" ),			// SOUND_BASE_HERO19_DMGS
            new Sound.Entry( "se695_heroS" ),			// SOUND_BASE_HERO19_DMGL
            new Sound.Entry( "se696_heroS" ),			// SOUND_BASE_HERO19_DMGS2
            new Sound.Entry( "se698_heroS" ),			// SOUND_BASE_HERO19_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_T = {
            new Sound.Entry( "se707_heroT" ),			// SOUND_BASE_HERO20_THANKSED
            new Sound.Entry( "se702_heroT" ),			// SOUND_BASE_HERO20_FIND
            new Sound.Entry( "se703_heroT" ),			// SOUND_BASE_HERO20_ATKS
            new Sound.Entry( "se704_heroT" ),			// SOUND_BASE_HERO20_ATKL
            new Sound.Entry( "se705_heroT" ),			// SOUND_BASE_HERO20_ATKS2
            new Sound.Entry( "se709_heroT" ),			// SOUND_BASE_HERO20_ATKS3
            new Sound.Entry( "se714_heroT" ),			// SOUND_BASE_HERO20_DMGS
            new Sound.Entry( "se715_heroT" ),			// SOUND_BASE_HERO20_DMGL
            new Sound.Entry( "se716_heroT" ),			// SOUND_BASE_HERO20_DMGS2
            new Sound.Entry( "se718_heroT" ),			// SOUND_BASE_HERO20_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_U = {
            new Sound.Entry( "se721_heroU" ),			// SOUND_BASE_HERO21_THANKSED
            new Sound.Entry( "se722_heroU" ),			// SOUND_BASE_HERO21_FIND
            new Sound.Entry( "se723_heroU" ),			// SOUND_BASE_HERO21_ATKS
            new Sound.Entry( "se725_heroU" ),			// SOUND_BASE_HERO21_ATKL
            new Sound.Entry( "se726_heroU" ),			// SOUND_BASE_HERO21_ATKS2
            new Sound.Entry( "se729_heroU" ),			// SOUND_BASE_HERO21_ATKS3
            new Sound.Entry( "se734_heroU" ),			// SOUND_BASE_HERO21_DMGS
            new Sound.Entry( "se735_heroU" ),			// SOUND_BASE_HERO21_DMGL
            new Sound.Entry( "se737_heroU" ),			// SOUND_BASE_HERO21_DMGS2
            new Sound.Entry( "se738_heroU" ),			// SOUND_BASE_HERO21_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_V = {
            new Sound.Entry( "se741_heroV" ),			// SOUND_BASE_HERO22_THANKSED
            new Sound.Entry( "se742_heroV" ),			// SOUND_BASE_HERO22_FIND
            new Sound.Entry( "se743_heroV" ),			// SOUND_BASE_HERO22_ATKS
            new Sound.Entry( "se744_heroV" ),			// SOUND_BASE_HERO22_ATKL
            new Sound.Entry( "se745_heroV" ),			// SOUND_BASE_HERO22_ATKS2
            new Sound.Entry( "se750_heroV" ),			// SOUND_BASE_HERO22_ATKS3
            new Sound.Entry( "se754_heroV" ),			// SOUND_BASE_HERO22_DMGS
            new Sound.Entry( "se755_heroV" ),			// SOUND_BASE_HERO22_DMGL
            new Sound.Entry( "se756_heroV" ),			// SOUND_BASE_HERO22_DMGS2
            new Sound.Entry( "se758_heroV" ),			// SOUND_BASE_HERO22_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_W = {
            new Sound.Entry( "se611_heroW" ),			// SOUND_BASE_HERO23_THANKSED
            new Sound.Entry( "se602_heroW" ),			// SOUND_BASE_HERO23_FIND
            new Sound.Entry( "se603_heroW" ),			// SOUND_BASE_HERO23_ATKS
            new Sound.Entry( "se604_heroW" ),			// SOUND_BASE_HERO23_ATKL
            new Sound.Entry( "se605_heroW" ),			// SOUND_BASE_HERO23_ATKS2
            new Sound.Entry( "se608_heroW" ),			// SOUND_BASE_HERO23_ATKS3
            new Sound.Entry( "se614_heroW" ),			// SOUND_BASE_HERO23_DMGS
            new Sound.Entry( "se616_heroW" ),			// SOUND_BASE_HERO23_DMGL
            new Sound.Entry( "se617_heroW" ),			// SOUND_BASE_HERO23_DMGS2
            new Sound.Entry( "se618_heroW" ),			// SOUND_BASE_HERO23_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_X = {
            new Sound.Entry( "se621_heroX" ),			// SOUND_BASE_HERO24_THANKSED
            new Sound.Entry( "se622_heroX" ),			// SOUND_BASE_HERO24_FIND
            new Sound.Entry( "se623_heroX" ),			// SOUND_BASE_HERO24_ATKS
            new Sound.Entry( "se625_heroX" ),			// SOUND_BASE_HERO24_ATKL
            new Sound.Entry( "se626_heroX" ),			// SOUND_BASE_HERO24_ATKS2
            new Sound.Entry( "se630_heroX" ),			// SOUND_BASE_HERO24_ATKS3
            new Sound.Entry( "se634_heroX" ),			// SOUND_BASE_HERO24_DMGS
            new Sound.Entry( "se636_heroX" ),			// SOUND_BASE_HERO24_DMGL
            new Sound.Entry( "se637_heroX" ),			// SOUND_BASE_HERO24_DMGS2
            new Sound.Entry( "se638_heroX" ),			// SOUND_BASE_HERO24_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_AA = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_BB = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_CC = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_DD = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_EE = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        public static Sound.Entry[] sSndDef_Hero_FF = {
            new Sound.Entry( "se214_heroA_skill2" ),	// SOUND_BASE_HERO1_SKILL2
            new Sound.Entry( "se215_heroA_find" ),		// SOUND_BASE_HERO1_FIND
            new Sound.Entry( "se114_heroA_atks" ),		// SOUND_BASE_HERO1_ATKS
            new Sound.Entry( "se223_heroA_atks3" ),		// SOUND_BASE_HERO1_ATKS3
            new Sound.Entry( "se224_heroA_atkl3" ),		// SOUND_BASE_HERO1_ATKL3
            new Sound.Entry( "se116_heroA_skill" ),		// SOUND_BASE_HERO1_SKILL
            new Sound.Entry( "se119_heroA_dmgs" ),		// SOUND_BASE_HERO1_DMGS
            new Sound.Entry( "se120_heroA_dmgl" ),		// SOUND_BASE_HERO1_DMGL
            new Sound.Entry( "se217_heroA_dmgl2" ),		// SOUND_BASE_HERO1_DMGL2
            new Sound.Entry( "se121_heroA_die" ),		// SOUND_BASE_HERO1_DIE
        };
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------

        // ---通常状態---
        // BGM
        public static void PlayBGM( string filename, float fadetime = 0.0f, bool loop = true, double loopStart = 0.0, double loopEnd = 0.0 )
        {
            // The option is read from the saved system data on every call, so toggling the setting
            // takes effect at the next call with no cached copy here. When it is off the call does
            // nothing: it neither stops music already playing nor remembers which file was asked
            // for, so switching the option back on does not start anything until PlayBGM is called
            // again.
            if( libdef.g_pSaveData.save_sys_data.bgm )	// BGMオプションフラグ確認(ON=(true)OFF=(false))
            {
                // All five arguments are forwarded unchanged. With only a file name given, this
                // passes a fade time of 0, loop true and a loop range of 0.0 to 0.0; what a zero
                // fade or a zero range means is decided by Sound.Bgm.Play, not here.
                Sound.Bgm.Play( filename, fadetime, loop, loopStart, loopEnd );
            }
        }

        /// <summary>
        /// Unlike PlayBGM, no option check guards stopping, so music can always be stopped even
        /// while the BGM option is off, for instance music started before the player turned the
        /// option off.
        /// </summary>
        public static void StopBGM( float fadetime = 0.0f )
        {
            // The fade time is passed through as given; the default of 0 is the same default
            // PlayBGM uses for fading in.
            Sound.Bgm.Stop( fadetime );
        }

        /// <summary>
        /// Reports whether background music is playing, as seen through the saved BGM option rather
        /// than through Sound.Bgm alone.
        /// </summary>
        public static bool IsPlayBGM()
        {
            // Starting from false is what makes the option-off path return false without touching
            // Sound.Bgm.
            Boolean check = false;
            // Same flag that PlayBGM checks. With the option off this method answers false even if
            // something started earlier is still sounding, so code that polls it to decide whether
            // to call PlayBGM will keep calling, and each of those calls will then do nothing
            // while the option stays off.
            if( libdef.g_pSaveData.save_sys_data.bgm )	// BGMオプションフラグ確認(ON=(true)OFF=(false))
            {
                // Sound.Bgm.IsPlay is only queried while the option is on, so its answer is what
                // callers see in that case.
                check = Sound.Bgm.IsPlay();
            }
            // Returns false when the option is off, otherwise whatever Sound.Bgm.IsPlay reported.
            return check;
        }
    }
}
