using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Path finding on the navigation triangles (Cell): A* from the start point's triangle to the
	/// end point's triangle over the links, the path running through the middles of the shared
	/// edges. Triangles are found through a grid of buckets of bucketW x bucketH pixels.
	/// </summary>
	public class NavMeshAgent2D
	{
		private ArrayList cells;
		private int bucketW;
		private int bucketH;
		private int cols;
		private Dictionary<int, List<Cell>> buckets = new Dictionary<int, List<Cell>>();

		public NavMeshAgent2D(ArrayList cells, int mapWidth, int mapHeight, int bucketW, int bucketH)
		{
			this.cells = cells == null ? new ArrayList() : cells;
			this.bucketW = bucketW;
			this.bucketH = bucketH;
			cols = mapWidth / bucketW + 1;
			foreach (Cell cell in this.cells)
			{
				float minX = Mathf.Min(cell.points[0].x, Mathf.Min(cell.points[1].x, cell.points[2].x));
				float maxX = Mathf.Max(cell.points[0].x, Mathf.Max(cell.points[1].x, cell.points[2].x));
				float minY = Mathf.Min(cell.points[0].y, Mathf.Min(cell.points[1].y, cell.points[2].y));
				float maxY = Mathf.Max(cell.points[0].y, Mathf.Max(cell.points[1].y, cell.points[2].y));
				for (int bx = (int)minX / bucketW; bx <= (int)maxX / bucketW; bx++)
				{
					for (int by = (int)minY / bucketH; by <= (int)maxY / bucketH; by++)
					{
						List<Cell> list;
						if (!buckets.TryGetValue(by * cols + bx, out list))
						{
							list = new List<Cell>();
							buckets[by * cols + bx] = list;
						}
						list.Add(cell);
					}
				}
			}
		}

		private Cell findCell(Vector2 p)
		{
			List<Cell> list;
			if (p.x < 0 || p.y < 0 || !buckets.TryGetValue((int)p.y / bucketH * cols + (int)p.x / bucketW, out list)) return null;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].contains(p)) return list[i];
			}
			return null;
		}

		/// <summary>
		/// Points from start to end (both included), or null when either point is off the mesh or
		/// no way joins them.
		/// </summary>
		public ArrayList FindPath(Vector2 start, Vector2 end)
		{
			Cell from = findCell(start);
			Cell to = findCell(end);
			if (from == null || to == null) return null;
			Dictionary<int, int> cameFrom = new Dictionary<int, int>();
			Dictionary<int, float> cost = new Dictionary<int, float>();
			List<Cell> open = new List<Cell>();
			cost[from.index] = 0;
			open.Add(from);
			while (open.Count > 0)
			{
				Cell current = open[0];
				float best = cost[current.index] + Vector2.Distance(current.center, end);
				for (int i = 1; i < open.Count; i++)
				{
					float f = cost[open[i].index] + Vector2.Distance(open[i].center, end);
					if (f < best)
					{
						best = f;
						current = open[i];
					}
				}
				if (current == to) break;
				open.Remove(current);
				for (int i = 0; i < 3; i++)
				{
					int link = current.links[i];
					if (link < 0 || link >= cells.Count) continue;
					Cell next = cells[link] as Cell;
					float c = cost[current.index] + Vector2.Distance(current.center, next.center);
					float old;
					if (cost.TryGetValue(next.index, out old) && old <= c) continue;
					cost[next.index] = c;
					cameFrom[next.index] = current.index;
					if (!open.Contains(next)) open.Add(next);
				}
			}
			if (from != to && !cameFrom.ContainsKey(to.index)) return null;
			ArrayList path = new ArrayList();
			path.Add(end);
			Cell cell = to;
			while (cell != from)
			{
				Cell prev = cells[cameFrom[cell.index]] as Cell;
				path.Insert(0, prev.portal(cell));
				cell = prev;
			}
			path.Insert(0, start);
			return path;
		}
	}
}
