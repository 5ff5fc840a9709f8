/*
 * Steps along the integer grid points of a straight line, Bresenham style: start truncates both
 * endpoints, swaps the axes when the line is steeper than 45 degrees and seeds the error term,
 * then each next call returns the current point and advances while hasNext reports points remain.
 * next swaps the axes back before returning.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class LineGenerator
	{
		/// <summary>
		/// Starts at -1 so count is 0 and hasNext is false until start runs.
		/// </summary>
		private int dx = -1;
		
		private Vector2 terminal;
		
		private int notSteep;
		
		private int dy;
		
		private int y0;
		
		private int y1;
		
		private int sx;
		
		private int sy;
		
		private int i;
		
		private int e;
		
		private Vector2 origin;
		
		private int segSize;
		
		private int x0;
		
		private int x1;
		
		public int count
		{
			get
			{
				return this.dx + 1;
			}
		}
		
		public void start(Vector2 start, Vector2 end)
		{
			this.x0 = (int)start.x;
			this.y0 = (int)start.y;
			this.x1 = (int)end.x;
			this.y1 = (int)end.y;
			this.dx = DataUtils.absInt(this.x1 - this.x0);
			this.sx = ((this.x1 - this.x0 <= 0) ? -1 : 1);
			this.dy = DataUtils.absInt(this.y1 - this.y0);
			this.sy = ((this.y1 - this.y0 <= 0) ? -1 : 1);
			if (this.dy > this.dx)
			{
				this.notSteep = 0;
				int num2 = this.x0;
				this.x0 = this.y0;
				this.y0 = num2;
				num2 = this.dx;
				this.dx = this.dy;
				this.dy = num2;
				num2 = this.sx;
				this.sx = this.sy;
				this.sy = num2;
			}
			else
			{
				this.notSteep = 1;
			}
			// For (0,0) to (4,2): dx 4, dy 2, e 0, and next yields (0,0), (1,1), (2,1), (3,2),
			// (4,2), five points as count says.
			this.e = (this.dy << 1) - this.dx;
			this.i = 0;
		}
		
		public bool hasNext()
		{
			return this.i <= this.dx;
		}
		
		public Vector2 next(Vector2 point, int dist = 1)
		{
			// Vector2 is a struct passed by value, so only the returned copy carries the point,
			// which is the position before this call's advance.
			if (this.notSteep != 0)
			{
				point.x = this.x0;
				point.y = this.y0;
			}
			else
			{
				point.x = this.y0;
				point.y = this.x0;
			}
			// At the last point there is nothing to step, so i only moves past dx to end hasNext.
			if (this.i == this.dx)
			{
				this.i++;
			}
			else
			{
				int num = 0;
				// dist skips that many points per call but stops at dx, so the end point is still
				// returned.
				while (num < dist && this.i < this.dx)
				{
					while (!(this.e < 0))
					{
						this.y0 += this.sy;
						this.e -= this.dx << 1;
					}
					this.x0 += this.sx;
					this.e += this.dy << 1;
					this.i++;
					num++;
				}
			}
			return point;
		}
	}
}
