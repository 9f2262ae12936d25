/*
 * Emulates C/C++ pointer and union idioms. Pointer wraps a value; ArrayPointer pairs a shared
 * array with an index that arithmetic moves but keeps inside the array; BinaryPointer reads and
 * writes multi-byte integers at that index; Union32 lets one 32-bit value be read as uint, int,
 * float, two 16-bit halves or four bytes. Pointers made by arithmetic or indexing share the
 * original array, so writes through any of them are seen by all.
 */
using System;
using System.Runtime.InteropServices;

namespace Mellavia {

	public abstract partial class CPPCompatible : ObjectBase {  protected CPPCompatible() { }
		public const bool FALSE = false;
		public const bool TRUE = true;
		
		/// <summary>
		/// Holds a copy of a struct value in a reference object so it can be shared, and converts
		/// back implicitly.
		/// </summary>
		public class Pointer<Type> : ObjectBase where Type : struct
		{
			public Type Entity;
			public Pointer(Type t) { Entity = t; }

			public static implicit operator Type(Pointer<Type> t) { return t.Entity; }
		}
		
		public class ArrayPointer<Type>
		{
			protected int idx;
			
			protected Type[] Values { get; set; }
			public int GetIndex() { return idx; }
			
			public ArrayPointer(params Type[] values) : this(0, values){}
			public ArrayPointer(int inIdx, params Type[] values)
			{
				Values = values; idx = inIdx;
			}
			
			/// <summary>
			/// Shares the base pointer's array and clamps the index to 0..Length-1. Example: length
			/// 4, index 6 becomes 3.
			/// </summary>
			public ArrayPointer(int inIdx, ArrayPointer<Type> inBasePointer)
			{
				idx = inIdx; Values = inBasePointer.Values;
				idx = Math.Max(0, Math.Min(Values.Length-1, idx));
			}
			
			public Type[] Value { get { return Values; } }
			
			public static implicit operator Type[](ArrayPointer<Type> a) { return a.Values; }

			/// <summary>
			/// Increment and decrement change this pointer in place, stopping at the last element
			/// and at 0.
			/// </summary>
			public static ArrayPointer<Type> operator ++(ArrayPointer<Type> t) { if(t.idx<t.Values.Length-1) t.idx++; return t; }
			public static ArrayPointer<Type> operator --(ArrayPointer<Type> t) { if(t.idx>0) t.idx--; return t; }
			
			/// <summary>
			/// Returns a new pointer with the index clamped, so moving past an end stays on the end
			/// element. Example: length 4, index 2, plus 5 gives index 3.
			/// </summary>
			public static ArrayPointer<Type> operator +(ArrayPointer<Type> t, int v) { return new ArrayPointer<Type>(Math.Min(t.idx + v, t.Values.Length-1), t); }
			public static ArrayPointer<Type> operator -(ArrayPointer<Type> t, int v) { return new ArrayPointer<Type>(Math.Max(t.idx - v, 0), t); }
			
			public static int operator -(ArrayPointer<Type> t1, ArrayPointer<Type> t2) { return t1.idx - t2.idx; }
			
			/// <summary>
			/// Index 0 returns this pointer; any other i returns a new pointer i elements on,
			/// clamped like +.
			/// </summary>
			public ArrayPointer<Type> this[int i] { get { return i == 0 ? this : new ArrayPointer<Type>(idx + i, this); } }
			
			public void CopyIdxFrom(ArrayPointer<Type> inSourcePointer) { idx = inSourcePointer.idx; }
			
			public Type Entity
			{
				get { return Values[idx]; }
				set { Values[idx] = value; }
			}

		}
		
		public class BinaryPointer : ArrayPointer<byte>
		{
			public BinaryPointer(params byte[] values) : base(0, values){}
			public BinaryPointer(int inIdx, params byte[] values) : base(inIdx, values) { }
			public BinaryPointer(int inIdx, BinaryPointer inBasePointer) : base(inIdx, inBasePointer) { }
			/// <summary>
			/// Reads and writes the bytes at idx and idx+1 in BitConverter's platform byte order,
			/// directly in the shared array.
			/// </summary>
			public ushort AsUShort { get { return BitConverter.ToUInt16(Values, idx); } set { var tmp = BitConverter.GetBytes(value); for (int i = 0; i < 2; i++) Values[idx + i] = (tmp)[i];} }
			public uint AsUInt { get { return BitConverter.ToUInt32(Values, idx); } set { var tmp = BitConverter.GetBytes(value); for (int i = 0; i < 4; i++) Values[idx + i] = (tmp)[i];} }
			public ulong AsUInt64 { get { return BitConverter.ToUInt64(Values, idx); } set	{ var tmp = BitConverter.GetBytes(value); Values[idx] = tmp[0]; for (int i = 0; i < 8; i++) Values[idx + i] = (tmp)[i]; } }
			
			public static implicit operator byte[](BinaryPointer a) { return a.Values; }

			public static BinaryPointer operator ++(BinaryPointer t) { if(t.idx<t.Values.Length-1) t.idx++; return t; }
			public static BinaryPointer operator --(BinaryPointer t) { if(t.idx>0) t.idx--; return t; }
			
			public static BinaryPointer operator +(BinaryPointer t, int v) { return new BinaryPointer(Math.Min(t.idx + v, t.Values.Length-1), t); }
			public static BinaryPointer operator -(BinaryPointer t, int v) { return new BinaryPointer(Math.Max(t.idx - v, 0), t); }
			
			public static int operator -(BinaryPointer t1, BinaryPointer t2) { return t1.idx - t2.idx; }
			/// <summary>
			/// Redeclared so arithmetic and indexing on a BinaryPointer keep the AsUShort, AsUInt
			/// and AsUInt64 accessors.
			/// </summary>
			public new BinaryPointer this[int i] { get { return i == 0 ? this : new BinaryPointer(idx + i, this); } }
		}
		
		/// <summary>
		/// All three fields start at offset 0 and share 4 bytes, so writing f32 and reading u32
		/// gives the float's bit pattern.
		/// </summary>
		[StructLayout (LayoutKind.Explicit)]
		private struct Union32Internal
		{
			[FieldOffset (0)]	public uint u32;
			[FieldOffset (0)]	public int s32;
			[FieldOffset (0)]	public float f32;
		}
		
		public class Union32
		{
		#region U16, S16, U8, S8 Indexer
		public abstract class Indexer32<Type>
		{
			private Union32 parent;
			protected abstract uint Target { get; }
			protected abstract int Shift { get; }
			protected abstract Type ConvertFrom(uint v);
			protected abstract uint ConvertTo(Type v);

			public Indexer32(Union32 inParent)
			{
				parent = inParent;
			}

			/// <summary>
			/// &lt;&lt; binds tighter than &amp;, so the mask is shifted to the slot first.
			/// Example, U8 index 1: 0xff &lt;&lt; 8 = 0xff00 selects the bits, then &gt;&gt; 8
			/// brings them down. Index 0 is the least significant bits.
			/// </summary>
			protected Type Get(int idx) { return ConvertFrom((parent.u32 & Target << (idx * Shift)) >> (idx * Shift)); }
			private void Set(int idx, Type inValue)
			{
				// Clears the slot's bits, then ORs in the new value at the same position, leaving
				// the other slots unchanged.
				parent.u32 &= ~(Target << (idx * Shift));
				parent.u32 |=  (ConvertTo(inValue) << (idx * Shift));
			}
			public Type this[int i]
			{
				// Valid indexes run from 0 to 32/Shift-1: 0..1 for 16-bit views, 0..3 for 8-bit
				// views.
				get { if (i < 32 / Shift && i >= 0) return Get(i); else throw new System.IndexOutOfRangeException(); }
				set { if (i < 32 / Shift && i >= 0)      Set(i, value); else throw new System.IndexOutOfRangeException(); }
			}
		}

		public class U16Indexer : Indexer32<ushort>
		{
			public U16Indexer(Union32 inParent) : base(inParent) { }
			protected override uint Target{ get { return 0x0000ffff; } }
			protected override int Shift  { get { return 16; } }
			protected override ushort ConvertFrom(uint v) { return (ushort)v; }
			protected override uint ConvertTo(ushort v) { return v; }
		}
		
		public class S16Indexer : Indexer32<short>
		{
			public S16Indexer(Union32 inParent) : base(inParent) { }
			protected override uint Target{ get { return 0x0000ffff; } }
			protected override int Shift  { get { return 16; } }
			protected override short ConvertFrom(uint v) { return (short)v; }
			/// <summary>
			/// Cast through ushort so a negative value fills only 16 bits: -1 becomes 0xFFFF, not
			/// 0xFFFFFFFF, which the OR in Set would spread over the other half.
			/// </summary>
			protected override uint ConvertTo(short v) { return (uint)(ushort)v; }
		}

		public class U8Indexer : Indexer32<byte>
		{
			public U8Indexer(Union32 inParent) : base(inParent) { }
			protected override uint Target{ get { return 0x000000ff; } }
			protected override int Shift  { get { return 8; } }
			protected override byte ConvertFrom(uint v) { return (byte)v; }
			protected override uint ConvertTo(byte v) { return v; }
		}
		
		public class S8Indexer : Indexer32<char>
		{
			public S8Indexer(Union32 inParent) : base(inParent) { }
			protected override uint Target{ get { return 0x000000ff; } }
			protected override int Shift  { get { return 8; } }
			protected override char ConvertFrom(uint v) { return (char)v; }
			protected override uint ConvertTo(char v) { return v; }
		}
		#endregion
		
		
			/// <summary>
			/// The struct is a field, so the property setters change it in place and every indexer
			/// sees the same bits.
			/// </summary>
			private Union32Internal union32 = new Union32Internal();
			public uint u32  { get { return union32.u32; } set { union32.u32 = value; } }
			public int s32  { get { return union32.s32; } set { union32.s32 = value; } }
			public float f32 { get { return union32.f32; } set { union32.f32 = value; } }
			
			private U16Indexer u16i = null;
			private S16Indexer s16i = null;
			private U8Indexer u8i = null;
			private S8Indexer s8i = null;

			public U16Indexer u16
			{
				// Each indexer is created on first use and cached, and it holds this union, so
				// writes through it change u32.
				get { if (u16i == null) u16i = new U16Indexer(this);	return u16i;}
			}
			
			public S16Indexer s16
			{
				get { if (s16i == null) s16i = new S16Indexer(this);	return s16i;}
			}
			
			public U8Indexer u8
			{
				get { if (u8i == null) u8i = new U8Indexer(this);	return u8i;}
			}
			
			public S8Indexer s8
			{
				get { if (s8i == null) s8i = new S8Indexer(this);	return s8i;}
			}
		}
	}
}
