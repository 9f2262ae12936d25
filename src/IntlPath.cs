using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
	/// <summary>
	/// 国際化対応のパスを扱うためのユーティリティです。
	/// 国際化対応しているリソースは「ja-JP」か「C」のフォルダにあるものとして扱います(固定)
	/// ja-JPならja-JPを、それ以外はCから探します。
	/// </summary>	
	public static class IntlPath {
		private const string ROOT = "/Application/";
		private const string JAPANESE = "ja-JP";
		/// <summary>
		/// システム設定が日本語か調べます。
		/// </summary>
		/// <returns>日本語なら<c>true</c>, 日本語でなければ<c>false</c>.</returns>
		public static bool IsJapanese() {
			return SystemParameters.Language == JAPANESE;
		}

		/// <summary>
		/// 対象ファイルパスに存在しているフォルダの「C」部分に、指定文字列を挿入してパスを生成します。
		/// </summary>
		/// <returns>生成したパス</returns>
		/// <param name="inTargetPath">元となるパス(「C」のインデックスが11なので、それ以上で指定する)</param>
		/// <param name="inInsertDirectoryName">挿入する文字列</param> 
		private static string GetDirectoryInsertedPath( string inTargetPath, string inInsertDirectoryName) {
					
			// 「C」に該当する箇所を差し替える。
			return ROOT + inInsertDirectoryName + inTargetPath.Substring( 12 );
		}
		/// <summary>
		/// 規定のロケールのパスを返します。
		/// </summary>
		/// <returns>パス</returns>
		/// <param name="inTargetPath">国際化対応していないパス</param>
		private static string GetFallBackPath( string inTargetPath) {
			return GetDirectoryInsertedPath( inTargetPath , "C");
		}
		/// <summary>
		/// 英語のパスを返します。
		/// </summary>
		/// <returns>パス</returns>
		/// <param name="inTargetPath">国際化対応していないパス</param>
		private static string GetEnglishPath( string inTargetPath) {
			return GetDirectoryInsertedPath( inTargetPath , "en");
		}
		
		/// <summary>
		/// フォルダパスを取得します。
		/// </summary>
		/// <returns>ロード予定パス</returns>
		/// <param name="inTargetPath">国際化対応していないパス</param>
		/// <param name="inIsAllowNotExistFile">指定したパスが無くても結果を返すかどうか (<c>true</c>なら、無くても結果を返します)、デフォルトは<c>false</c></param>
		public static string GetDirPath( string inTargetPath , bool inIsAllowNotExistFile = false) {
			if( !IsJapanese() ) {
				string result = GetEnglishPath(inTargetPath);
				// With inIsAllowNotExistFile true, the "en" path is returned without checking that
				// it exists.
				if( System.IO.Directory.Exists( result ) || inIsAllowNotExistFile ) {
					return result;
				}
			}
			return GetFallBackPath(inTargetPath);
		}

		/// <summary>
		/// ファイルパスを取得します。
		/// </summary>
		/// <returns>ロード予定パス</returns>
		/// <param name="inTargetPath">国際化対応していないパス</param>
		/// <param name="inIsAllowNotExistFile">指定したパスが無くても結果を返すかどうか (<c>true</c>なら、無くても結果を返します)、デフォルトは<c>false</c></param>
		public static string GetFilePath( string inTargetPath , bool inIsAllowNotExistFile = false) {
			if( !IsJapanese() ) {
				string result = GetEnglishPath(inTargetPath);
				if( System.IO.File.Exists( result ) || inIsAllowNotExistFile ) {
					return result;
				}
			}
			return GetFallBackPath(inTargetPath);
		}
		
		/// <summary>
		/// 存在しているディレクトリを生成します。
		/// </summary>
		/// <returns>パス.</returns>
		/// <param name="inTargetPath">元となるパス</param>
		/// <remarks>
		/// 返したPathにファイルが無い場合、例外が発生します。 
		/// </remarks>
		public static string GetDirectoryPath( string inTargetPath , bool inIsAllowNotExistFile = false) {
			if( !IsJapanese() ) {
				string result = GetEnglishPath(inTargetPath);
				if( System.IO.Directory.Exists( result ) || inIsAllowNotExistFile ) {
					return result;
				}
			}
			return GetFallBackPath(inTargetPath);
		}
	}
}
