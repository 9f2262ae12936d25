using System;
using Sce.PlayStation.Core;

namespace Mellavia
{
    /// <summary>
    /// Static sound player for hero voices. The hero bank is loaded once, then each Play call picks
    /// a row by hero and a column by action from soundList.
    /// </summary>
    public static class HeroSoundEffect
    {
        /// <summary>
        /// Hero index. The order of members must match the order of rows in soundList, because Play
        /// uses the hero number directly as the row index. Max is not a hero; it only marks the
        /// count, 30 here, and must stay last.
        /// </summary>
        public enum Type
        {
            Hero_A = 0,
            Hero_B,
            Hero_C,
            Hero_D,
            Hero_E,
            Hero_F,
            Hero_G,
            Hero_H,
            Hero_I,
            Hero_J,
            Hero_K,
            Hero_L,
            Hero_M,
            Hero_N,
            Hero_O,
            Hero_P,
            Hero_Q,
            Hero_R,
            Hero_S,
            Hero_T,
            Hero_U,
            Hero_V,
            Hero_W,
            Hero_X,
            /// <summary>
            /// The six heroes from here on (AA to FF) have no sounds of their own yet. Their
            /// constants below reuse hero A's file names, so they sound the same as Hero_A.
            /// </summary>
            Hero_AA,			// ソルト
	        Hero_BB,			// ガーリック
	        Hero_CC,			// テンチョー
	        Hero_DD,			// エンザオオガキ
	        Hero_EE,			// ウルフオオガキ
	        Hero_FF,			// ヨハク
            /// <summary>
            /// Max must equal the number of rows in soundList. If a hero is added to one and not
            /// the other, the indexes no longer line up.
            /// </summary>
            Max,
        }


        /// <summary>
        /// Action index. It doubles as the column index into soundList and as the slot in
        /// s_soundTypeNum, so the order here must match the column order in every row.
        /// </summary>
        public enum SE
        {
            Start = 0,	//開始・勝利
	        Find,	//発見
	        Attack1,		//攻撃１小
	        Attack2,		//攻撃２中
	        Attack3,		//攻撃３大
	        Skill,	//たのしいおはなし
	        Glad,		//よろこびダンス
	        Damage1,		//ダメージ小
	        Damage2,		//ダメージ中
	        Damage3,		//ダメージ大
	        Dead,		//ダメージ死亡
            /// <summary>
            /// Max sizes s_soundTypeNum and bounds the loop in ClearDamageSoundNum; it must stay
            /// last. Each soundList row has exactly Max (11) entries.
            /// </summary>
            Max,
        }

        /// <summary>
        /// File names are looked up by name in the bank loaded from the hero folder, so each string
        /// must match a sound in the Sound.Entry list passed to Load. A name the same as another
        /// action's is allowed: it just plays the same sound for both.
        /// </summary>
        public const string SE_HERO_A_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_A_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_A_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_A_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_A_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_A_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_A_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_A_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_A_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_A_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_A_DEAD = "se121_heroA_die";		//ダメージ死亡

	    public const string SE_HERO_B_START = "se127_heroB_thx";	//開始・勝利
	    public const string SE_HERO_B_FIND = "se230_heroB_find";	//発見
	    public const string SE_HERO_B_ATK_S = "se124_heroB_atks";		//攻撃１小
	    public const string SE_HERO_B_ATK_L = "se125_heroB_atkl";		//攻撃２中
	    public const string SE_HERO_B_ATK_S2 = "se225_heroB_atks2";		//攻撃３大
	    public const string SE_HERO_B_SKILL = "se126_heroB_skill";	//たのしいおはなし
	    public const string SE_HERO_B_GLAD = "se122_heroB_start";		//よろこびダンス
	    public const string SE_HERO_B_DMG_S = "se129_heroB_dmgs";		//ダメージ小
	    public const string SE_HERO_B_DMG_L = "se130_heroB_dmgl";		//ダメージ中
	    public const string SE_HERO_B_DMG_S2 = "se231_heroB_dmgs2";		//ダメージ大
	    public const string SE_HERO_B_DEAD = "se131_heroB_die";		//ダメージ死亡

	    public const string SE_HERO_C_START = "se137_heroC_thx";	//開始・勝利
	    public const string SE_HERO_C_FIND = "se238_heroC_find";	//発見
	    public const string SE_HERO_C_ATK_S = "se135_heroC_atkl";		//攻撃１小
	    public const string SE_HERO_C_ATK_L = "se234_heroC_atkl2";		//攻撃２中
	    public const string SE_HERO_C_ATK_S2 = "se236_heroC_atkl3";		//攻撃３大
	    public const string SE_HERO_C_SKILL = "se136_heroC_skill";	//たのしいおはなし
	    public const string SE_HERO_C_GLAD = "se235_heroC_atks3";		//よろこびダンス
	    public const string SE_HERO_C_DMG_S = "se139_heroC_dmgs";		//ダメージ小
	    public const string SE_HERO_C_DMG_L = "se140_heroC_dmgl";		//ダメージ中
	    public const string SE_HERO_C_DMG_S2 = "se239_heroC_dmgs2";		//ダメージ大
	    public const string SE_HERO_C_DEAD = "se141_heroC_die";		//ダメージ死亡

	    public const string SE_HERO_D_START= "se148_heroD_glad";	//開始・勝利
	    public const string SE_HERO_D_FIND = "se246_heroD_find";	//発見
	    public const string SE_HERO_D_ATK_S = "se144_heroD_atks";		//攻撃１小
	    public const string SE_HERO_D_ATK_L = "se145_heroD_atkl";		//攻撃２中
	    public const string SE_HERO_D_ATK_S2 = "se241_heroD_atks2";		//攻撃３大
	    public const string SE_HERO_D_SKILL = "se244_heroD_atkl3";	//たのしいおはなし
	    public const string SE_HERO_D_GLAD = "se245_heroD_skill2";		//よろこびダンス
	    public const string SE_HERO_D_DMG_S = "se149_heroD_dmgs";		//ダメージ小
	    public const string SE_HERO_D_DMG_L = "se150_heroD_dmgl";		//ダメージ中
	    public const string SE_HERO_D_DMG_S2 = "se247_heroD_dmgs2";		//ダメージ大
	    public const string SE_HERO_D_DEAD = "se151_heroD_die";		//ダメージ死亡

	    public const string SE_HERO_E_START = "se157_heroE_thx";	//開始・勝利
	    public const string SE_HERO_E_FIND = "se153_heroE_look";	//発見
	    public const string SE_HERO_E_ATK_S = "se249_heroE_atks2";		//攻撃１小
	    public const string SE_HERO_E_ATK_L = "se250_heroE_atkl2";		//攻撃２中
	    public const string SE_HERO_E_ATK_S2 = "se252_heroE_atkl3";		//攻撃３大
	    /// <summary>
	    /// Skill uses the same file as ATK_L for this hero, so the two actions sound alike.
	    /// </summary>
	    public const string SE_HERO_E_SKILL = "se250_heroE_atkl2";	//たのしいおはなし
	    public const string SE_HERO_E_GLAD = "se158_heroE_glad";		//よろこびダンス
	    public const string SE_HERO_E_DMG_S = "se159_heroE_dmgs";		//ダメージ小
	    public const string SE_HERO_E_DMG_L = "se160_heroE_dmgl";		//ダメージ中
	    public const string SE_HERO_E_DMG_S2 = "se255_heroE_dmgs2";		//ダメージ大
	    public const string SE_HERO_E_DEAD = "se161_heroE_die";		//ダメージ死亡

	    public const string SE_HERO_F_START = "se167_heroF_thx";	//開始・勝利
	    public const string SE_HERO_F_FIND = "se262_heroF_find";	//発見
	    public const string SE_HERO_F_ATK_S = "se165_heroF_atkl";		//攻撃１小
	    public const string SE_HERO_F_ATK_L = "se257_heroF_atks2";		//攻撃２中
	    public const string SE_HERO_F_ATK_S2 = "se258_heroF_atkl2";		//攻撃３大
	    public const string SE_HERO_F_SKILL = "se166_heroF_skill";	//たのしいおはなし
	    public const string SE_HERO_F_GLAD = "se162_heroF_start";		//よろこびダンス
	    public const string SE_HERO_F_DMG_S = "se169_heroF_dmgs";		//ダメージ小
	    public const string SE_HERO_F_DMG_L = "se170_heroF_dmgl";		//ダメージ中
	    public const string SE_HERO_F_DMG_S2 = "se264_heroF_dmgl2";		//ダメージ大
	    public const string SE_HERO_F_DEAD = "se171_heroF_die";		//ダメージ死亡

	    public const string SE_HERO_G_START = "se177_heroG_thx";	//開始・勝利
	    public const string SE_HERO_G_FIND = "se270_heroG_find";	//発見
	    public const string SE_HERO_G_ATK_S = "se174_heroG_atks";		//攻撃１小
	    public const string SE_HERO_G_ATK_L = "se175_heroG_atkl";		//攻撃２中
	    public const string SE_HERO_G_ATK_S2 = "se268_heroG_atkl3";		//攻撃３大
	    public const string SE_HERO_G_SKILL = "se176_heroG_skill";	//たのしいおはなし
	    /// <summary>
	    /// Glad uses the same file as ATK_S2 for this hero.
	    /// </summary>
	    public const string SE_HERO_G_GLAD = "se268_heroG_atkl3";		//よろこびダンス
	    public const string SE_HERO_G_DMG_S = "se179_heroG_dmgs";		//ダメージ小
	    public const string SE_HERO_G_DMG_L = "se180_heroG_dmgl";		//ダメージ中
	    public const string SE_HERO_G_DMG_S2 = "se271_heroG_dmgs2";		//ダメージ大
	    public const string SE_HERO_G_DEAD = "se273_heroG_die";		//ダメージ死亡

	    public const string SE_HERO_H_START = "se285_heroH_thx";	//開始・勝利
	    public const string SE_HERO_H_FIND = "se274_heroH_start";	//発見
	    public const string SE_HERO_H_ATK_S = "se277_heroH_atkl";		//攻撃１小
	    public const string SE_HERO_H_ATK_L = "se278_heroH_atks2";		//攻撃２中
	    public const string SE_HERO_H_ATK_S2 = "se280_heroH_atks3";		//攻撃３大
	    public const string SE_HERO_H_SKILL = "se281_heroH_atkl3";	//たのしいおはなし
	    public const string SE_HERO_H_GLAD = "se283_heroH_skill2";		//よろこびダンス
	    public const string SE_HERO_H_DMG_S = "se287_heroH_dmgs";		//ダメージ小
	    public const string SE_HERO_H_DMG_L = "se288_heroH_dmgl";		//ダメージ中
	    public const string SE_HERO_H_DMG_S2 = "se289_heroH_dmgs2";		//ダメージ大
	    public const string SE_HERO_H_DEAD = "se291_heroH_die";		//ダメージ死亡

	    public const string SE_HERO_I_START = "se303_heroI_thx";	//開始・勝利
	    public const string SE_HERO_I_FIND = "se302_heroI_find";	//発見
	    public const string SE_HERO_I_ATK_S = "se295_heroI_atkl";		//攻撃１小
	    public const string SE_HERO_I_ATK_L = "se296_heroI_atks2";		//攻撃２中
	    public const string SE_HERO_I_ATK_S2 = "se297_heroI_atkl2";		//攻撃３大
	    public const string SE_HERO_I_SKILL = "se301_heroI_skill2";	//たのしいおはなし
	    public const string SE_HERO_I_GLAD = "se292_heroI_start";		//よろこびダンス
	    public const string SE_HERO_I_DMG_S = "se305_heroI_dmgs";		//ダメージ小
	    public const string SE_HERO_I_DMG_L = "se306_heroI_dmgl";		//ダメージ中
	    public const string SE_HERO_I_DMG_S2 = "se307_heroI_dmgs2";		//ダメージ大
	    public const string SE_HERO_I_DEAD = "se308_heroI_dmgl2";		//ダメージ死亡

	    public const string SE_HERO_J_START = "se321_heroJ_thx";	//開始・勝利
	    public const string SE_HERO_J_FIND = "se320_heroJ_find";	//発見
	    public const string SE_HERO_J_ATK_S = "se312_heroJ_atks";		//攻撃１小
	    public const string SE_HERO_J_ATK_L = "se313_heroJ_atkl";		//攻撃２中
	    public const string SE_HERO_J_ATK_S2 = "se314_heroJ_atks2";		//攻撃３大
	    public const string SE_HERO_J_SKILL = "se316_heroJ_atks3";	//たのしいおはなし
	    public const string SE_HERO_J_GLAD = "se310_heroJ_start";		//よろこびダンス
	    public const string SE_HERO_J_DMG_S = "se323_heroJ_dmgs";		//ダメージ小
	    public const string SE_HERO_J_DMG_L = "se324_heroJ_dmgl";		//ダメージ中
	    public const string SE_HERO_J_DMG_S2 = "se325_heroJ_dmgs2";		//ダメージ大
	    public const string SE_HERO_J_DEAD = "se327_heroJ_die";		//ダメージ死亡

	    public const string SE_HERO_K_START = "se339_heroK_thx";	//開始・勝利
	    public const string SE_HERO_K_FIND = "se338_heroK_find";	//発見
	    public const string SE_HERO_K_ATK_S = "se330_heroK_atks";		//攻撃１小
	    public const string SE_HERO_K_ATK_L = "se333_heroK_atkl2";		//攻撃２中
	    public const string SE_HERO_K_ATK_S2 = "se334_heroK_atks3";		//攻撃３大
	    public const string SE_HERO_K_SKILL = "se336_heroK_skill";	//たのしいおはなし
	    public const string SE_HERO_K_GLAD = "se328_heroK_start";		//よろこびダンス
	    public const string SE_HERO_K_DMG_S = "se341_heroK_dmgs";		//ダメージ小
	    public const string SE_HERO_K_DMG_L = "se342_heroK_dmgl";		//ダメージ中
	    public const string SE_HERO_K_DMG_S2 = "se344_heroK_dmgl2";		//ダメージ大
	    public const string SE_HERO_K_DEAD = "se345_heroK_die";		//ダメージ死亡

	    public const string SE_HERO_L_START = "se357_heroL_thx";	//開始・勝利
	    public const string SE_HERO_L_FIND = "se356_heroL_find";	//発見
	    public const string SE_HERO_L_ATK_S = "se351_heroL_atkl2";		//攻撃１小
	    public const string SE_HERO_L_ATK_L = "se352_heroL_atks3";		//攻撃２中
	    public const string SE_HERO_L_ATK_S2 = "se353_heroL_atkl3";		//攻撃３大
	    public const string SE_HERO_L_SKILL = "se355_heroL_skill2";	//たのしいおはなし
	    public const string SE_HERO_L_GLAD = "se346_heroL_start";		//よろこびダンス
	    public const string SE_HERO_L_DMG_S = "se359_heroL_dmgs";		//ダメージ小
	    public const string SE_HERO_L_DMG_L = "se360_heroL_dmgl";		//ダメージ中
	    public const string SE_HERO_L_DMG_S2 = "se361_heroL_dmgs2";		//ダメージ大
	    public const string SE_HERO_L_DEAD = "se363_heroL_die";		//ダメージ死亡

	    public const string SE_HERO_M_START = "se375_heroM_thx";	//開始・勝利
	    public const string SE_HERO_M_FIND = "se374_heroM_find";	//発見
	    public const string SE_HERO_M_ATK_S = "se367_heroM_atkl";		//攻撃１小
	    public const string SE_HERO_M_ATK_L = "se368_heroM_atks2";		//攻撃２中
	    public const string SE_HERO_M_ATK_S2 = "se371_heroM_atkl3";		//攻撃３大
	    public const string SE_HERO_M_SKILL = "se373_heroM_skill2";	//たのしいおはなし
	    public const string SE_HERO_M_GLAD = "se364_heroM_start";		//よろこびダンス
	    public const string SE_HERO_M_DMG_S = "se377_heroM_dmgs";		//ダメージ小
	    public const string SE_HERO_M_DMG_L = "se378_heroM_dmgl";		//ダメージ中
	    public const string SE_HERO_M_DMG_S2 = "se379_heroM_dmgs2";		//ダメージ大
	    public const string SE_HERO_M_DEAD = "se381_heroM_die";		//ダメージ死亡

	    public const string SE_HERO_N_START = "se427_heroN_skill";	//開始・勝利
	    public const string SE_HERO_N_FIND = "se426_heroN_find";	//発見
	    public const string SE_HERO_N_ATK_S = "se415_heroN_atks";		//攻撃１小
	    public const string SE_HERO_N_ATK_L = "se416_heroN_atkl";		//攻撃２中
	    public const string SE_HERO_N_ATK_S2 = "se420_heroN_atkl3";		//攻撃３大
	    public const string SE_HERO_N_SKILL = "se428_heroN_skill2";	//たのしいおはなし
	    public const string SE_HERO_N_GLAD = "se414_heroN_start";		//よろこびダンス
	    public const string SE_HERO_N_DMG_S = "se421_heroN_dmgs";		//ダメージ小
	    public const string SE_HERO_N_DMG_L = "se422_heroN_dmgl";		//ダメージ中
	    /// <summary>
	    /// For this hero the large-damage slot points at the "die" file and the death slot at the
	    /// "glad" file; this mapping is what plays, whatever the file names suggest.
	    /// </summary>
	    public const string SE_HERO_N_DMG_S2 = "se425_heroN_die";		//ダメージ大
	    public const string SE_HERO_N_DEAD = "se430_heroN_glad";		//ダメージ死亡

	    public const string SE_HERO_O_START = "se446_heroO_thx";	//開始・勝利
	    public const string SE_HERO_O_FIND = "se443_heroO_find";		//発見
	    public const string SE_HERO_O_ATK_S = "se433_heroO_atkl";		//攻撃１小
	    public const string SE_HERO_O_ATK_L = "se434_heroO_atks2";		//攻撃２中
	    public const string SE_HERO_O_ATK_S2 = "se435_heroO_atkl2";		//攻撃３大
	    public const string SE_HERO_O_SKILL = "se445_heroO_skill2";		//たのしいおはなし
	    public const string SE_HERO_O_GLAD = "se431_heroO_start";			//よろこびダンス
	    public const string SE_HERO_O_DMG_S = "se438_heroO_dmgs";			//ダメージ小
	    public const string SE_HERO_O_DMG_L = "se439_heroO_dmgl";			//ダメージ中
	    public const string SE_HERO_O_DMG_S2 = "se441_heroO_dmgl2";		//ダメージ大
	    public const string SE_HERO_O_DEAD = "se442_heroO_die";			//ダメージ死亡

	    /// <summary>
	    /// This hero's files follow a different naming scheme, and START and SKILL share the same
	    /// file.
	    /// </summary>
	    public const string SE_HERO_P_START = "se83_mao2";	//開始・勝利
	    public const string SE_HERO_P_FIND = "se85_mao4";	//発見
	    public const string SE_HERO_P_ATK_S = "se448_mao_atks";		//攻撃１小
	    public const string SE_HERO_P_ATK_L = "se449_mao_atkl";		//攻撃２中
	    public const string SE_HERO_P_ATK_S2 = "se84_mao3";		//攻撃３大
	    public const string SE_HERO_P_SKILL = "se83_mao2";	//たのしいおはなし
	    public const string SE_HERO_P_GLAD = "se87_mao6";		//よろこびダンス
	    public const string SE_HERO_P_DMG_S = "se451_mao_dmgs";		//ダメージ小
	    public const string SE_HERO_P_DMG_L = "se452_mao_dmgl";		//ダメージ中
	    public const string SE_HERO_P_DMG_S2 = "se89_mao8";		//ダメージ大
	    public const string SE_HERO_P_DEAD = "se91_mao10";		//ダメージ死亡

	    public const string SE_HERO_Q_START = "se641_heroQ";	//開始・勝利
	    public const string SE_HERO_Q_FIND = "se645_heroQ";		//発見
	    public const string SE_HERO_Q_ATK_S = "se643_heroQ";		//攻撃１小
	    public const string SE_HERO_Q_ATK_L = "se649_heroQ";		//攻撃２中
	    public const string SE_HERO_Q_ATK_S2 = "se642_heroQ";		//攻撃３大
	    public const string SE_HERO_Q_SKILL = "se651_heroQ";		//たのしいおはなし
	    public const string SE_HERO_Q_GLAD = "se653_heroQ";		//よろこびダンス
	    public const string SE_HERO_Q_DMG_S = "se654_heroQ";		//ダメージ小
	    public const string SE_HERO_Q_DMG_L = "se655_heroQ";		//ダメージ中
	    public const string SE_HERO_Q_DMG_S2 = "se657_heroQ";		//ダメージ大
	    public const string SE_HERO_Q_DEAD = "se658_heroQ";		//ダメージ死亡

	    public const string SE_HERO_R_START = "se661_heroR";	//開始・勝利
	    public const string SE_HERO_R_FIND = "se662_heroR";		//発見
	    public const string SE_HERO_R_ATK_S = "se663_heroR";		//攻撃１小
	    public const string SE_HERO_R_ATK_L = "se665_heroR";		//攻撃２中
	    public const string SE_HERO_R_ATK_S2 = "se668_heroR";		//攻撃３大
	    public const string SE_HERO_R_SKILL = "se669_heroR";		//たのしいおはなし
	    public const string SE_HERO_R_GLAD = "se673_heroR";		//よろこびダンス
	    public const string SE_HERO_R_DMG_S = "se674_heroR";		//ダメージ小
	    public const string SE_HERO_R_DMG_L = "se675_heroR";		//ダメージ中
	    public const string SE_HERO_R_DMG_S2 = "se677_heroR";		//ダメージ大
	    public const string SE_HERO_R_DEAD = "se678_heroR";		//ダメージ死亡

	    public const string SE_HERO_S_START = "se681_heroS";		//開始・勝利
	    public const string SE_HERO_S_FIND = "se682_heroS";		//発見
	    public const string SE_HERO_S_ATK_S = "se683_heroS";		//攻撃１小
	    public const string SE_HERO_S_ATK_L = "se684_heroS";		//攻撃２中
	    public const string SE_HERO_S_ATK_S2 = "se685_heroS";		//攻撃３大
	    public const string SE_HERO_S_SKILL = "se689_heroS";		//たのしいおはなし
	    public const string SE_HERO_S_GLAD = "se693_heroS";		//よろこびダンス
	    public const string SE_HERO_S_DMG_S = "se694_heroS";		//ダメージ小
	    public const string SE_HERO_S_DMG_L = "se695_heroS";		//ダメージ中
	    public const string SE_HERO_S_DMG_S2 = "se696_heroS";		//ダメージ大
	    public const string SE_HERO_S_DEAD = "se698_heroS";		//ダメージ死亡

	    public const string SE_HERO_T_START = "se707_heroT";	//開始・勝利
	    public const string SE_HERO_T_FIND = "se702_heroT";		//発見
	    public const string SE_HERO_T_ATK_S = "se703_heroT";		//攻撃１小
	    public const string SE_HERO_T_ATK_L = "se704_heroT";		//攻撃２中
	    public const string SE_HERO_T_ATK_S2 = "se705_heroT";		//攻撃３大
	    public const string SE_HERO_T_SKILL = "se709_heroT";		//たのしいおはなし
	    public const string SE_HERO_T_GLAD = "se713_heroT";		//よろこびダンス
	    public const string SE_HERO_T_DMG_S = "se714_heroT";		//ダメージ小
	    public const string SE_HERO_T_DMG_L = "se715_heroT";		//ダメージ中
	    public const string SE_HERO_T_DMG_S2 = "se716_heroT";		//ダメージ大
	    public const string SE_HERO_T_DEAD = "se718_heroT";		//ダメージ死亡

	    public const string SE_HERO_U_START = "se721_heroU";	//開始・勝利
	    public const string SE_HERO_U_FIND = "se722_heroU";		//発見
	    public const string SE_HERO_U_ATK_S = "se723_heroU";		//攻撃１小
	    public const string SE_HERO_U_ATK_L = "se725_heroU";		//攻撃２中
	    public const string SE_HERO_U_ATK_S2 = "se726_heroU";		//攻撃３大
	    public const string SE_HERO_U_SKILL = "se729_heroU";		//たのしいおはなし
	    public const string SE_HERO_U_GLAD = "se733_heroU";		//よろこびダンス
	    public const string SE_HERO_U_DMG_S = "se734_heroU";		//ダメージ小
	    public const string SE_HERO_U_DMG_L = "se735_heroU";		//ダメージ中
	    public const string SE_HERO_U_DMG_S2 = "se737_heroU";		//ダメージ大
	    public const string SE_HERO_U_DEAD = "se738_heroU";		//ダメージ死亡

	    public const string SE_HERO_V_START = "se741_heroV";	//開始・勝利
	    public const string SE_HERO_V_FIND = "se742_heroV";		//発見
	    public const string SE_HERO_V_ATK_S = "se743_heroV";		//攻撃１小
	    public const string SE_HERO_V_ATK_L = "se744_heroV";		//攻撃２中
	    public const string SE_HERO_V_ATK_S2 = "se745_heroV";		//攻撃３大
	    public const string SE_HERO_V_SKILL = "se750_heroV";		//たのしいおはなし
	    public const string SE_HERO_V_GLAD = "se753_heroV";		//よろこびダンス
	    public const string SE_HERO_V_DMG_S = "se754_heroV";		//ダメージ小
	    public const string SE_HERO_V_DMG_L = "se755_heroV";		//ダメージ中
	    public const string SE_HERO_V_DMG_S2 = "se756_heroV";		//ダメージ大
	    public const string SE_HERO_V_DEAD = "se758_heroV";		//ダメージ死亡

	    public const string SE_HERO_W_START = "se611_heroW";	//開始・勝利
	    public const string SE_HERO_W_FIND = "se602_heroW";		//発見
	    public const string SE_HERO_W_ATK_S = "se603_heroW";		//攻撃１小
	    public const string SE_HERO_W_ATK_L = "se604_heroW";		//攻撃２中
	    public const string SE_HERO_W_ATK_S2 = "se605_heroW";		//攻撃３大
	    public const string SE_HERO_W_SKILL = "se608_heroW";		//たのしいおはなし
	    public const string SE_HERO_W_GLAD = "se610_heroW";		//よろこびダンス
	    public const string SE_HERO_W_DMG_S = "se614_heroW";		//ダメージ小
	    public const string SE_HERO_W_DMG_L = "se616_heroW";		//ダメージ中
	    public const string SE_HERO_W_DMG_S2 = "se617_heroW";		//ダメージ大
	    public const string SE_HERO_W_DEAD = "se618_heroW";		//ダメージ死亡

	    public const string SE_HERO_X_START = "se621_heroX";	//開始・勝利
	    public const string SE_HERO_X_FIND = "se622_heroX";		//発見
	    public const string SE_HERO_X_ATK_S = "se623_heroX";		//攻撃１小
	    public const string SE_HERO_X_ATK_L = "se625_heroX";		//攻撃２中
	    public const string SE_HERO_X_ATK_S2 = "se626_heroX";		//攻撃３大
	    public const string SE_HERO_X_SKILL = "se630_heroX";		//たのしいおはなし
	    public const string SE_HERO_X_GLAD = "se631_heroX";		//よろこびダンス
	    public const string SE_HERO_X_DMG_S = "se634_heroX";		//ダメージ小
	    public const string SE_HERO_X_DMG_L = "se636_heroX";		//ダメージ中
	    public const string SE_HERO_X_DMG_S2 = "se637_heroX";		//ダメージ大
	    public const string SE_HERO_X_DEAD = "se638_heroX";		//ダメージ死亡

	    /// <summary>
	    /// From here to FF every constant is a copy of the matching hero A constant. Changing hero
	    /// A's names does not change these.
	    /// </summary>
	    public const string SE_HERO_AA_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_AA_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_AA_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_AA_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_AA_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_AA_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_AA_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_AA_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_AA_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_AA_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_AA_DEAD = "se121_heroA_die";		//ダメージ死亡
	    public const string SE_HERO_BB_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_BB_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_BB_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_BB_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_BB_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_BB_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_BB_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_BB_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_BB_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_BB_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_BB_DEAD = "se121_heroA_die";		//ダメージ死亡

	    public const string SE_HERO_CC_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_CC_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_CC_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_CC_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_CC_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_CC_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_CC_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_CC_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_CC_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_CC_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_CC_DEAD = "se121_heroA_die";		//ダメージ死亡

	    public const string SE_HERO_DD_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_DD_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_DD_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_DD_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_DD_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_DD_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_DD_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_DD_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_DD_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_DD_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_DD_DEAD = "se121_heroA_die";		//ダメージ死亡

	    public const string SE_HERO_EE_START = "se214_heroA_skill2";	//開始・勝利
	    public const string SE_HERO_EE_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_EE_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_EE_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_EE_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_EE_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_EE_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_EE_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_EE_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_EE_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_EE_DEAD = "se121_heroA_die";		//ダメージ死亡

	    public const string SE_HERO_FF_START = "se214_heroA_skill2";//開始・勝利
	    public const string SE_HERO_FF_FIND = "se215_heroA_find";	//発見
	    public const string SE_HERO_FF_ATK_S = "se114_heroA_atks";		//攻撃１小
	    public const string SE_HERO_FF_ATK_L = "se223_heroA_atks3";		//攻撃２中
	    public const string SE_HERO_FF_ATK_S2 = "se224_heroA_atkl3";		//攻撃３大
	    public const string SE_HERO_FF_SKILL = "se116_heroA_skill";	//たのしいおはなし
	    public const string SE_HERO_FF_GLAD = "se118_heroA_glad";		//よろこびダンス
	    public const string SE_HERO_FF_DMG_S = "se119_heroA_dmgs";		//ダメージ小
	    public const string SE_HERO_FF_DMG_L = "se120_heroA_dmgl";		//ダメージ中
	    public const string SE_HERO_FF_DMG_S2 = "se217_heroA_dmgl2";		//ダメージ大
	    public const string SE_HERO_FF_DEAD = "se121_heroA_die";		//ダメージ死亡

        // サウンドリスト
        private static string[,] soundList =
        {
			// HERO_A
			{
				SE_HERO_A_START,	//開始・勝利
				SE_HERO_A_FIND,		//発見
				SE_HERO_A_ATK_S,		//攻撃１小
				SE_HERO_A_ATK_L,		//攻撃２中
				SE_HERO_A_ATK_S2,	//攻撃３大
				SE_HERO_A_SKILL,	//たのしいおはなし
				SE_HERO_A_GLAD,		//よろこびダンス
				SE_HERO_A_DMG_S,		//ダメージ小
				SE_HERO_A_DMG_L,		//ダメージ中
				SE_HERO_A_DMG_S2,		//ダメージ大
				SE_HERO_A_DEAD		//ダメージ死亡
			},
	        // HERO_B
	        {
				SE_HERO_B_START,	//開始・勝利
				SE_HERO_B_FIND,		//発見
				SE_HERO_B_ATK_S,		//攻撃１小
				SE_HERO_B_ATK_L,		//攻撃２中
				SE_HERO_B_ATK_S2,	//攻撃３大
				SE_HERO_B_SKILL,	//たのしいおはなし
				SE_HERO_B_GLAD,		//よろこびダンス
				SE_HERO_B_DMG_S,		//ダメージ小
				SE_HERO_B_DMG_L,		//ダメージ中
				SE_HERO_B_DMG_S2,		//ダメージ大
				SE_HERO_B_DEAD		//ダメージ死亡
	        },
	        // HERO_C
	        {
				SE_HERO_C_START,	//開始・勝利
				SE_HERO_C_FIND,		//発見
				SE_HERO_C_ATK_S,		//攻撃１小
				SE_HERO_C_ATK_L,		//攻撃２中
				SE_HERO_C_ATK_S2,	//攻撃３大
				SE_HERO_C_SKILL,	//たのしいおはなし
				SE_HERO_C_GLAD,		//よろこびダンス
				SE_HERO_C_DMG_S,		//ダメージ小
				SE_HERO_C_DMG_L,		//ダメージ中
				SE_HERO_C_DMG_S2,		//ダメージ大
				SE_HERO_C_DEAD		//ダメージ死亡
	        },
	        // HERO_D
	        {
				SE_HERO_D_START,	//開始・勝利
				SE_HERO_D_FIND,		//発見
				SE_HERO_D_ATK_S,		//攻撃１小
				SE_HERO_D_ATK_L,		//攻撃２中
				SE_HERO_D_ATK_S2,	//攻撃３大
				SE_HERO_D_SKILL,	//たのしいおはなし
				SE_HERO_D_GLAD,		//よろこびダンス
				SE_HERO_D_DMG_S,		//ダメージ小
				SE_HERO_D_DMG_L,		//ダメージ中
				SE_HERO_D_DMG_S2,		//ダメージ大
				SE_HERO_D_DEAD		//ダメージ死亡
	        },
	        // HERO_E
	        {
				SE_HERO_E_START,	//開始・勝利
				SE_HERO_E_FIND,		//発見
				SE_HERO_E_ATK_S,		//攻撃１小
				SE_HERO_E_ATK_L,		//攻撃２中
				SE_HERO_E_ATK_S2,	//攻撃３大
				SE_HERO_E_SKILL,	//たのしいおはなし
				SE_HERO_E_GLAD,		//よろこびダンス
				SE_HERO_E_DMG_S,		//ダメージ小
				SE_HERO_E_DMG_L,		//ダメージ中
				SE_HERO_E_DMG_S2,		//ダメージ大
				SE_HERO_E_DEAD		//ダメージ死亡
	        },
	        // HERO_F
	        {
				SE_HERO_F_START,	//開始・勝利
				SE_HERO_F_FIND,		//発見
				SE_HERO_F_ATK_S,		//攻撃１小
				SE_HERO_F_ATK_L,		//攻撃２中
				SE_HERO_F_ATK_S2,	//攻撃３大
				SE_HERO_F_SKILL,	//たのしいおはなし
				SE_HERO_F_GLAD,		//よろこびダンス
				SE_HERO_F_DMG_S,		//ダメージ小
				SE_HERO_F_DMG_L,		//ダメージ中
				SE_HERO_F_DMG_S2,		//ダメージ大
				SE_HERO_F_DEAD		//ダメージ死亡
	        },
	        // HERO_G
	        {
				SE_HERO_G_START,	//開始・勝利
				SE_HERO_G_FIND,		//発見
				SE_HERO_G_ATK_S,		//攻撃１小
				SE_HERO_G_ATK_L,		//攻撃２中
				SE_HERO_G_ATK_S2,	//攻撃３大
				SE_HERO_G_SKILL,	//たのしいおはなし
				SE_HERO_G_GLAD,		//よろこびダンス
				SE_HERO_G_DMG_S,		//ダメージ小
				SE_HERO_G_DMG_L,		//ダメージ中
				SE_HERO_G_DMG_S2,		//ダメージ大
				SE_HERO_G_DEAD		//ダメージ死亡
	        },
	        // HERO_H
	        {
				SE_HERO_H_START,	//開始・勝利
				SE_HERO_H_FIND,		//発見
				SE_HERO_H_ATK_S,		//攻撃１小
				SE_HERO_H_ATK_L,		//攻撃２中
				SE_HERO_H_ATK_S2,	//攻撃３大
				SE_HERO_H_SKILL,	//たのしいおはなし
				SE_HERO_H_GLAD,		//よろこびダンス
				SE_HERO_H_DMG_S,		//ダメージ小
				SE_HERO_H_DMG_L,		//ダメージ中
				SE_HERO_H_DMG_S2,		//ダメージ大
				SE_HERO_H_DEAD		//ダメージ死亡
	        },
	        // HERO_I
	        {
				SE_HERO_I_START,	//開始・勝利
				SE_HERO_I_FIND,		//発見
				SE_HERO_I_ATK_S,		//攻撃１小
				SE_HERO_I_ATK_L,		//攻撃２中
				SE_HERO_I_ATK_S2,	//攻撃３大
				SE_HERO_I_SKILL,	//たのしいおはなし
				SE_HERO_I_GLAD,		//よろこびダンス
				SE_HERO_I_DMG_S,		//ダメージ小
				SE_HERO_I_DMG_L,		//ダメージ中
				SE_HERO_I_DMG_S2,		//ダメージ大
				SE_HERO_I_DEAD		//ダメージ死亡
	        },
	        // HERO_J
	        {
				SE_HERO_J_START,	//開始・勝利
				SE_HERO_J_FIND,		//発見
				SE_HERO_J_ATK_S,		//攻撃１小
				SE_HERO_J_ATK_L,		//攻撃２中
				SE_HERO_J_ATK_S2,	//攻撃３大
				SE_HERO_J_SKILL,	//たのしいおはなし
				SE_HERO_J_GLAD,		//よろこびダンス
				SE_HERO_J_DMG_S,		//ダメージ小
				SE_HERO_J_DMG_L,		//ダメージ中
				SE_HERO_J_DMG_S2,		//ダメージ大
				SE_HERO_J_DEAD		//ダメージ死亡
	        },
	        // HERO_K
	        {
				SE_HERO_K_START,	//開始・勝利
				SE_HERO_K_FIND,		//発見
				SE_HERO_K_ATK_S,		//攻撃１小
				SE_HERO_K_ATK_L,		//攻撃２中
				SE_HERO_K_ATK_S2,	//攻撃３大
				SE_HERO_K_SKILL,	//たのしいおはなし
				SE_HERO_K_GLAD,		//よろこびダンス
				SE_HERO_K_DMG_S,		//ダメージ小
				SE_HERO_K_DMG_L,		//ダメージ中
				SE_HERO_K_DMG_S2,		//ダメージ大
				SE_HERO_K_DEAD		//ダメージ死亡
	        },
	        // HERO_L
	        {
				SE_HERO_L_START,	//開始・勝利
				SE_HERO_L_FIND,		//発見
				SE_HERO_L_ATK_S,		//攻撃１小
				SE_HERO_L_ATK_L,		//攻撃２中
				SE_HERO_L_ATK_S2,	//攻撃３大
				SE_HERO_L_SKILL,	//たのしいおはなし
				SE_HERO_L_GLAD,		//よろこびダンス
				SE_HERO_L_DMG_S,		//ダメージ小
				SE_HERO_L_DMG_L,		//ダメージ中
				SE_HERO_L_DMG_S2,		//ダメージ大
				SE_HERO_L_DEAD		//ダメージ死亡
	        },
	        // HERO_M
	        {
				SE_HERO_M_START,	//開始・勝利
				SE_HERO_M_FIND,		//発見
				SE_HERO_M_ATK_S,		//攻撃１小
				SE_HERO_M_ATK_L,		//攻撃２中
				SE_HERO_M_ATK_S2,	//攻撃３大
				SE_HERO_M_SKILL,	//たのしいおはなし
				SE_HERO_M_GLAD,		//よろこびダンス
				SE_HERO_M_DMG_S,		//ダメージ小
				SE_HERO_M_DMG_L,		//ダメージ中
				SE_HERO_M_DMG_S2,		//ダメージ大
				SE_HERO_M_DEAD		//ダメージ死亡
	        },
	        // HERO_N
	        {
				SE_HERO_N_START,	//開始・勝利
				SE_HERO_N_FIND,		//発見
				SE_HERO_N_ATK_S,		//攻撃１小
				SE_HERO_N_ATK_L,		//攻撃２中
				SE_HERO_N_ATK_S2,	//攻撃３大
				SE_HERO_N_SKILL,	//たのしいおはなし
				SE_HERO_N_GLAD,		//よろこびダンス
				SE_HERO_N_DMG_S,		//ダメージ小
				SE_HERO_N_DMG_L,		//ダメージ中
				SE_HERO_N_DMG_S2,		//ダメージ大
				SE_HERO_N_DEAD		//ダメージ死亡
	        },
	        // HERO_O
	        {
				SE_HERO_O_START,	//開始・勝利
				SE_HERO_O_FIND,		//発見
				SE_HERO_O_ATK_S,		//攻撃１小
				SE_HERO_O_ATK_L,		//攻撃２中
				SE_HERO_O_ATK_S2,	//攻撃３大
				SE_HERO_O_SKILL,	//たのしいおはなし
				SE_HERO_O_GLAD,		//よろこびダンス
				SE_HERO_O_DMG_S,		//ダメージ小
				SE_HERO_O_DMG_L,		//ダメージ中
				SE_HERO_O_DMG_S2,		//ダメージ大
				SE_HERO_O_DEAD		//ダメージ死亡
	        },
	        // HERO_P
	        {
				SE_HERO_P_START,	//開始・勝利
				SE_HERO_P_FIND,		//発見
				SE_HERO_P_ATK_S,		//攻撃１小
				SE_HERO_P_ATK_L,		//攻撃２中
				SE_HERO_P_ATK_S2,	//攻撃３大
				SE_HERO_P_SKILL,	//たのしいおはなし
				SE_HERO_P_GLAD,		//よろこびダンス
				SE_HERO_P_DMG_S,		//ダメージ小
				SE_HERO_P_DMG_L,		//ダメージ中
				SE_HERO_P_DMG_S2,		//ダメージ大
				SE_HERO_P_DEAD		//ダメージ死亡
	        },
	        // HERO_Q
	        {
				SE_HERO_Q_START,	//開始・勝利
				SE_HERO_Q_FIND,		//発見
				SE_HERO_Q_ATK_S,		//攻撃１小
				SE_HERO_Q_ATK_L,		//攻撃２中
				SE_HERO_Q_ATK_S2,	//攻撃３大
				SE_HERO_Q_SKILL,	//たのしいおはなし
				SE_HERO_Q_GLAD,		//よろこびダンス
				SE_HERO_Q_DMG_S,		//ダメージ小
				SE_HERO_Q_DMG_L,		//ダメージ中
				SE_HERO_Q_DMG_S2,		//ダメージ大
				SE_HERO_Q_DEAD		//ダメージ死亡
	        },
	        // HERO_R
	        {
				SE_HERO_R_START,	//開始・勝利
				SE_HERO_R_FIND,		//発見
				SE_HERO_R_ATK_S,		//攻撃１小
				SE_HERO_R_ATK_L,		//攻撃２中
				SE_HERO_R_ATK_S2,	//攻撃３大
				SE_HERO_R_SKILL,	//たのしいおはなし
				SE_HERO_R_GLAD,		//よろこびダンス
				SE_HERO_R_DMG_S,		//ダメージ小
				SE_HERO_R_DMG_L,		//ダメージ中
				SE_HERO_R_DMG_S2,		//ダメージ大
				SE_HERO_R_DEAD		//ダメージ死亡
	        },
	        // HERO_S
	        {
				SE_HERO_S_START,	//開始・勝利
				SE_HERO_S_FIND,		//発見
				SE_HERO_S_ATK_S,		//攻撃１小
				SE_HERO_S_ATK_L,		//攻撃２中
				SE_HERO_S_ATK_S2,	//攻撃３大
				SE_HERO_S_SKILL,	//たのしいおはなし
				SE_HERO_S_GLAD,		//よろこびダンス
				SE_HERO_S_DMG_S,		//ダメージ小
				SE_HERO_S_DMG_L,		//ダメージ中
				SE_HERO_S_DMG_S2,		//ダメージ大
				SE_HERO_S_DEAD		//ダメージ死亡
	        },
	        // HERO_T
	        {
				SE_HERO_T_START,	//開始・勝利
				SE_HERO_T_FIND,		//発見
				SE_HERO_T_ATK_S,		//攻撃１小
				SE_HERO_T_ATK_L,		//攻撃２中
				SE_HERO_T_ATK_S2,	//攻撃３大
				SE_HERO_T_SKILL,	//たのしいおはなし
				SE_HERO_T_GLAD,		//よろこびダンス
				SE_HERO_T_DMG_S,		//ダメージ小
				SE_HERO_T_DMG_L,		//ダメージ中
				SE_HERO_T_DMG_S2,		//ダメージ大
				SE_HERO_T_DEAD		//ダメージ死亡
	        },
	        // HERO_U
	        {
				SE_HERO_U_START,	//開始・勝利
				SE_HERO_U_FIND,		//発見
				SE_HERO_U_ATK_S,		//攻撃１小
				SE_HERO_U_ATK_L,		//攻撃２中
				SE_HERO_U_ATK_S2,	//攻撃３大
				SE_HERO_U_SKILL,	//たのしいおはなし
				SE_HERO_U_GLAD,		//よろこびダンス
				SE_HERO_U_DMG_S,		//ダメージ小
				SE_HERO_U_DMG_L,		//ダメージ中
				SE_HERO_U_DMG_S2,		//ダメージ大
				SE_HERO_U_DEAD		//ダメージ死亡
	        },
	        // HERO_V
	        {
				SE_HERO_V_START,	//開始・勝利
				SE_HERO_V_FIND,		//発見
				SE_HERO_V_ATK_S,		//攻撃１小
				SE_HERO_V_ATK_L,		//攻撃２中
				SE_HERO_V_ATK_S2,	//攻撃３大
				SE_HERO_V_SKILL,	//たのしいおはなし
				SE_HERO_V_GLAD,		//よろこびダンス
				SE_HERO_V_DMG_S,		//ダメージ小
				SE_HERO_V_DMG_L,		//ダメージ中
				SE_HERO_V_DMG_S2,		//ダメージ大
				SE_HERO_V_DEAD		//ダメージ死亡
	        },
	        // HERO_W
	        {
				SE_HERO_W_START,	//開始・勝利
				SE_HERO_W_FIND,		//発見
				SE_HERO_W_ATK_S,		//攻撃１小
				SE_HERO_W_ATK_L,		//攻撃２中
				SE_HERO_W_ATK_S2,	//攻撃３大
				SE_HERO_W_SKILL,	//たのしいおはなし
				SE_HERO_W_GLAD,		//よろこびダンス
				SE_HERO_W_DMG_S,		//ダメージ小
				SE_HERO_W_DMG_L,		//ダメージ中
				SE_HERO_W_DMG_S2,		//ダメージ大
				SE_HERO_W_DEAD		//ダメージ死亡
	        },
	        // HERO_X
	        {
				SE_HERO_X_START,	//開始・勝利
				SE_HERO_X_FIND,		//発見
				SE_HERO_X_ATK_S,		//攻撃１小
				SE_HERO_X_ATK_L,		//攻撃２中
				SE_HERO_X_ATK_S2,	//攻撃３大
				SE_HERO_X_SKILL,	//たのしいおはなし
				SE_HERO_X_GLAD,		//よろこびダンス
				SE_HERO_X_DMG_S,		//ダメージ小
				SE_HERO_X_DMG_L,		//ダメージ中
				SE_HERO_X_DMG_S2,		//ダメージ大
				SE_HERO_X_DEAD		//ダメージ死亡
	        },
	        // HERO_AA
	        {
				SE_HERO_AA_START,	//開始・勝利
				SE_HERO_AA_FIND,		//発見
				SE_HERO_AA_ATK_S,		//攻撃１小
				SE_HERO_AA_ATK_L,		//攻撃２中
				SE_HERO_AA_ATK_S2,	//攻撃３大
				SE_HERO_AA_SKILL,	//たのしいおはなし
				SE_HERO_AA_GLAD,		//よろこびダンス
				SE_HERO_AA_DMG_S,		//ダメージ小
				SE_HERO_AA_DMG_L,		//ダメージ中
				SE_HERO_AA_DMG_S2,		//ダメージ大
				SE_HERO_AA_DEAD		//ダメージ死亡
	        },
	        // HERO_BB
	        {
				SE_HERO_BB_START,	//開始・勝利
				SE_HERO_BB_FIND,		//発見
				SE_HERO_BB_ATK_S,		//攻撃１小
				SE_HERO_BB_ATK_L,		//攻撃２中
				SE_HERO_BB_ATK_S2,	//攻撃３大
				SE_HERO_BB_SKILL,	//たのしいおはなし
				SE_HERO_BB_GLAD,		//よろこびダンス
				SE_HERO_BB_DMG_S,		//ダメージ小
				SE_HERO_BB_DMG_L,		//ダメージ中
				SE_HERO_BB_DMG_S2,		//ダメージ大
				SE_HERO_BB_DEAD		//ダメージ死亡
	        },
	        // HERO_CC
	        {
				SE_HERO_CC_START,	//開始・勝利
				SE_HERO_CC_FIND,		//発見
				SE_HERO_CC_ATK_S,		//攻撃１小
				SE_HERO_CC_ATK_L,		//攻撃２中
				SE_HERO_CC_ATK_S2,	//攻撃３大
				SE_HERO_CC_SKILL,	//たのしいおはなし
				SE_HERO_CC_GLAD,		//よろこびダンス
				SE_HERO_CC_DMG_S,		//ダメージ小
				SE_HERO_CC_DMG_L,		//ダメージ中
				SE_HERO_CC_DMG_S2,		//ダメージ大
				SE_HERO_CC_DEAD		//ダメージ死亡
	        },
	        // HERO_DD
	        {
				SE_HERO_DD_START,	//開始・勝利
				SE_HERO_DD_FIND,		//発見
				SE_HERO_DD_ATK_S,		//攻撃１小
				SE_HERO_DD_ATK_L,		//攻撃２中
				SE_HERO_DD_ATK_S2,	//攻撃３大
				SE_HERO_DD_SKILL,	//たのしいおはなし
				SE_HERO_DD_GLAD,		//よろこびダンス
				SE_HERO_DD_DMG_S,		//ダメージ小
				SE_HERO_DD_DMG_L,		//ダメージ中
				SE_HERO_DD_DMG_S2,		//ダメージ大
				SE_HERO_DD_DEAD		//ダメージ死亡
	        },
	        // HERO_EE
	        {
				SE_HERO_EE_START,	//開始・勝利
				SE_HERO_EE_FIND,		//発見
				SE_HERO_EE_ATK_S,		//攻撃１小
				SE_HERO_EE_ATK_L,		//攻撃２中
				SE_HERO_EE_ATK_S2,	//攻撃３大
				SE_HERO_EE_SKILL,	//たのしいおはなし
				SE_HERO_EE_GLAD,		//よろこびダンス
				SE_HERO_EE_DMG_S,		//ダメージ小
				SE_HERO_EE_DMG_L,		//ダメージ中
				SE_HERO_EE_DMG_S2,		//ダメージ大
				SE_HERO_EE_DEAD		//ダメージ死亡
	        },
	        // HERO_FF
	        {
				SE_HERO_FF_START,	//開始・勝利
				SE_HERO_FF_FIND,		//発見
				SE_HERO_FF_ATK_S,		//攻撃１小
				SE_HERO_FF_ATK_L,		//攻撃２中
				SE_HERO_FF_ATK_S2,	//攻撃３大
				SE_HERO_FF_SKILL,	//たのしいおはなし
				SE_HERO_FF_GLAD,		//よろこびダンス
				SE_HERO_FF_DMG_S,		//ダメージ小
				SE_HERO_FF_DMG_L,		//ダメージ中
				SE_HERO_FF_DMG_S2,		//ダメージ大
				SE_HERO_FF_DEAD		//ダメージ死亡
	        },
        };

        /// <summary>
        /// Null until Load runs, and set back to null by Dispose. Play returns without sound while
        /// it is null.
        /// </summary>
        private static Sound.Resource sResource;
        /// <summary>
        /// Play count per action, shared across all heroes. For example, if hero A plays Damage1
        /// twice, hero B's Damage1 is also muted until ClearDamageSoundNum resets the counts. Load
        /// and Dispose do not reset these counts.
        /// </summary>
        private static int[] s_soundTypeNum = new int[(int)SE.Max];
        /// <summary>
        /// True while playback is blocked. It is set by Dispose and DisposePlayer and cleared by
        /// Load and CreatePlayer. It blocks Play even when sResource is still alive, as after
        /// DisposePlayer.
        /// </summary>
        private static bool bDispose;


        /// <summary>
		/// サウンドデータ読み込み
		/// </summary>
		/// <param name="entry">サウンド情報</param>
        public static void Load(Sound.Entry[] entry)
        {
            // Frees any earlier bank first, so calling Load again replaces the resource instead of
            // leaking it. Dispose sets bDispose to true, so the flag must be cleared after the new
            // resource exists, not before.
            Dispose();
            // Every entry is resolved under this fixed folder. Loading a bank for another folder
            // needs a different path.
            sResource = new Sound.Resource(entry, "/Application/SoundData/hero/");
            // Only cleared after the resource is built. If building it throws, the flag stays true
            // and Play stays silent.
            bDispose = false;
        }

        /// <summary>
        /// サウンドを再生
        /// </summary>
        public static void Play(int heroType, SE type)
        {
            // Checked first so that sounds stay silent between DisposePlayer and CreatePlayer,
            // even though the resource itself is kept.
            if (bDispose)
                return;

            if (sResource == null)
                return;

            // Respects the player's sound-effect setting in the system save data. The setting is
            // read on every call, so toggling it takes effect at once without a reload.
            if (!libdef.g_pSaveData.save_sys_data.se)
                return;

            // Allows at most two plays per action until ClearDamageSoundNum runs. Counts of 0 and
            // 1 pass; at 2 the call returns. For example, three Attack1 calls in a row play only
            // twice.
            if (s_soundTypeNum[(int)type] > 1)
                return;

                // heroType must lie in 0 up to Type.Max minus 1; any other value is outside the
                // rows of soundList. The type value must be below SE.Max, or this line and the
                // counter line throw.
                sResource.PlayName(soundList[heroType, (int)type]);
                // The count only goes up after PlayName returns. A call stopped by any of the
                // checks above does not use up one of the two plays.
                s_soundTypeNum[(int)type]++;
        }


        /// <summary>
		/// サウンドデータ破棄
		/// </summary>
        public static void Dispose()
        {
            // Safe to call when nothing is loaded; only the flag changes then.
            if (sResource != null)
            {
                sResource.Dispose();
                // Cleared so that Play and the player methods see no resource after it has been
                // disposed.
                sResource = null;
            }
            // Set even when nothing was loaded, so Play stays blocked until the next Load or
            // CreatePlayer.
            bDispose = true;
        }

        /// <summary>
        /// サウンドの再生する回数制限用
        /// </summary>
        public static void ClearDamageSoundNum()
        {
            // Resets the per-action limit for every action, not only the damage ones. After this
            // call, each action may play twice again.
            for (int loop = 0; loop < (int)SE.Max; ++loop )
            {
                s_soundTypeNum[loop] = 0;
            }
        }

        /// <summary>
        /// Rebuilds the player on the existing resource and re-enables Play. It clears bDispose
        /// even when no resource is loaded; Play is still stopped then by the null check.
        /// </summary>
        public static void CreatePlayer()
        {
            if (sResource != null)
            {
                sResource.CreatePlayer();
            }
            bDispose = false;
        }

        /// <summary>
        /// Releases only the player and keeps the loaded bank, so CreatePlayer can restore sound
        /// without calling Load again. Play is blocked until then.
        /// </summary>
        public static void DisposePlayer()
        {
            if (sResource != null)
            {
                sResource.DisposePlayer();
            }
            bDispose = true;
        }
    }
}
