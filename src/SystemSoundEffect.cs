/*
 * Holds one sound resource built from the system sound table and its path. Load replaces any
 * earlier resource, and Play stays silent before Load, after Dispose, or while the saved system se
 * switch is off.
 */
namespace Mellavia {
    // システム効果音（メニュー・ポーズ・ワイプ）
    public static class SystemSoundEffect
    {
        // 起動時に読み込む
        public static void Load() {
            Dispose();
            sResource = new Sound.Resource( SoundDef.sSndDef_System, SoundDef.sSndDef_System_path );
        }

        // 終了時に解放
        public static void Dispose() {
            if( sResource != null ) {
                sResource.Dispose();
            }
            sResource = null;
        }

        // 再生（SE設定がオフなら鳴らさない）
        public static void Play( string inSENameByDefine ) {
            if( sResource != null && libdef.g_pSaveData.save_sys_data.se ) {
                sResource.PlayName( inSENameByDefine );
            }
        }

        private static Sound.Resource sResource = null;
    }
}
