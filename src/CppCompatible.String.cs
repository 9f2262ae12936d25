/*
 * CString models a null-terminated C string over an ArrayPointer<char>: construction ensures a
 * trailing '\0', reads stop at the first '\0', and pointer arithmetic moves an index within the
 * same char array. In conditions and int conversion, a null reference or a position on '\0' counts
 * as false.
 */
using System;

namespace Mellavia {
public abstract partial class CPPCompatible : ObjectBase {
	public class CString
	{
		ArrayPointer<char> Value;
		public CString() { Value = new ArrayPointer<char>(new char[1]); }
		public CString(string s)
		{
			// An empty string becomes a single '\0'; otherwise '\0' is appended unless already
			// last. Example: "ab" becomes {'a','b','\0'}.
			if (s.Length == 0) s = ((char)0).ToString();
			if (s[s.Length - 1] != 0) s += ((char)(0));
			Value = new ArrayPointer<char>(s.ToCharArray());
		}

		public CString(ArrayPointer<char> c)
		{
			Value = c;
		}
		
		/// <summary>
		/// The same char array is wrapped, since an array passed to a params parameter is not
		/// copied, and the source's index is taken, so writes through either are seen by both.
		/// </summary>
		public CString(CString c)
		{
			Value = new ArrayPointer<char>(c.Value.Value);
			Value.CopyIdxFrom (c.Value);
		}

		public string String
		{
			get
			{
				string tmp = new string(Value.Value);
				// Reads from the start of the array, ignoring the current index; StringWithIndex
				// reads from the index onward.
				return tmp.Substring(0, tmp.IndexOf((char)0));
			}
			set { Value = new CString(value).Value; }
		}
		
		public string StringWithIndex
		{
			get
			{
				string tmp = new string(Value.Value, Value.GetIndex(), Value.Value.Length - Value.GetIndex());
				return tmp.Substring(0, tmp.IndexOf((char)0));
			}
		}

		public char Entity
		{
			get { return Value.Entity; }
			set { Value.Entity = value; }
		}
		
		/// <summary>
		/// ++ and -- move this object's index in place, clamped to the array; + and - return a new
		/// CString over the same array.
		/// </summary>
		public static CString operator ++(CString s) { s.Value++; return s; }
		public static CString operator --(CString s) { s.Value--; return s; }
		
		public static CString operator +(CString s, int i) { return new CString(s.Value + i);}
		public static CString operator -(CString s, int i) { return new CString(s.Value - i);}
		
		public char this[int i]
		{
			get { return Value[i].Entity; }
			set { Value[i].Entity = value; }
		}
		
		public static implicit operator CString(string s) { return new CString(s); }
		public static implicit operator int(CString s) { return s == null ? 0 : s.Entity == 0 ? 0 : 1; }
		/// <summary>
		/// Only 0 converts, giving an empty string; any other int throws.
		/// </summary>
		public static implicit operator CString(int i) { if (i == 0) return new CString(); else throw new InvalidOperationException(); }

		public static bool operator true(CString a) { return !ReferenceEquals(a, null) && a.Entity != 0; }
		public static bool operator false(CString a) { return ReferenceEquals(a, null) || a.Entity == 0; }
		public static bool operator ! (CString a) { return ReferenceEquals(a, null) || a.Entity == 0; }
	}
		

} // class
} // namespace
