/*
 * Puts C++ STL-style names over .NET collections: vector and list extend List<T>, map extends
 * Dictionary, pair holds two values, and std offers find, fill, swap and shuffle over index-based
 * iterators. An iterator is an integer position into an IList. IIterator's + and - build new
 * iterators through Clone, while ++, --, Increment and Decrement move the same object. The std
 * algorithms step the start iterator they are given, so the caller's iterator ends where the loop
 * stopped. Iterator equality compares indexes only. Because these types are nested, classes
 * deriving from this one can name them unqualified.
 */
using System;

namespace Mellavia
{
    public abstract class CPPCompatibleWithSTL : CPPCompatible
    {
        /// <summary>
        /// Builds a pair with both type arguments inferred from the values passed in.
        /// </summary>
        public static pair<KeyType, ValueType> make_pair<KeyType, ValueType> (KeyType inKey, ValueType inValue)
        {
            return new pair<KeyType, ValueType> (inKey, inValue);
        }

        /// <summary>
        /// Base for iterators that hold a position as an integer index; its operators work only
        /// through GetIndex and Clone.
        /// </summary>
        public abstract class IIterator<ValueType>
        {
            public abstract ValueType Entity { get; set; }

            public abstract void Increment();

            public abstract void Decrement();

            public abstract int GetIndex();

            public abstract IIterator<ValueType> Clone(int inIndex);

            /// <summary>
            /// Returns a new iterator from Clone rather than moving a, so an iterator at index 3
            /// plus 2 gives a new one at 5 and leaves a at 3.
            /// </summary>
            public static IIterator<ValueType> operator +(IIterator<ValueType> a, int b)
            {
                return a.Clone(a.GetIndex() + b);
            }

            /// <summary>
            /// Works like +, with the offset subtracted; nothing here checks for a lower bound, so
            /// index 0 minus 1 gives -1.
            /// </summary>
            public static IIterator<ValueType> operator -(IIterator<ValueType> a, int b)
            {
                return a.Clone(a.GetIndex() - b);
            }

            /// <summary>
            /// Compares positions only, not the containers behind them, so iterators over two
            /// different vectors at index 2 are equal.
            /// </summary>
            public static bool operator ==(IIterator<ValueType> a, IIterator<ValueType> b)
            {
                return a.GetIndex() == b.GetIndex();
            }

            public static bool operator !=(IIterator<ValueType> a, IIterator<ValueType> b)
            {
                return a.GetIndex() != b.GetIndex();
            }

            /// <summary>
            /// Any IIterator at the same index counts as equal, whatever its concrete type; other
            /// objects fall back to object's reference equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is IIterator<ValueType>)
                {
                    return this.GetIndex() == (obj as IIterator<ValueType>).GetIndex();
                }
                else
                {
                    return base.Equals(obj);
                }
            }

            /// <summary>
            /// Returning the index keeps hash codes consistent with Equals, which also looks only
            /// at the index.
            /// </summary>
            public override int GetHashCode()
            {
                return GetIndex();
            }
        }

        /// <summary>
        /// Binds an index to an IList parent; Index is private, so subclasses change it only
        /// through Increment, Decrement or a new instance.
        /// </summary>
        public abstract class Iterator<Type, ValueType> : IIterator<ValueType> where Type : System.Collections.Generic.IList<ValueType>
        {
            public Iterator(Type inParent) : this(inParent, 0)
            {
            }

            public Iterator(Type inParent, int inDefaultValue)
            {
                this.Parent = inParent;
                this.Index = inDefaultValue;
            }

            protected Type Parent { get; set; }

            private int Index { get; set; }

            /// <summary>
            /// Reading at or past Count yields default(ValueType) instead of throwing, and writing
            /// there is silently dropped, so end() can be dereferenced without an exception.
            /// </summary>
            public override ValueType Entity
            {
                get
                {
                    return (Index < Parent.Count) 
                        ? Parent[Index] 
                        : default(ValueType);
                }
                set
                {
                    if (Index < Parent.Count)
                    {
                        Parent[Index] = value;
                    }
                }
            }

            public static implicit operator ValueType(Iterator<Type, ValueType> i)
            {
                return i.Entity;
            }

            /// <summary>
            /// These overloads are picked when both operands are statically typed as this class;
            /// they give the same answer as IIterator's.
            /// </summary>
            public static bool operator ==(Iterator<Type, ValueType> i1, Iterator<Type, ValueType> i2)
            {
                return i1.Index == i2.Index;
            }

            public static bool operator !=(Iterator<Type, ValueType> i1, Iterator<Type, ValueType> i2)
            {
                return i1.Index != i2.Index;
            }

            /// <summary>
            /// Growth stops once Index exceeds Count: with Count 3, index 3 steps to 4 and then
            /// stays at 4.
            /// </summary>
            public override void Increment()
            {
                if (!(Index > Parent.Count))
                {
                    Index += 1;
                }
            }

            /// <summary>
            /// Stepping never goes below 0; a negative index only comes from a constructor or
            /// Clone, as erase does with -1.
            /// </summary>
            public override void Decrement()
            {
                if (Index > 0)
                {
                    Index -= 1;
                }
            }

            public override int GetIndex()
            {
                return Index;
            }

            /// <summary>
            /// Objects of this class go through the index operator; anything else is handed to
            /// IIterator.Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Iterator<Type, ValueType>)
                {
                    return this == (obj as Iterator<Type, ValueType>);
                }
                else
                {
                    return base.Equals(obj);
                }
            }

            public override int GetHashCode()
            {
                return Index;
            }
        }

        /// <summary>
        /// Adds C++ vector names to List&lt;T&gt;; storage, Count and Capacity all come from
        /// List&lt;T&gt;.
        /// </summary>
        public class vector<Type> : System.Collections.Generic.List<Type>
        {
            public void push_back(Type t)
            {
                this.Add(t);
            }

            /// <summary>
            /// List&lt;T&gt; throws ArgumentOutOfRangeException when Capacity is set below Count,
            /// so reserve cannot shrink below the current elements.
            /// </summary>
            public void reserve(int s)
            {
                this.Capacity = s;
            }

            /// <summary>
            /// Trims first so that setting Capacity to s is never below Count, then pads with
            /// default values. With Count 5 and s 3, two items are removed and Capacity becomes 3;
            /// with Count 2 and s 4, Capacity becomes 4 and two defaults are added.
            /// </summary>
            public void resize(int s)
            {
                if (s < Count)
                {
                    this.RemoveRange(s, Count - s);
                }
                this.Capacity = s;
                for (int i = Count; i < s; i++)
                {
                    this.Add(default(Type));
                }
            }

            /// <summary>
            /// Only growth adds items. In the other branch Count is reduced to s, and Capacity
            /// is set.
            /// </summary>
            public void resize(int s, Type v)
            {
                // Growth here leaves Capacity to List<T>'s own growth, unlike the one-argument
                // overload.
                if (s > base.Count)
                {
                    int add = s - base.Count;
                    for (int i = 0; i < add; i++)
                    {
                        this.Add(v);
                    }
                }
                else
                {
                    this.RemoveRange(s, base.Count - s);
                    this.Capacity = s;
                }
            }

            /// <summary>
            /// Each call creates a fresh iterator, so two begin() results are equal by index yet
            /// are distinct objects.
            /// </summary>
            public iterator begin()
            {
                return new iterator(this);
            }

            /// <summary>
            /// end sits at Count, one past the last element; reading it gives default rather than
            /// throwing.
            /// </summary>
            public iterator end()
            {
                return new iterator(this, this.Count);
            }

            public int capacity()
            {
                return this.Capacity;
            }

            public int size()
            {
                return this.Count;
            }

            /// <summary>
            /// After RemoveAt, the next element slides into i's slot, so i is stepped back one. A
            /// caller's following ++ then lands on that next element, matching the C++
            /// erase-in-loop idiom. At index 0 an iterator at -1 is returned instead, because
            /// Decrement stops at 0.
            /// </summary>
            public iterator erase(iterator i)
            {
                this.RemoveAt(i.GetIndex());
                if (i.GetIndex() == 0)
                {
                    return new iterator(this, -1);
                }
                // The -- operator changes i itself, so the caller's iterator is moved back too and
                // is the same object as the one returned.
                i--;
                return i;
            }

            public void erase(int idx)
            {
                this.RemoveAt(idx);
            }

            public void clear()
            {
                this.Clear();
            }

            public bool empty()
            {
                return (this.Count == 0);
            }

            /// <summary>
            /// ++ and -- both change the operand in place and return it, so the prefix and postfix
            /// forms yield the same, already-moved iterator.
            /// </summary>
            public class iterator : Iterator<vector<Type>, Type>
            {
                public iterator(vector<Type> inParent) : base(inParent, 0)
                {
                }

                public iterator(vector<Type> inParent, int inDefaultValue) : base(inParent, inDefaultValue)
                {
                }

                public static iterator operator ++(iterator i)
                {
                    i.Increment();
                    return i;
                }

                public static iterator operator --(iterator i)
                {
                    i.Decrement();
                    return i;
                }

                /// <summary>
                /// Used by IIterator's + and -; the copy shares the parent but not the position.
                /// </summary>
                public override IIterator<Type> Clone(int inIndex)
                {
                    return new iterator(this.Parent, inIndex);
                }
            }
        }

        /// <summary>
        /// Backed by List&lt;T&gt; like vector, so positions are indexes and erase shifts later
        /// elements down; erase and its iterator behave exactly as vector's.
        /// </summary>
        public class list<Type> : System.Collections.Generic.List<Type>
        {
            public void push_back(Type t)
            {
                this.Add(t);
            }

            public void clear()
            {
                this.Clear();
            }

            public int size()
            {
                return this.Count;
            }

            public iterator erase(iterator i)
            {
                this.RemoveAt(i.GetIndex());
                if (i.GetIndex() == 0)
                {
                    return new iterator(this, -1);
                }
                i--;
                return i;
            }

            public void erase(int idx)
            {
                this.RemoveAt(idx);
            }

            public iterator begin()
            {
                return new iterator(this);
            }

            public iterator end()
            {
                return new iterator(this, this.Count);
            }

            public class iterator : Iterator<list<Type>, Type>
            {
                public iterator(list<Type> inParent) : base(inParent, 0)
                {
                }

                public iterator(list<Type> inParent, int inDefaultValue) : base(inParent, inDefaultValue)
                {
                }

                public static iterator operator ++(iterator i)
                {
                    i.Increment();
                    return i;
                }

                public static iterator operator --(iterator i)
                {
                    i.Decrement();
                    return i;
                }

                public override IIterator<Type> Clone(int inIndex)
                {
                    return new iterator(this.Parent, inIndex);
                }
            }
        }

        public class map<KeyType, ValueType> : System.Collections.Generic.Dictionary<KeyType, ValueType>
        {
            /// <summary>
            /// Dictionary.Add throws on a duplicate or null key; any exception is written to the
            /// console and reported as false in second. The first member is null in both outcomes.
            /// </summary>
            public pair<iterator, bool> insert(pair<KeyType, ValueType> inPair)
            {
                try
                {
                    this.Add(inPair.Key, inPair.Value);
                }
                catch(Exception e)
                {

                    Console.Write(e);
                    return new pair<iterator, bool>(null,false);

                }

                return new pair<iterator, bool>(null, true);
            }

            /// <summary>
            /// Returns a const_iterator holding the key and the value read now; a later assignment
            /// to that key in the map does not change it. A missing key gives null, which is also
            /// what end() returns.
            /// </summary>
            public const_iterator find(KeyType key)
            {
                if (ContainsKey(key))
                {
                    return new const_iterator(key, this[key]);
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Since a miss in find and end() are both null and const_iterator has no equality
            /// overload, find(k) == end() is a null-reference test.
            /// </summary>
            public const_iterator end()
            {
                return null;
            }

            /// <summary>
            /// Has no members; insert puts null here on both of its paths.
            /// </summary>
            public class iterator
            {
            }

            public class const_iterator
            {
                public KeyType Key;
                public ValueType Value;

                public const_iterator(KeyType inKey, ValueType inValue)
                {
                    this.Key = inKey;
                    this.Value = inValue;
                }

                public KeyType first
                {
                    get { return this.Key; }
                }

                public ValueType second
                {
                    get { return this.Value; }
                }
            }
        }

        /// <summary>
        /// Key and Value are public, writable fields; first and second give read-only access to the
        /// same fields.
        /// </summary>
        public class pair<KeyType, ValueType>
        {
            public KeyType Key;
            public ValueType Value;

            public pair(KeyType inKey, ValueType inValue)
            {
                this.Key = inKey;
                this.Value = inValue;
            }

            public KeyType first
            {
                get { return this.Key; }
            }

            public ValueType second
            {
                get { return this.Value; }
            }
        }

        public static class std
        {
            /// <summary>
            /// Shared by every shuffle that uses the default generator; seeded from the clock's
            /// tick count cast to int.
            /// </summary>
            private static System.Random rand_ = new System.Random((int)System.DateTime.Now.Ticks);

            public delegate bool AlgorithmPredicate<Type>(Type t);

            /// <summary>
            /// Receives the number of candidate offsets; random_shuffle applies % to the result
            /// itself, so the delegate may return any uint.
            /// </summary>
            public delegate uint RandomShufflePredicate(uint max);

            /// <summary>
            /// Matches by calling Equals on each element with v.
            /// </summary>
            public static IIterator<Type> find<Type>(IIterator<Type> start, IIterator<Type> end, Type v)
            {
                return find_if(start, end, (Type t) => t.Equals(v));
            }

            /// <summary>
            /// Moves start itself with Increment and returns that same object: either the match or
            /// an iterator at end's index when nothing matches.
            /// </summary>
            public static IIterator<Type> find_if<Type>(IIterator<Type> start, IIterator<Type> end, AlgorithmPredicate<Type> del)
            {
                while (start != end)
                {
                    if (del(start.Entity))
                        return start;
                    start.Increment();
                }
                return start;
            }

            /// <summary>
            /// Also steps start in place; writes at or past Count are dropped by Entity's setter.
            /// </summary>
            public static void fill<Type>(IIterator<Type> start, IIterator<Type> end, Type v)
            {
                while (start != end)
                {
                    start.Entity = v;
                    start.Increment();
                }
            }

            /// <summary>
            /// Goes through Entity on both sides, so an out-of-range iterator reads default and
            /// ignores the write.
            /// </summary>
            public static void iter_swap<Type>(IIterator<Type> a, IIterator<Type> b)
            {
                Type temp = a.Entity;
                a.Entity = b.Entity;
                b.Entity = temp;
            }

            /// <summary>
            /// Forward Fisher-Yates: each element at offset k (from 1) swaps with an offset picked
            /// in 0..k. Starting at 0 over 4 items: offset 1 picks 0..1, offset 2 picks 0..2,
            /// offset 3 picks 0..3. The offset is added to start, so it is counted from start
            /// rather than from index 0.
            /// </summary>
            public static void random_shuffle<Type>(IIterator<Type> start, IIterator<Type> end, RandomShufflePredicate del)
            {
                if (start == end)
                {
                    return;
                }
                // i is raised in the condition before the test and j always equals i + 1, so n
                // items get n - 1 swaps; with n 1 the condition is false at once. The + operator
                // clones, so start itself does not move.
                for (int i = 0, j = 2; (i = i + 1) != end.GetIndex() - start.GetIndex(); ++j)
                {
                    iter_swap((start + (i)), (start + (int)((del((uint)j)) % j)));
                }
            }

            public static void random_shuffle<Type>(IIterator<Type> start, IIterator<Type> end)
            {
                // Next never returns a negative number, so the cast to uint and % i give a value
                // from 0 to i - 1.
                random_shuffle(start, end, (uint i) => (uint)rand_.Next() % i);
            }
        }
    }
}
