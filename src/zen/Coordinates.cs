namespace zen
{
	/// <summary>
	/// A square of the pond grid; the starting tile sits at (0, 0). Two coordinates are equal when
	/// they name the same square, and adding a direction gives the neighbouring square.
	/// </summary>
	public class Coordinates
	{
		public int x;
		public int y;

		public Coordinates()
		{
		}

		public Coordinates(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static Coordinates operator +(Coordinates a, Coordinates b)
		{
			return new Coordinates(a.x + b.x, a.y + b.y);
		}

		public override bool Equals(object obj)
		{
			var other = obj as Coordinates;
			return other != null && other.x == x && other.y == y;
		}

		public override int GetHashCode()
		{
			return x * 397 ^ y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}
}
