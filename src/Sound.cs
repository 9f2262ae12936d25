/*
 * Plays pooled sound effects and streamed background music. A Resource turns an array of Entry
 * values into one SoundGroup per entry and maps each entry's filename to its index. Each group
 * loads its .wav files once and moves SoundPlayer objects between an idle list and a busy list as
 * they start, stop or are reclaimed. The static Bgm class runs a worker thread that polls a locked
 * command queue every 5 ms and walks an Idle, Load, Fade and CancelNoise state machine. Init must
 * run before any Bgm command, because it creates the queue and starts the thread, and Term blocks
 * until that thread exits.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Mellavia
{
	public class Sound
	{
		public const int SGX_VOLUME_MIN = -128;		///< volume validity range (minimum)
		public const int SGX_VOLUME_MAX = 128;		///< volume validity range (maximum)
		
		/// <summary>
		/// Creates the BGM command queue and starts its worker thread; before this runs, Bgm.Play,
		/// Stop and SetVolume would find the queue still null.
		/// </summary>
		public static void Init()
		{
			Bgm.Init();
		}
		
		/// <summary>
		/// Queues End behind any pending commands and waits for the worker to reach it, so earlier
		/// commands, including a running fade or the 50 ms noise wait, finish first.
		/// </summary>
		public static void Term()
		{
			Bgm.Term();
		}
		
		/// <summary>
		/// Only writes a level-4 log line.
		/// </summary>
		public static void Update(float fps)
		{
			libdef.Log(4, "Sound.Update");
		}
		
		public static void Flush()
		{
			libdef.Log(3, "Sound.Flush");
		}

		/// <summary>
		/// .
		/// </summary>
		/// <param name="filename">Filename.</param>
		/// <param name="randomList">Random list.</param>
		/// <param name="delay">Delay.</param>
		/// <param name="fastout">If set to <c>true</c> fastout.</param>
		/// <param name="maxVoice">Max voice.</param>
		public struct Entry
		{
			/// <summary>
			/// Base name of the sound and also the key PlayName looks it up by; each randomList
			/// suffix is appended to it before ".wav".
			/// </summary>
			public string filename;
			/// <summary>
			/// Null or a single suffix gives a single-file group; two or more give one loaded file
			/// per suffix, picked at random on play.
			/// </summary>
			public string[] randomList;
			public float delay;
			/// <summary>
			/// When true, a full group stops its oldest busy player to make room; when false, Play
			/// returns null instead.
			/// </summary>
			public bool	fastout;
			/// <summary>
			/// Caps how many of the group's players may be busy at once; 0 is replaced by
			/// DEFAULT_PLAYER_NUM (4) in the SoundGroup constructor.
			/// </summary>
			public int	maxVoice;
			
			public Entry(string filename_,string[] randomList_ = null, float delay_ = 0f, bool fastout_ = true, int maxVoice_ = 0) {
				this.filename = filename_;
				this.randomList = randomList_;
				this.delay = delay_;
				this.fastout = fastout_;
				this.maxVoice = maxVoice_;
			}
		}

		/// <summary>
		/// Sound group.
		/// </summary>
		internal class SoundGroup : IDisposable
		{
			/// <summary>
			/// Shared by every group to pick which idle player starts next.
			/// </summary>
			private static Random s_Random = new Random();

			private Resource						mResource;		///< リソース
			private Entry							mEntry;			///< エントリー
			private Sce.PlayStation.Core.Audio.Sound[]	mSoundList;///< サウンドリスト
			private LinkedList<SoundPlayer>	mIdlePlayerList;///< アイドルサウンドプレイヤーリスト
			private LinkedList<SoundPlayer>	mBusyPlayerList;///< ビジーサウンドプレイヤーリスト
			/// <summary>
			/// Index of this group in the owning Resource; each SoundPlayer carries it so
			/// Resource.StopSE can route the player back here.
			/// </summary>
			private int	mGroup;	///< グループＩＤ
			
			/// <summary>Initializes a new instance of the <see cref="Mellavia.Sound.SoundGroup"/> class.</summary>
			/// <param name="resource">Resource.</param>
			public SoundGroup(Resource resource)
			{
				// This constructor leaves the lists and sound array null, so only the
				// four-argument constructor yields a group that can load or play.
				this.mResource = resource;
				this.mSoundList = null;
				this.mIdlePlayerList = null;
				this.mBusyPlayerList = null;
			}
			
			/// <summary>Initializes a new instance of the <see cref="Mellavia.Sound.SoundGroup"/> class.</summary>
			/// <param name="resource">Resource.</param>
			/// <param name="group">Group.</param>
			/// <param name="entry">Entry.</param>
			/// <param name="path">Path.</param>
			public SoundGroup(Resource resource, int group, Entry entry, string path)
			{
				this.mResource = resource;
				this.mEntry = entry;
				this.mGroup = group;
				
				// A maxVoice of 0 means the default of 4 voices.
				if(this.mEntry.maxVoice == 0)this.mEntry.maxVoice = DEFAULT_PLAYER_NUM;

				this.mIdlePlayerList = new LinkedList<SoundPlayer>();
				this.mBusyPlayerList = new LinkedList<SoundPlayer>();

				// Single-file case. Example: path "/a/", filename "se" and randomList {"_1"} load
				// "/a/se_1.wav"; with randomList null the file is "/a/se.wav".
				if(this.mEntry.randomList == null || this.mEntry.randomList.Length == 1)
				{// １個しかないサウンドグループ
					this.mSoundList = new Sce.PlayStation.Core.Audio.Sound[1];
					string filename = path + this.mEntry.filename;
					if(this.mEntry.randomList!=null)filename += this.mEntry.randomList[0];
					filename += ".wav";
					try
					{
						this.mSoundList[0] = new Sce.PlayStation.Core.Audio.Sound(filename);
					}catch(Exception e)
					{
						// A failed load is logged and the slot left null, so no players are
						// created and Play on this group returns null because its idle list is
						// empty.
						libdef.Log(3,"Sound: File not found! ", filename);
						this.mSoundList[0] = null;
					}
					
					if(this.mSoundList[0] != null)
					{
						// All maxVoice players share the one loaded sound.
						for(int i=0;i<this.mEntry.maxVoice;i++)
						{//Boundが溢れた場合、確率的にBoundの数が合わなくなる可能性あり
							SoundPlayer player = new SoundPlayer(this.mResource, this.mGroup, this.mSoundList[0].CreatePlayer());
							if(player!=null)this.mIdlePlayerList.AddLast(player);
						}
					}
				}else
				{// ランダムサウンドグループ
					this.mSoundList = new Sce.PlayStation.Core.Audio.Sound[this.mEntry.randomList.Length];
					for(int i=0;i<this.mEntry.randomList.Length;i++)
					{
						string filename = path + this.mEntry.filename + this.mEntry.randomList[i] + ".wav";
						try {
							this.mSoundList[i] = new Sce.PlayStation.Core.Audio.Sound(filename);
						}
						catch(Exception e)
						{
							libdef.Log(3,"Sound: File not found! ", filename);
							this.mSoundList[i] = null;
						}
					}
					
					// Players per file is the ceiling of maxVoice divided by the file count, at
					// least 1. Example: maxVoice 4 with 3 files gives (4+2)/3 = 2 each, 6 idle
					// players in all; maxVoice 2 with 3 files gives 1 each. The busy limit stays
					// maxVoice.
					int maxPlayerNum = mEntry.maxVoice <= mEntry.randomList.Length ? 1 : (mEntry.maxVoice + mEntry.randomList.Length-1) / mEntry.randomList.Length;
					for(int i=0;i<this.mEntry.randomList.Length;i++)
					{
						// Files that failed to load get no players, so random picks fall only on
						// loaded ones.
						if(this.mSoundList[i] != null)
						{
							for(int j=0;j<maxPlayerNum;j++)
							{
								SoundPlayer player = new SoundPlayer(this.mResource, this.mGroup, this.mSoundList[i].CreatePlayer());
								if(player!=null)this.mIdlePlayerList.AddLast(player);
							}
						}
					}
				}
			}

			/// <summary>
			/// Releases all resources used by the <see cref="Mellavia.Sound.SoundGroup"/> object.
			/// </summary>
			public void Dispose()
			{
				// Players are disposed before the sounds they were created from; the sound array
				// is then walked from its end.
				this.mEntry = new Entry();
				this.mGroup = -1;
				
				foreach(SoundPlayer p in this.mIdlePlayerList)p.Dispose();
				foreach(SoundPlayer p in this.mBusyPlayerList)p.Dispose();
				
				for(int i=mSoundList.Length-1;i>=0;i--)if(mSoundList[i]!=null)mSoundList[i].Dispose();
				
				this.mIdlePlayerList.Clear();
				this.mBusyPlayerList.Clear();
			}
			
			/// <summary>
			/// Creates the player.
			/// </summary>
			public void CreatePlayer()
			{
				// Rebuilds the pool only when it is empty, as after DisposePlayer; the sounds
				// loaded in the constructor are reused and no file is read again.
				if(this.mIdlePlayerList.Count > 0) return;	/// ハードウェアリソースが解放済みかどうかでCreatePlayerもDisposePlayerも呼ばれるかどうかが決まる
				
				if(this.mEntry.randomList == null || this.mEntry.randomList.Length == 1)
				{// １個しかないサウンドグループ
					if(this.mSoundList[0] != null)
					{
						for(int i=0;i<this.mEntry.maxVoice;i++)
						{//Boundが溢れた場合、確率的にBoundの数が合わなくなる可能性あり
							SoundPlayer player = new SoundPlayer(this.mResource, this.mGroup, this.mSoundList[0].CreatePlayer());
							if(player!=null)this.mIdlePlayerList.AddLast(player);
						}
					}
				}else
				{// ランダムサウンドグループ
					int maxPlayerNum = mEntry.maxVoice <= mEntry.randomList.Length ? 1 : (mEntry.maxVoice + mEntry.randomList.Length-1) / mEntry.randomList.Length;
					for(int i=0;i<this.mEntry.randomList.Length;i++)
					{
						if(this.mSoundList[i] != null)
						{
							for(int j=0;j<maxPlayerNum;j++)
							{
								SoundPlayer player = new SoundPlayer(this.mResource, this.mGroup, this.mSoundList[i].CreatePlayer());
								if(player!=null)this.mIdlePlayerList.AddLast(player);
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Disposes the player.
			/// </summary>
			public void DisposePlayer()
			{
				// Releases the players but keeps the loaded sounds, so CreatePlayer can rebuild
				// the pool later.
				foreach(SoundPlayer p in this.mIdlePlayerList)p.Dispose();
				foreach(SoundPlayer p in this.mBusyPlayerList)p.Dispose();
				
				this.mIdlePlayerList.Clear();
				this.mBusyPlayerList.Clear();
			}
			
			/// <summary>
			/// Gets the name.
			/// </summary>
			/// <value>The name.</value>
			public string Name { get { return this.mEntry.filename; } }
			
			/// <summary>
			/// SoundGCの略、一定数を越えている再生中音声の内、
			/// 再生終了しているものを片っ端から回収する.
			protected void GC()
			{
				// Set when at least one stopped player was reclaimed; GC is only called by Play
				// once the busy count has reached maxVoice.
				bool gcFlag = false;
				LinkedListNode<SoundPlayer> node = this.mBusyPlayerList.First;
				
				while(node != null)
				{
					// The next node is read before any removal, because Remove detaches the node
					// and clears its links.
					LinkedListNode<SoundPlayer> next = node.Next;
					if(node.Value.Status == Sce.PlayStation.Core.Audio.SoundStatus.Stopped)
					{// プレイヤーが使われていない
						this.mBusyPlayerList.Remove(node);
						// The same node object is re-linked, which LinkedList accepts only after
						// it was removed from the busy list.
						this.mIdlePlayerList.AddLast(node);
						gcFlag = true;
					}
					
					node = next;
				}
				
				// Nothing reclaimed and fastout set: the first busy node is the oldest, since Play
				// always appends, so it is stopped and returned to idle.
				if(!gcFlag && this.mEntry.fastout)
				{// 回収できないかつ、即立ち下げなら、一番古いものを止める
					node = this.mBusyPlayerList.First;
					node.Value.StopPlayer();
					
					this.mBusyPlayerList.Remove(node);
					this.mIdlePlayerList.AddLast(node);
				}
			}
			
			/// <summary>
			/// サウンドの再生.
			public SoundPlayer Play()
			{
				// At the voice limit, try to reclaim players first.
				if(!(mBusyPlayerList.Count < this.mEntry.maxVoice))
				{// 再生可能なプレイヤーが足りない場合
					this.GC();
				}
				
				// Still full means no player had stopped and fastout is false; the sound is
				// dropped.
				if(!(mBusyPlayerList.Count < this.mEntry.maxVoice)) return null;	/// 発音不可
				
				// 同時発音数が許す場合はプレイヤーのプール追加する
				LinkedListNode<SoundPlayer> node = this.mIdlePlayerList.First;
				// An empty idle pool, from failed loads or after DisposePlayer, also yields null.
				if(node == null) return null;
				// Picks a uniformly random idle node by walking forward; with 3 idle players
				// Next(3) returns 0 to 2 and the loop steps that many times.
				for(int j=s_Random.Next(mIdlePlayerList.Count), k=0;k<j;k++)
				{
					node = node.Next;
				}

				this.mIdlePlayerList.Remove(node);
				// Appending keeps the busy list oldest-first, which the fastout branch of GC
				// relies on.
				this.mBusyPlayerList.AddLast(node);
				
				node.Value.Play();
				
				return node.Value;
			}
			
			/// <summary>
			/// サウンドプレイヤーの停止
			public void Stop(SoundPlayer player)
			{
				// The player is stopped even if it is no longer busy; if GC already moved it to
				// idle, Find returns null and the lists stay as they are.
				player.StopPlayer();
				LinkedListNode<SoundPlayer> node = this.mBusyPlayerList.Find(player);
				if(node != null)
				{
					this.mBusyPlayerList.Remove(node);
					this.mIdlePlayerList.AddLast(node);
				}
			}
		}
		
		public class Resource : IDisposable
		{
			/// <summary>
			/// Parallel to mResourceList by index.
			/// </summary>
			private Entry[]					mEntryList;		///< エントリーリスト
			/// <summary>
			/// Maps Entry.filename to its index; with duplicate filenames the later index wins, so
			/// PlayName reaches only the last of them while PlaySE can still reach each by number.
			/// </summary>
			private Dictionary<string,int>	mDictionary;	///< ディクショナリ
			private SoundGroup[]			mResourceList;	///< リソースリスト

			/// <summary>
			/// Leaves the entry list null; Load must run before CreatePlayer, DisposePlayer or
			/// PlaySE, which all read its length.
			/// </summary>
			public Resource()
			{
				this.mDictionary = new Dictionary<string, int>();
				this.mEntryList = null;
				libdef.Log(2,"Sound.Resource");
			}
			
			public Resource(Entry[] entrylist, string path)
			{
				this.mDictionary = new Dictionary<string, int>();
				// path is prefixed directly to each file name, so it needs its trailing separator.
				Load(entrylist,path);
			}
			
			public void Dispose()
			{
				// A second call finds mEntryList null and only clears the dictionary.
				if(this.mEntryList != null)
				{
					for(int i=0;i<this.mEntryList.Length;i++)
					{
						if(this.mResourceList[i]!=null)
						{
							this.mResourceList[i].Dispose();
							this.mResourceList[i] = null;
						}
					}
				}
				this.mResourceList = null;
				this.mDictionary.Clear();
				this.mEntryList = null;
			}

			/// <summary>
			/// Loadname
			/// </summary>
			/// <param name="entrylist">Entrylist.</param>
			/// <param name="path">Path.</param>
			public void Load(Entry[] entrylist, string path)
			{
				// Releases the previous groups and names before the new list replaces them.
				this.Dispose();
					
				this.mEntryList = entrylist;
				this.mResourceList = new SoundGroup[entrylist.Length];
				for(int i=0;i<entrylist.Length;i++)
				{// グループリストの生成
					// Passing this and the index lets each player find its owner and group again
					// in StopSE.
					this.mResourceList[i] = new SoundGroup(this,i,entrylist[i],path);
					this.mDictionary[ entrylist[i].filename ] = i;
				}
			}

			/// <summary>
			/// Createプレイヤー
			/// </summary>
			public void CreatePlayer()
			{
				// Refills only groups whose idle pool is empty.
				for(int i=0;i<this.mEntryList.Length;i++)
				{
					this.mResourceList[i].CreatePlayer();
				}
			}
			
			/// <summary>
			/// Destroyプレイヤー
			/// </summary>
			public void DisposePlayer()
			{
				for(int i=0;i<this.mEntryList.Length;i++)
				{
					this.mResourceList[i].DisposePlayer();
				}
			}
			
			/// <summary>
			/// SEの再生
			public SoundPlayer PlaySE(int no)
			{
				// Out-of-range group numbers play nothing and return null.
				if(no < 0 || no>= this.mEntryList.Length)return null;
				return mResourceList[no].Play();
			}

			/// <summary>
			/// Stops the se.
			/// </summary>
			/// <returns>The se.</returns>
			/// <param name="player">Player.</param>
			public void StopSE(SoundPlayer player)
			{
				// Players belonging to another Resource are ignored.
				if(object.ReferenceEquals(player.Resource,this))
				{
					this.mResourceList[player.GroupID].Stop(player);
				}
			}
				
			/// <summary>
			/// .
			/// </summary>
			/// <returns>The name.</returns>
			/// <param name="name">Name.</param>
			public SoundPlayer PlayName(string name)
			{
				if(this.mDictionary.ContainsKey(name))
				{
					int groupid = this.mDictionary[name];
					return PlaySE(groupid);
				}
				
				// Unknown names return null without playing.
				return null;
			}
		}
		
		/// <summary>
		/// Voice count used when an Entry leaves maxVoice at 0.
		/// </summary>
		private const int DEFAULT_PLAYER_NUM =	4;

		/// <summary>
		/// BGM.
		/// </summary>
		public class Bgm
		{
			/// <summary>
			/// Result.
			/// </summary>
			public class Result
			{
				/// <summary>
				/// Set to true by the worker thread once the command carrying this Result has
				/// completed.
				/// </summary>
				public bool mFinished = false;			// 終了フラグ
				/// <summary>
				/// 0 on success, -1 when loading the BGM file failed.
				/// </summary>
				public int mResult = 0;					// 結果
			};
			
			/// <summary>
			/// コマンド
			/// </summary>
			private struct Command
			{
				public CommandType	mType;				// タイプ
				public string mParamS;					// 文字列特殊パラメータ
				/// <summary>
				/// Fade time in seconds; the worker multiplies it by 1000 against millisecond
				/// timestamps.
				/// </summary>
				public float mDelay;					// ディレイ
				/// <summary>
				/// Target volume, read only for Fade commands.
				/// </summary>
				public float mParamF;					// 不動パラメータ
				public Result mResult;					// 結果格納ポインタ
				public bool	mLoop;				// ループの有無
				public double mLoopStart;						// ループ開始位置
				public double mLoopEnd;						// ループ終了位置
				public Command(CommandType type, string param_s=null, float delay=0.0f, float paramf=0.0f, Result result=null, bool loop=true, double loopStart=0, double loopEnd=0) {
					this.mType = type;
					this.mParamS = param_s;
					this.mDelay = delay;
					this.mParamF = paramf;
					this.mResult = result;
					this.mLoop = loop;
					this.mLoopStart = loopStart;
					this.mLoopEnd = loopEnd;
				}
			}
			
			/// <summary>
			/// コマンドタイプ
			/// </summary>
			private enum CommandType
			{
				Play	,	// 再生
				Stop	,	// 停止
				Fade	,	// 音量変化
				End			// 終了
			};

			/// <summary>
			/// スレッドステート
			/// </summary>
			private enum ThreadState
			{
				Idle		,
				Load		,	// 読み込み
				Fade		,	// 音量変化
				CancelNoise	,	// ノイズキャンセル
			};
			
			static private Sce.PlayStation.Core.Audio.Bgm sBgm;					// BGM
			/// <summary>
			/// Written only by the worker thread; IsPlay reads it from other threads.
			/// </summary>
			static private Sce.PlayStation.Core.Audio.BgmPlayer sBgmPlayer;		// プレイヤー
			
			/// <summary>
			/// Filled by callers under lock and emptied only by the worker thread.
			/// </summary>
			static private Queue<Command> sCommandQueue;	// コマンドキュー
			static private Thread sThread;							// スレッド
			/// <summary>
			/// 初期化
			/// </summary>
			public static void Init()
			{
				sBgm = null;
				sBgmPlayer = null;
				sCommandQueue = new Queue<Command>();
				
				sThread = new Thread(ThreadProc);
				sThread.Start();
			}

			/// <summary>
			/// 終了
			public static void Term()
			{
				Command command = new Command(CommandType.End);
				lock(sCommandQueue)
				{
					sCommandQueue.Enqueue(command);
				}
				// Blocks the caller until the worker returns after reading End.
				sThread.Join();		// スレッド終了を待つ
			}
			
			/// <summary>
			/// 再生
			/// </summary>
			/// <param name="filename">ファイル名</param>
			/// <param name="fadetime">フェードイン時間</param>
			/// <param name="loop">ループ有無</param>
			/// <param name="loopStart">ループ開始位置</param>
			/// <param name="loopEnd">ループ終了位置</param>
			public static void Play(string filename, float fadetime = 0.0f, bool loop = true, double loopStart = 0, double loopEnd = 0)
			{
				// Only queues the request, so the call returns before any sound changes. fadetime
				// times the fade-out of a track already playing; the new track starts at volume 0
				// and jumps to 1 after the 50 ms noise wait.
				Command command = new Command(CommandType.Play,filename,fadetime,0.0f,null,loop,loopStart,loopEnd);
				lock(sCommandQueue)
				{
					sCommandQueue.Enqueue(command);
				}
			}
			
			/// <summary>
			/// 停止
			/// </summary>
			/// <param name="fadetime">フェードアウト時間</param>
			public static void Stop(float fadetime = 0.0f)
			{
				Command command = new Command(CommandType.Stop, null, fadetime);
				lock(sCommandQueue)
				{
					sCommandQueue.Enqueue(command);
				}
			}
			
			/// <summary>
			/// 音量変化
			/// </summary>
			/// <param name="volume">音量</param>
			/// <param name="fadetime">音量変化時間</param>
			public static void SetVolume(float volume, float fadetime = 0.0f)
			{
				Command command = new Command(CommandType.Fade,null,fadetime,volume);
				lock(sCommandQueue)
				{
					sCommandQueue.Enqueue(command);
				}
			}

			/// <summary>
			/// 再生中か
			public static bool IsPlay()
			{
				// Any exception while reading the player status is treated as not playing.
				try {
					if(object.ReferenceEquals(sBgmPlayer , null))return false;	// プレイヤーが生成されていない
					return sBgmPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Playing;	// ステータスの判定
				}catch{
					return false;
				};
			}

			/// <summary>
			/// Sound.ThreadProc
			/// </summary>
			private static void ThreadProc(){
				// command persists across loop passes because the Fade and Load states act on the
				// command dequeued earlier; filename names the loaded track and is null after a
				// stop.
				Command command = new Command(CommandType.Stop);
				string filename = null;
				ThreadState state = ThreadState.Idle;
				long start = 0, now = 0, duetime = 0;
				float StartVolume = 0, EndVolume = 0;
				
				while( true )
				{
					switch( state )
					{
						// Commands are taken only in this state, so a fade, a load or the noise
						// wait holds back every queued command until it ends.
						case ThreadState.Idle:		// アイドル
							// コマンドがなければ抜ける
							if(sCommandQueue.Count > 0)
							{
								// Count was read without the lock, but this is the only place that
								// dequeues, so a nonzero count stays nonzero until here.
								lock(sCommandQueue)
								{
									command = sCommandQueue.Dequeue();
								}
								switch(command.mType)
								{
									case CommandType.Play:	// 再生
										// Same file requested again: no reload and no fade; volume
										// returns to 1 and a stopped player is restarted.
										if(!object.ReferenceEquals(filename , null) && filename.Equals(command.mParamS))
										{// 現在ロード中のBGMを再生指示
											sBgmPlayer.Volume = 1.0f;
											if(sBgmPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Stopped)sBgmPlayer.Play();
										}else
										{
											// A different file while music plays with a fade time:
											// fade to 0 first; the Fade state then stops the
											// player and switches to Load.
											if(!object.ReferenceEquals(sBgmPlayer,null) && sBgmPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Playing && command.mDelay > 0)
											{// フェードあり
												StartVolume = sBgmPlayer.Volume;
												EndVolume = 0;
												start = AppMain.ElapsedMilliseconds;
												duetime = start + (long)(command.mDelay * 1000);
												state = ThreadState.Fade;
											}else
											{// フェードなし
												// Otherwise the current track stops at once and the
												// new file loads on the next pass.
												if(!object.ReferenceEquals(sBgmPlayer , null))
												{
													sBgmPlayer.Stop();
													filename = null;
												}
												state = ThreadState.Load;
											}
										}
										break;
									case CommandType.Stop:	// 停止
										if(!object.ReferenceEquals(sBgmPlayer , null) && sBgmPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Playing)
										{
											if(command.mDelay > 0)
											{// フェード有
												StartVolume = sBgmPlayer.Volume;
												EndVolume = 0;
												start = AppMain.ElapsedMilliseconds;
												duetime = start + (long)(command.mDelay * 1000);
												state = ThreadState.Fade;
											}else
											{// フェード無
												sBgmPlayer.Stop();
												filename = null;
												if(!object.ReferenceEquals(command.mResult , null))
												{
													command.mResult.mFinished = true;
													command.mResult.mResult = 0;
												}
												state = ThreadState.Idle;
											}
										}else
										{// 処理済
											// Stop with nothing playing just completes.
											if(!object.ReferenceEquals(command.mResult , null))
											{
												command.mResult.mFinished = true;
												command.mResult.mResult = 0;
											}
											state = ThreadState.Idle;
										}
										break;
									case CommandType.Fade:	// 音量変更
										// Volume changes are ignored unless music is playing.
										if(!object.ReferenceEquals(sBgmPlayer , null) && sBgmPlayer.Status == Sce.PlayStation.Core.Audio.BgmStatus.Playing)
										{
											StartVolume = sBgmPlayer.Volume;
											EndVolume = command.mParamF;
											start = AppMain.ElapsedMilliseconds;
											duetime = start + (long)(command.mDelay * 1000);
											state = ThreadState.Fade;
										}else
										{// 処理済
											if(!object.ReferenceEquals(command.mResult , null))
											{
												command.mResult.mFinished = true;
												command.mResult.mResult = 0;
											}
											state = ThreadState.Idle;
										}
										break;
									case CommandType.End:	// スレッド終了
										// Returning ends the thread; commands queued after End
										// never run.
										return;
								}
							}
							break;

						case ThreadState.Fade:		// フェード
							now = AppMain.ElapsedMilliseconds;
							// Clamping makes the last step land exactly on EndVolume.
							if(now > duetime) now = duetime;
							float v;
							// A zero fade time makes duetime equal start; this branch avoids
							// dividing by zero.
							if(duetime == start)
							{
								v = EndVolume;
							}else
							{
								// Linear interpolation. Example: StartVolume 1, EndVolume 0, start
								// 10000, duetime 12000; at now 10500, v = 1 + (0 - 1) * 500 / 2000
								// = 0.75.
								v = StartVolume + (EndVolume - StartVolume) * (now - start) / (duetime - start);
							}
							sBgmPlayer.Volume = v;
							if(!( now < duetime))
							{// フェード完了
								// When the fade ends, the command that began it decides what
								// follows; a Fade command simply rests at the new volume.
								switch(command.mType)
								{
									case CommandType.Stop:
										sBgmPlayer.Stop();
										filename = null;
										if(!object.ReferenceEquals(command.mResult , null))
										{
											command.mResult.mFinished = true;
											command.mResult.mResult = 0;
										}
										state = ThreadState.Idle;
										break;
									case CommandType.Play:
										// After fading out for a new file, the player is stopped
										// and Load opens the new one.
										if(object.ReferenceEquals(filename,null) || !filename.Equals(command.mParamS))
										{// 別のBGMを再生指示
											sBgmPlayer.Stop();
											state = ThreadState.Load;
										}else
										{// 現在ロード中のBGMを再生指示
											sBgmPlayer.Play();
											filename = command.mParamS;
											if(!object.ReferenceEquals(command.mResult , null))
											{
												command.mResult.mFinished = true;
												command.mResult.mResult = 0;
											}
											state = ThreadState.Idle;									
										}
										break;
									default:
										if(!object.ReferenceEquals(command.mResult , null))
										{
											command.mResult.mFinished = true;
											command.mResult.mResult = 0;
										}
										state = ThreadState.Idle;
										break;
								}
							}
							break;

						case ThreadState.Load:
							// The previous track and its player are disposed before the new file
							// opens.
							if(!object.ReferenceEquals(sBgm,null))sBgm.Dispose();
							if(!object.ReferenceEquals(sBgmPlayer,null))sBgmPlayer.Dispose();
							try {
								sBgm = new Sce.PlayStation.Core.Audio.Bgm(command.mParamS);
								sBgmPlayer = sBgm.CreatePlayer();
								// Starts silent; CancelNoise raises the volume after the wait
								// below.
								sBgmPlayer.Volume = 0;
								sBgmPlayer.Play();
								sBgmPlayer.Loop = command.mLoop;		///<ループの有無
								sBgmPlayer.LoopStart = command.mLoopStart;	///<ループ開始位置
								sBgmPlayer.LoopEnd = command.mLoopEnd;		///<ループ終了位置
								filename = command.mParamS;
								if(!object.ReferenceEquals(command.mResult , null))command.mResult.mResult = 0;
							}catch(Exception e)
							{
								// On failure both fields are cleared, so later commands see no
								// player, and Result gets -1.
								libdef.Log(3, "Bgm: File not found!" ,command.mParamS);
								sBgm = null;
								sBgmPlayer = null;
								if(!object.ReferenceEquals(command.mResult , null))command.mResult.mResult = -1;
							}
							if(!object.ReferenceEquals(command.mResult , null))command.mResult.mFinished = true;
							state = ThreadState.Idle;

							//ロード直後はスポットノイズが発生するため、ノイズ除去のためのタイマをセット
							start = AppMain.ElapsedMilliseconds;
							duetime = start + 50;	// 50mSec
							// This overrides the Idle assignment above, so the 50 ms wait also
							// runs after a failed load, where it only returns to Idle.
							state = ThreadState.CancelNoise;
							break;
							
						case ThreadState.CancelNoise:
							now = AppMain.ElapsedMilliseconds;
							// Strict comparison: the wait ends on the first pass more than 50 ms
							// after loading.
							if(now > duetime)
							{
								if(!object.ReferenceEquals(sBgmPlayer , null))sBgmPlayer.Volume = 1.0f;
								state = ThreadState.Idle;
							}
							break;
					}

					// Polling interval; fades are stepped and commands picked up at about this
					// rate.
					Thread.Sleep( 5 );
				}
			}
		}
	}
}
