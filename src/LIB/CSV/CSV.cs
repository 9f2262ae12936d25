/*
 * Turns one CSV field string into a typed node. Node.Create picks an integer, float or text node,
 * and callers check IsI, IsF or IsC before reading GetI, GetF or GetC. The base class answers 0,
 * empty text and false, and each subclass overrides only the getters it supports.
 */
using System;

/*
	csvの解析に使用するクラス
	
	指定している記号等を変えることで、
	任意のcsv形式を使用することができる。
*/

namespace Mellavia.LIB.CSV
{
	public class Node : libdef
	{
		public Node()
		{
		}

		public virtual void Dispose()
		{
		}

		public virtual int GetI()
		{
			return 0;
		}

		public virtual float GetF()
		{
			return 0;
		}

		public virtual string GetC()
		{
			return "";
		}

		public virtual bool IsI()
		{
			return false;
		}

		public virtual bool IsF()
		{
			return false;
		}

		public virtual bool IsC()
		{
			return false;
		}

		/// <summary>
		/// Scans until '\0' and stops at the first deciding character. Anything other than a digit,
		/// '.' or '-' makes text, and a dot makes a float. So "-3" is an int, "12.5" a float, "1a"
		/// text, and "1.2a" a float.
		/// </summary>
		public static Node Create(CString pString)
		{
			// 文字列解析
			bool isACharacter = false;
			bool isAFloat = false;
			for (CString pStr = pString; pStr.Entity != '\0'; pStr++)
			{
				if ((pStr.Entity < '0' || '9' < pStr.Entity) && (pStr.Entity != '.') && (pStr.Entity != '-'))
				{
					isACharacter = true;
					break;
				}
				else if (pStr.Entity == '.')
				{
					isAFloat = true;
					break;
				}
			}

			Node pNode = null;
			if (isACharacter)
			{
				pNode = new NodeC(pString.String);
			}
			else if (isAFloat)
			{
				pNode = new NodeF(atof(pString.String));
			}
			else
			{
				pNode = new NodeI(atoi(pString.String));
			}

			return pNode;
		}
	};

	public class NodeI : Node
	{
		private int m_Value;

		public NodeI(int value)
		{
			m_Value = value;
		}

		public override void Dispose()
		{
		}

		public override int GetI()
		{
			return m_Value;
		}

		public override float GetF()
		{
			return (float)m_Value;
		}

		public override bool IsI()
		{
			return true;
		}
	}

	public class NodeF : Node
	{
		private float m_Value;

		public NodeF(float value = 0)
		{
			m_Value = value;
		}

		public override void Dispose()
		{
		}

		public override int GetI()
		{
			return (int)m_Value;
		}

		public override float GetF()
		{
			return m_Value;
		}

		public override bool IsF()
		{
			return true;
		}
	}

	class NodeC : Node
	{
		private string m_pValue;

		public NodeC(string value)
		{
			// A null value leaves m_pValue null, so GetC returns null.
			if(value!=null)
			{
				m_pValue = value;
			}
		}

		public override void Dispose()
		{
		}

		public override string GetC()
		{
			return m_pValue;
		}

		public override bool IsC()
		{
			return true;
		}

	}
}
