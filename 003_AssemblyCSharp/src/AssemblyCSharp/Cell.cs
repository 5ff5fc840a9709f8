using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One triangle of the map's navigation mesh: its three corners, its index in the list and, per
	/// edge, the index of the triangle across it (negative for none).
	/// </summary>
	public class Cell
	{
		public Vector2[] points = new Vector2[3];
		public int index;
		public int[] links = new int[3];

		public Cell(Vector2 a, Vector2 b, Vector2 c)
		{
			points[0] = a;
			points[1] = b;
			points[2] = c;
		}

		public Vector2 center
		{
			get { return (points[0] + points[1] + points[2]) / 3f; }
		}

		public bool contains(Vector2 p)
		{
			float d1 = side(p, points[0], points[1]);
			float d2 = side(p, points[1], points[2]);
			float d3 = side(p, points[2], points[0]);
			bool neg = d1 < 0 || d2 < 0 || d3 < 0;
			bool pos = d1 > 0 || d2 > 0 || d3 > 0;
			return !(neg && pos);
		}

		private static float side(Vector2 p, Vector2 a, Vector2 b)
		{
			return (p.x - b.x) * (a.y - b.y) - (a.x - b.x) * (p.y - b.y);
		}

		/// <summary>
		/// Middle of the edge shared with another triangle (the corners they have in common).
		/// </summary>
		public Vector2 portal(Cell other)
		{
			Vector2 sum = Vector2.zero;
			int n = 0;
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					if (points[i] == other.points[j])
					{
						sum += points[i];
						n++;
					}
				}
			}
			return n == 0 ? (center + other.center) / 2f : sum / n;
		}
	}
}
