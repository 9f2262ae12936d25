/*
 * Keeps one shared voice resource, built from the message sound table and a fixed folder, and
 * plays named entries from it. Load must come before Play, and Load disposes any earlier resource
 * first. Dispose and DisposePlayer set a flag that makes Play do nothing until Load or
 * CreatePlayer clears it, and the saved system se switch must also be on.
 */
namespace Mellavia {
    // メッセージ表示中のボイス
    public static class MessageSoundEffect
    {
        // SoundDef に専用パスがないので、他と同じ形のフォルダ
        private const string path = "/Application/SoundData/message/";

        // 起動時に読み込む
        public static void Load() {
            Dispose();
            sResource = new Sound.Resource( SoundDef.sSndDef_Message, path );
            bDispose = false;
        }

        // 終了時に解放
        public static void Dispose() {
            if( sResource != null ) {
                sResource.Dispose();
            }
            sResource = null;
            bDispose = true;
        }

        // 再生（SE設定がオフなら鳴らさない）
        public static void Play( string inSENameByDefine ) {
            // The flag is checked apart from sResource because DisposePlayer leaves sResource
            // loaded, so this flag is what keeps Play silent after it.
            if( bDispose ) return;
            if( sResource != null && libdef.g_pSaveData.save_sys_data.se ) {
                sResource.PlayName( inSENameByDefine );
            }
        }

        public static void CreatePlayer() {
            if( sResource != null ) {
                sResource.CreatePlayer();
            }
            bDispose = false;
        }

        public static void DisposePlayer() {
            if( sResource != null ) {
                sResource.DisposePlayer();
            }
            bDispose = true;
        }

        private static Sound.Resource sResource = null;
        private static bool bDispose = false;
    }
}
