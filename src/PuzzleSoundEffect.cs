/*
 * Holds the sound resource for the current puzzle, built from the entries and folder the caller
 * passes. Load disposes any earlier resource first, and Play does nothing before Load, after
 * Dispose, or while the saved se switch is off.
 */
namespace Mellavia {
    // パズル中の効果音
    public static class PuzzleSoundEffect
    {
        // パズル開始時に読み込む
        public static void Load( Sound.Entry[] inSoundEntrys, string path ) {
            Dispose();
            sResource = new Sound.Resource( inSoundEntrys, path );
        }

        // パズル終了時に解放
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
