using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	public static class MonsterDef
	{
		//! モンスターの種類
		public const int Element       = 0; 
		public const int Moss          = 1; 
		public const int Insect        = 2;
		public const int Lizard        = 3;
		public const int Lilith        = 4;
		public const int Demon         = 5;
		public const int Golem         = 6;
		public const int Lady          = 7;	//! 天使
		public const int Dragon        = 8;
		public const int Max           = 9;

				//! モンスターの使用パワー数
		static int[] monsterPower = new int[Max]
		{
			1 /* dummy */,
			1 /* dummy */,
			2 /* Insect */,
			3 /* Lizard */,	
			2 /* Lilith */,
			5 /* Demon */,
			5 /* Golem */,
			3 /* Lady */,
			10 /* Dragon */,
		};

		static uint[] monsterPoint = new uint[Max]
		{
			1 /* dummy */,
			1 /* dummy */,
			10 /* Insect */,
			25 /* Lizard */,	
			10 /* Lilith */,
			80 /* Demon */,
			80 /* Golem */,
			25 /* Lady */,
			200 /* Dragon */,
		};

		/// <summary>
		/// Indexed by BlockType. The order is deliberately not the identity, and the 11 entries
		/// cover the two trailing block kinds as well.
		/// </summary>
		static MonsterType[] blockTypeToMonsterType = new MonsterType[]
		{
			MonsterType.Lizard, //! BlockType.Lizard
			MonsterType.Insect, //! BlockType.Insect
			MonsterType.Moss,   //! BlockType.Moss
			MonsterType.Element,//! BlockType.Element
			MonsterType.Demon,  //! BlockType.Demon
			MonsterType.Golem,  //! BlockType.Golem
			MonsterType.Lady,   //! BlockType.Lady
			MonsterType.Dragon, //! BlockType.Dragon
			MonsterType.Lilith, //! BlockType.Lilith
			MonsterType.Dragon, //! BlockType.OrdealMaterial
			MonsterType.Dragon, //! BlockType.OrdealMaterial	// Max に入る
		};

		/// <summary>
		/// Identity order. It has 9 entries, one for each MonsterType up to Dragon.
		/// </summary>
		static BlockType[] monsterTypeToBlockType = new BlockType[]
		{
			BlockType.Element, //! MonsterType.Element
			BlockType.Moss,    //! MonsterType.Moss
			BlockType.Insect,  //! MonsterType.Insect
			BlockType.Lizard,  //! MonsterType.Lizard
			BlockType.Lilith,  //! MonsterType.Lilith
			BlockType.Demon,   //! MonsterType.Demon
			BlockType.Golem,   //! MonsterType.Golem
			BlockType.Lady,    //! MonsterType.Lady
			BlockType.Dragon   //! MonsterType.Dragon
		};

		public static MonsterType BlockTypeToMonsterType(BlockType type)
		{
			return blockTypeToMonsterType[(int)type];
		}
		
		public static BlockType MonsterTypeToBlockType(MonsterType type)
		{
			return monsterTypeToBlockType[(int)type];
		}

		//! モンスターを喰っていいか？
		public static int[][] preyOnTypeList = new int[MonsterDef.Max][]
		{
			new int[1]{-1}, 			/*! 0 元素は喰わない */
			new int[1]{-1}, 			/*! 1 苔は喰わない*/
			new int[1]{MonsterDef.Moss}, 	        /*! 2 虫＞苔 */
			new int[1]{MonsterDef.Insect},          /*! 3 リザ＞虫 */
			new int[1]{MonsterDef.Element},             /*! 4 リリス */
			new int[2]{MonsterDef.Lilith,MonsterDef.Lizard},           /*! 5 悪魔＞リリス リザ */
			new int[1]{-1}, 			/*! 6 ゴーレムは喰わない */
			new int[1]{-1}, 			/*! 7 天使は喰わない */
			new int[1]{MonsterDef.Demon},         /*! 8 ドラゴン＞悪魔 */
		};

		/// <summary>
		/// Returns true only when the list has no -1, so a mixed list counts as not eating.
		/// </summary>
		public static bool IsPreyOn(MonsterType type)
		{
			int[] work = MonsterDef.preyOnTypeList[(int)type];
			for (int i = 0; i < work.Length; i++)
			{
				if (work[i] == -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Block numbers are offset from monster numbers. A blockNum of blockUnionMin - 1 maps to
		/// 0.
		/// </summary>
		public static int CalcMonsterFromBlock(int blockNum)
		{
			return blockNum - (PuzzleBase.blockUnionMin - 1);
		}

		public static int CalcNeedPreyOn(MonsterType type)
		{
			return preyOnNumTypeList[(int)type];
		}

		public static int GetMonsterPower(MonsterType type)
		{
			return monsterPower[(int)type];
		}

		public static uint GetMonsterPoint(MonsterType type)
		{
			return monsterPoint[(int)type];
		}

		/// <summary>
		/// Indexed like preyOnTypeList. A zero entry goes with the -1 rows there.
		/// </summary>
		public static int[] preyOnNumTypeList = new int[MonsterDef.Max]
		{
			0,	/*! 0 元素は喰わない */
			0,	/*! 1 苔は喰わない*/
			2,	/*! 2 虫＞苔 */
			3,	/*! 3 リザ＞虫 */
			3,	/*! 4 リリス */
			3,	/*! 5 悪魔＞リリス リザ */
			0,	/*! 6 ゴーレムは喰わない */
			0,	/*! 7 天使は喰わない */
			3,	/*! 8 ドラゴン＞悪魔 */
		};

		//! 喰うモンスター
		public static int[] preyTypeList = new int[MonsterDef.Max]
		{
			MonsterDef.Lilith,				/*! 0 元素 */
			MonsterDef.Insect, 			/*! 1 苔 */
			MonsterDef.Lizard, 			/*! 2 虫 <= リザ */
			MonsterDef.Demon, 	/*! 3 リザ <= 悪魔 */
			MonsterDef.Lady,             /*! 4 リリス <= 天使 */
			MonsterDef.Dragon,           /*! 5 悪魔 <= 竜 */
			MonsterDef.Dragon, 			/*! 6 ゴーレム <= 竜 */
			MonsterDef.Golem, 			/*! 7 天使 <= ゴーレム */
			-1,         /*! 8 竜 */
		};

		//! リン混ぜ変身で詐術によって変わる
		public static int[] thinTypeSrcList = new int[MonsterDef.Max]
		{
			-1,		/*! 0 */
			 0,		/*! 1 苔 */
			 1, 	/*! 2 虫 元素 */
			 2, 	/*! 3 リザ 苔 虫 */
			 0, 	/*! 4 リリス 変化無し */
			 0, 	/*! 5 悪魔 変化無し */
			-1, 	/*! 6 ゴーレム 変化無し */
			-1,     /*! 7 天使 変化無し */
			-1,     /*! 8 竜 変化無し */
		};

		public static int[] thinTypeDstList = new int[MonsterDef.Max]
		{
			-1,		/*! 0 */
			 1, 	/*! 1 苔 虫 */
			 2, 	/*! 2 虫 苔 */
			 3, 	/*! 3 リザ */
			 4, 	/*! 4 リリス */
			 1, 	/*! 5 悪魔 虫*/
			-1, 	/*! 6 ゴーレム 変化無し */
			-1,     /*! 7 天使 変化無し */
			-1,     /*! 8 竜 変化無し */
		};

		//! 補食率
		public static int[] nutrientRate = new int[]
		{
			12,
			64,
			128,
			160,
			192,
		};
	}

	//! 黒以外のブロック情報
    public struct BlockInfo
    {
        public Vector2 pos;
		public BlockType type;
		public BlockStat stat;
		public bool isNext;
		public int x;	//! ボードの現在位置 x
		public int y;	//! ボードの現在位置 y

        public BlockInfo(BlockType _type, float _x, float _y)
        {
            this.type   = _type;
			this.stat   = BlockStat.None;
            this.pos.X  = _x;
            this.pos.Y  = _y;
			this.x      = 0;
			this.y      = 0;
			this.isNext = false;
        }
    }
}
