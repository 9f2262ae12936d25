/*
 * Adds C++-style helpers to CPPCompatible. Enum wraps an enum value so it converts to and from int
 * and the enum type, compares with int, and counts as true in a condition when non-zero, as a C
 * enum does.
 */
using System;

namespace Mellavia {

	public abstract partial class CPPCompatible : ObjectBase {
		public class Enum<TargetEnum> where TargetEnum : IConvertible
		{
			TargetEnum Value { get; set; }
			public Enum(TargetEnum inDefaultValue) { Value = inDefaultValue; }
			/// <summary>
			/// System.Enum.ToObject also accepts integers that match no named member.
			/// </summary>
			public Enum(int inDefaultValue) { Value = (TargetEnum)System.Enum.ToObject (typeof(TargetEnum), inDefaultValue); }
			
			public static implicit operator int(Enum<TargetEnum> s) { return Convert.ToInt32(s.Value); }
			public static explicit operator uint(Enum<TargetEnum> s) { return Convert.ToUInt32(s.Value); }
			public static implicit operator Enum<TargetEnum>(int s) { return new Enum<TargetEnum>(s); }
			
			public static implicit operator TargetEnum(Enum<TargetEnum> s) { return s.Value; }
			public static implicit operator Enum<TargetEnum>(TargetEnum s) { return new Enum<TargetEnum>(s); }

			public static bool operator ==(Enum<TargetEnum> a, int b) { return Convert.ToInt32(a.Value) == b; }
			public static bool operator !=(Enum<TargetEnum> a, int b) { return !(Convert.ToInt32(a.Value) == b); }
			
			/// <summary>
			/// Two wrappers are equal when their integer values match; any other object falls back
			/// to reference equality.
			/// </summary>
			public override bool Equals(object obj) { return obj is Enum<TargetEnum> ? this == (int)(obj as Enum<TargetEnum>) : base.Equals(obj); }
			public override int GetHashCode() { return Convert.ToInt32(Value); }

			public static bool operator true (Enum<TargetEnum> a) { return Convert.ToInt32(a.Value) != 0; }
			public static bool operator false(Enum<TargetEnum> a) { return Convert.ToInt32(a.Value) == 0; }
			public static bool operator ! (Enum<TargetEnum> a) { return Convert.ToInt32(a.Value) == 0; }
		}
	}
}
