/*
 * Makes any ObjectBase usable in a condition, true when non-null, like a C pointer test.
 */
namespace Mellavia {
public class ObjectBase
{
	public static bool operator true(ObjectBase a) { return !ReferenceEquals(a, null); }
	public static bool operator false(ObjectBase a) { return ReferenceEquals(a, null); }
	public static bool operator !(ObjectBase a) { return ReferenceEquals(a, null); }
}

}
