/*
 * Provides small mutable groups of two to five public values. Only the two-item form overrides
 * Equals and GetHashCode. The three- to five-item forms keep reference equality, so two of them
 * holding the same items are different dictionary keys.
 */
namespace com.game.Public.core
{
	/// <summary>
	/// Mutable pairs and small groups of values (item1 ...). Pairs compare by value, so they
	/// can be dictionary keys.
	/// </summary>
	public class Tuple<T1, T2>
	{
		public T1 item1;
		public T2 item2;

		public Tuple()
		{
		}

		public Tuple(T1 item1, T2 item2)
		{
			this.item1 = item1;
			this.item2 = item2;
		}

		public override bool Equals(object obj)
		{
			Tuple<T1, T2> other = obj as Tuple<T1, T2>;
			// object.Equals treats two null items as equal, and an instance of a subclass of the
			// pair type can also match.
			return other != null && Equals(item1, other.item1) && Equals(item2, other.item2);
		}

		public override int GetHashCode()
		{
			// Example: item hashes 2 and 5 give 2 * 31 + 5 = 67, and a null item counts as 0.
			// Changing an item of a pair already used as a key changes its hash.
			return (item1 == null ? 0 : item1.GetHashCode()) * 31 + (item2 == null ? 0 : item2.GetHashCode());
		}
	}

	public class Tuple<T1, T2, T3>
	{
		public T1 item1;
		public T2 item2;
		public T3 item3;

		public Tuple(T1 item1, T2 item2, T3 item3)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
		}
	}

	public class Tuple<T1, T2, T3, T4>
	{
		public T1 item1;
		public T2 item2;
		public T3 item3;
		public T4 item4;

		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
			this.item4 = item4;
		}
	}

	public class Tuple<T1, T2, T3, T4, T5>
	{
		public T1 item1;
		public T2 item2;
		public T3 item3;
		public T4 item4;
		public T5 item5;

		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
			this.item4 = item4;
			this.item5 = item5;
		}
	}
}
