/*
 * Keeps system-wide save values (high scores, boss scores and times, the heroNum count, and screen
 * and sound options) and passes them through .NET serialization. GetObjectData writes each field
 * under a key that the serialization constructor reads back, so the two key lists must stay
 * matched. The parameterless constructor sets fresh defaults.
 */
using System;
using System.Runtime.Serialization;

namespace Mellavia
{
	[Serializable]
	public class SaveSysData : libdef, ISerializable
	{
		// constant value
		public	const		int         STAGE_NORMAL_NUM = 100;
		public	const		int 		STAGE_EXTRA_NUM = 100;
		/// <summary>
		/// Works out to 200.
		/// </summary>
		public	const		int 		STAGE_ALL_NUM = (STAGE_NORMAL_NUM + STAGE_EXTRA_NUM);
		
		public	uint		version;					// セーブデータのバージョン

		// 使用済みかつボスまでの円振りの総数
		public	int			heroNum = 0;

		// 練習モード
		public int training = 0;

		// ハイスコアデータ
		public	uint		score_normal = 0;
		public	uint		score_extra = 0;
		/// <summary>
		/// Both arrays hold 10 entries, the count the constructor's loops assume.
		/// </summary>
		public	uint[]		score_boss = new uint[10];
		public	float[]		time_boss = new float[10];
		// 画面反転
		public bool			mirror = false;
		// 音楽
		public bool			bgm = true;
		public bool			se = true;
		// エキストラ解放
		public bool isOpen = false;

		/// <summary>
		/// Throws if any key is missing from the data, and the loaded arrays replace the defaults
		/// with whatever length was saved.
		/// </summary>
		public SaveSysData(SerializationInfo info, StreamingContext ctxt)
		{
			version			= (uint)info.GetValue("version", typeof(uint));
			heroNum			= (int)info.GetValue("heroNum",typeof(int));
			score_normal	= (uint)info.GetValue("score_normal",typeof(uint));
			score_extra		= (uint)info.GetValue("score_extra",typeof(uint));
			score_boss			= (uint[])info.GetValue("score_boss",typeof(uint[]));
			time_boss			= (float[])info.GetValue("time_boss",typeof(float[]));
			training		= (int)info.GetValue("training",typeof(int));
			mirror			= (bool)info.GetValue("mirror",typeof(bool));
			bgm				= (bool)info.GetValue("bgm",typeof(bool));
			se				= (bool)info.GetValue("se",typeof(bool));
			isOpen			= (bool)info.GetValue("isOpen",typeof(bool));
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("version",version);
			info.AddValue("heroNum",heroNum);
			info.AddValue("score_normal",score_normal);
			info.AddValue("score_extra",score_extra);
			info.AddValue("score_boss",score_boss);
			info.AddValue("time_boss",time_boss);
			info.AddValue("training",training);
			info.AddValue("mirror",mirror);
			info.AddValue("bgm",bgm);
			info.AddValue("se",se);
			info.AddValue("isOpen",isOpen);
		}

		public SaveSysData() {
			version = SaveData.CURRENT_VERSION;
			heroNum = 0;
			training = 0;

			score_normal = 0;
			score_extra = 0;
			
			for(int i=0;i<10;i++){
				score_boss[i] = 0;
			}
			for(int i=0;i<10;i++){
				time_boss[i] = 0;
			}

			mirror = false;
			bgm = true;
			se = true;
			isOpen = false;
		}

		/// <summary>
		/// True once heroNum reaches STAGE_NORMAL_NUM, for example 100 gives true and 99 gives
		/// false.
		/// </summary>
		public bool IsExtraMode() { return (heroNum > (STAGE_NORMAL_NUM - 1)); }

		public void SetHeroNum(int num) {
			heroNum = num;
			// Only the upper bound is clamped, so negative values are kept.
			if (heroNum > STAGE_ALL_NUM) heroNum = STAGE_ALL_NUM;
		}

		public static void	FrameToTime(	 uint frame
											,out uint hour
											,out uint minute
											,out uint second)
		{
			// For example, if frame / SECOND is 3725, minute becomes 62 and hour 1, and after the
			// remainders below the result is 1:02:05.
			second	= frame / SECOND;
			minute	= second/60;
			hour	= minute/60;

			// Times past 99 hours are shown as 99:59:59.
			if	( hour>99 )
			{
				hour	= 99;
				minute	= 59;
				second	= 59;
			}
			else {
				second	= second%60;
				minute	= minute%60;
			}
		}
	}
}
