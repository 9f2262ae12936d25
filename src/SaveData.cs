/*
 * Saves and loads the game's save object, held in libdef.g_pSaveData, with BinaryFormatter,
 * storing only save_sys_data under one key. Save writes a temp file, checks that it is not empty,
 * then moves it over the save file. Load deserializes the file and replaces the global only when
 * it gets an object back. Failures never throw out of these methods; they set the static Error
 * value, which Save and Load reset to NoError before each call.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

// セーブデータクラス
// 設定項目はSaveSysDataに記述

namespace Mellavia
{
	[Serializable]
	public class SaveData : ISerializable
	{
		// セーブデータのバージョン
		public	const	int		CURRENT_VERSION = 1;

		private	const	string	SAVE_FILE = "/Documents/savedata.dat";
		/// <summary>
		/// Serialization goes here first, so a failed write leaves the existing save file untouched
		/// until the move.
		/// </summary>
		private	const	string	TEMP_FILE = "/Documents/temp.dat";

		public SaveSysData save_sys_data = new SaveSysData();

		public SaveData()
		{
			Error	= SaveDataError.NoError;
		}

		/// <summary>
		/// Deserialization constructor; the key must match the one written in GetObjectData, and
		/// Error is not reset here.
		/// </summary>
		public SaveData( SerializationInfo info, StreamingContext ctxt )
		{
			save_sys_data	= (SaveSysData)info.GetValue("save_sys_data",	typeof(object));
		}

		public void GetObjectData( SerializationInfo info, StreamingContext ctxt )
		{
			info.AddValue("save_sys_data",	save_sys_data);
		}
		
		// エラーをわかりやすく
		public enum SaveDataError
		{
			NoError,			// エラーなし
			FailSerialize,		// シリアライズに失敗
			FileStream,			// ファイルのストリームエラー
			FileMove,			// ファイルの移動に失敗
			FileNotFound,		// ファイルが存在しない
			NotDiskSpace,		// ディスクの空き容量エラー
		}
		/// <summary>
		/// Static, so it is shared by every instance and thread and holds only the most recent
		/// failure.
		/// </summary>
		private static	SaveDataError	error;											// 最後に発生したエラー
		public static	SaveDataError	Error { get { return error; } set { error = value; } }
		/// <summary>
		/// Each thread gets its own formatter. The null initializer only applies on the first
		/// thread, so other threads depend on the null checks before use.
		/// </summary>
		[ThreadStatic]
		private static	BinaryFormatter	bf = null;

		//
		// シリアライズできるセーブデータを作る
		//
		public static void Save()
		{
			Error = SaveDataError.NoError;
			
			SaveToBinaryFile(libdef.g_pSaveData, SAVE_FILE);
		}

		//
		// 保存されているデータを読み込む
		//
		public static void Load()
		{
			Error = SaveDataError.NoError;
			
			SaveData	tmp = (SaveData)LoadFromBinaryFile(SAVE_FILE);	// ロードに失敗した時はnullを返す
			if (tmp != null)
			{
				libdef.g_pSaveData = tmp;
			}
		}

		// リスタート用
		public static bool LoadData<Type>(ref Type inTarget, string inSaveName, SerializationInfo inInfo)
		{
			try{
				// On any exception, inTarget keeps its prior value and the method returns false,
				// so the caller keeps its initial value.
				Type copyOfLoadData = (Type)inInfo.GetValue(inSaveName,	typeof(Type));
				inTarget = copyOfLoadData;
			}
			catch(Exception er){
				Console.WriteLine("[SaveData.LoadData: WARNING]: " + er.Message);
				return false;	// loading is failed, and use the initial value.
			}
			return true;
		}

		//
		// ロード
		//
		public static object LoadFromBinaryFile(string path)
		{
			object obj = null;
			if (bf == null) bf = new BinaryFormatter ();
			try
			{
				using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					try
					{
						obj = bf.Deserialize(stream);
						stream.Close();
					}
					catch (Exception e)
					{
						// Any failure while reading the stream, including a bad or foreign format,
						// is reported as FileStream.
						Error	= SaveDataError.FileStream;
						Console.WriteLine("[ERROR]: {0}", e.Message);
						if (e.InnerException != null) { Console.WriteLine("[INNER ERROR]: {0}", e.InnerException.Message); }
					}
				}
			}
			catch (FileNotFoundException e)
			{
				// Thrown by the FileStream constructor when the path does not exist; obj stays
				// null.
				Error	= SaveDataError.FileNotFound;
				Console.WriteLine("[ERROR]: {0}", e.Message);
			}
			catch (Exception e)
			{
				Error	= SaveDataError.FileStream;
				Console.WriteLine("[ERROR]: {0}", e.Message);
			}
			// 保持しています; (解放)
			bf = null;
			return obj;
		}
		//
		// オブジェクトを指定したファイルへバイナリ形式で書き込む
		//
		public static void SaveToBinaryFile(object obj, string path)
		{
			bool	is_error_create		= false;
			bool	is_error_move		= false;

			if (bf == null) bf = new BinaryFormatter ();
			// まず、作成に成功するか調べる
			try
			{
				using (FileStream stream = new FileStream(TEMP_FILE, FileMode.Create, FileAccess.Write))
				{
					try
					{
						bf.Serialize(stream, obj);
						stream.Close();
					}
					catch(System.Runtime.Serialization.SerializationException e)
					{
						// This does not set is_error_create, so the temp file is not deleted. The
						// move is still skipped because Error is no longer NoError.
						Error = SaveDataError.FailSerialize;
						Console.WriteLine("[ERROR1]: {0}", e.Message);					
					}
					catch(System.IO.IOException e)
					{
						Error = SaveDataError.NotDiskSpace;
						Console.WriteLine("[ERROR2]: {0}", e.Message);
						is_error_create = true;
					}
					catch(Exception e)
					{
						Error = SaveDataError.FileStream;
						Console.WriteLine("[ERROR3]: {0}", e.Message);
					}
				}
			}
			catch(System.IO.IOException e)
			{
				Error = SaveDataError.NotDiskSpace;
				Console.WriteLine("[ERROR4]: {0}", e.Message);
				is_error_create = true;
			}
			catch(Exception e)
			{
				Error = SaveDataError.FileStream;
				Console.WriteLine("[ERROR5]: {0}", e.Message);
			}
			// ファイルの作成時のエラーは問答無用で対処(どんなエラーでも先に進まない)
			if (!is_error_create && File.Exists(TEMP_FILE))
			{
				// ファイルを生成しようとしてもストレージ(記録媒体)に空き容量がなければ0byteになる。
				// Saveデータのサイズは最小でも2kb必要( 参- クラス SaveData.GetSaveFileSize() )
				FileInfo	f = new FileInfo(TEMP_FILE);
				// A zero-byte temp file is treated as out of space even when no exception was
				// raised.
				if (f.Length == 0)
				{
					Error			= SaveDataError.NotDiskSpace;
					is_error_create	= true;
				}
				f = null;
			}
			// 保持しています; (解放)
			bf = null;
			// 作成に成功していたら移動する
			if (Error == SaveDataError.NoError)
			{
				try
				{
					// The overwrite flag replaces any existing save file in one step.
					File.Move(TEMP_FILE, path, true);
				}
				catch(System.IO.IOException e)
				{
					Error = SaveDataError.NotDiskSpace;
					Console.WriteLine("[ERROR6]: {0}", e.Message);
					is_error_move = true;
				}
				catch(Exception e)
				{
					Error = SaveDataError.FileMove;
					Console.WriteLine("[ERROR7]: {0}", e.Message);
				}
			}
			// 失敗していたらお掃除
			if (is_error_create)
			{
				if (File.Exists(TEMP_FILE))
				{
					File.Delete(TEMP_FILE);						// ファイルを削除
				}
			}
			if (is_error_move)
			{
				// Only an empty file is removed, so a save file that is already intact survives a
				// failed move.
				if (File.Exists(path) && new FileInfo(path).Length == 0)
				{
					File.Delete(path);							// ファイルを移動できなかった場合、ファイルは0byteで作成されているため削除
				}
			}
		}

		// 
		// オブジェクトのシリアライズ時のサイズを計算
		//
		public static long GetSerializeSize(Object obj)
		{
			long			len		= 0;
			MemoryStream	ms		= new MemoryStream();
			BinaryWriter	writer	= new BinaryWriter(ms);

			// シリアライズ用の配列にシリアライズしてから配列の長さを調べる	
			BinaryFormatter  formatter = new BinaryFormatter();
			try
			{
				formatter.Serialize(writer.BaseStream, obj);
				writer.Flush();
				// This is the length of the serialized bytes, since the formatter wrote straight
				// into ms.
				len = ms.Length;
				ms.Close();				
			}
			catch(Exception e)
			{
				// 失敗時は既定のサイズを使用
				len = 3163;
				Console.WriteLine("[ERROR8]: {0}", e.Message);
			}
			formatter = null;

			return len;
		}
		//
		// セーブファイルが保存時に必要なバイト数(2kbの倍数)を計算
		//
		public static long GetSaveFileSize()
		{
			// 現在のセーブデータの長さを計算する
			long len = GetSerializeSize(libdef.g_pSaveData);
			// 保存に使用するバイト数を計算
			// かなり安易に2kbの倍数にする方法を使用
			long size = 1;
			// This finds the smallest power of two that is at least len. For example, len 3000
			// gives 4096, then 4, then a result of 8. Any len up to 512 divides down to 0, so the
			// result is 0.
			for(;;)
			{
				if (size >= len) break;
				size <<= 1;
			}
			// 1 = 1kb
			size /= 1024;
			// ファイルサイズは最小で2kbから
			size *= 2;

			return size;
		}
	}
}
