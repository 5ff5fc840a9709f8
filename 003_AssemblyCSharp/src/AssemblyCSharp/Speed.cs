/*
 * Velocity of one animal moving from a start point to an end point. setPoint and the timeSpeed
 * setter run updateSpeed, which recomputes the angle, facing direction and x and y components;
 * update moves only the start point, so the components stay as they were. isArrive compares the
 * straight-line distance left with attackDistance.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class Speed
	{
		private double _distance;

		private double _radians;

		private int _direction;

		private double _xSpeed = 0;

		private double _ySpeed = 0;

		private Vector2 _startPoint;

		private Vector2 _endPoint;

		private static double SQRT_5 = Math.Sqrt(5);

		/// <summary>
		/// Evaluates to about 0.2974.
		/// </summary>
		public static double SPEED_BASE = 7 * SQRT_5 * 10 / 1000 * 0.95 * 1.6666  * 1.2;

		private AnimalPlayer animal;

		private double _speed = 5;

		private double _timeSpeed = 0;

		public int attackDistance = 5;

		private double _interval = 33;

		public Speed(AnimalPlayer animal)
		{
			this._startPoint = default(Vector2);
			this._endPoint = default(Vector2);
			this.animal = animal;
		}

		public double interval
		{
			set
			{
				this._interval = value;
			}
		}

		public double timeSpeed
		{
			get
			{
				return this._timeSpeed;
			}
			set
			{
				// Example: value 10 gives timeSpeed about 2.974 and speed about 99.1 (2.974 × 1000
				// / 30).
				this._timeSpeed = value * Speed.SPEED_BASE;
				this._speed = this._timeSpeed * 1000 / 30;
				this.updateSpeed();
			}
		}

		public double speed
		{
			get
			{
				return this._speed;
			}
			set
			{
				// Unlike timeSpeed, this doesn't run updateSpeed; xSpeed and ySpeed change only at
				// the next setPoint or timeSpeed set.
				this._speed = value;
			}
		}

		public double xSpeed
		{
			get
			{
				return this._xSpeed;
			}
			set
			{
				this._xSpeed = value;
			}
		}

		public double ySpeed
		{
			get
			{
				return this._ySpeed;
			}
			set
			{
				this._ySpeed = value;
			}
		}

		public void setPoint(double x1, double y1, double x2, double y2)
		{
			this._startPoint.x = (float)x1;
			this._startPoint.y = (float)y1;
			this._endPoint.x = (float)x2;
			this._endPoint.y = (float)y2;
			this.updateSpeed();
		}

		public bool isArrive
		{
			get
			{
				// Strict: at exactly attackDistance the animal hasn't arrived.
				return distance < attackDistance;
			}
		}

		public void update(double x, double y)
		{
			this._startPoint.x = (float)x;
			this._startPoint.y = (float)y;
		}

		public void updateSpeed()
		{
			this._radians = MathUtil.getRadiansByPoint(this._startPoint, this._endPoint);
			// Equal points give no heading, so the previous direction is kept.
			bool flag = this._startPoint == this._endPoint;
			if (!flag)
			{
				this._direction = MapConfig.getDirectionByRadians(this._radians);
			}
			this._xSpeed = this._speed * Math.Cos(this._radians);
			this._ySpeed = this._speed * Math.Sin(this._radians);
			// Mounted players have both components multiplied by the mount's speed; the direction
			// is unaffected.
			UserPlayer userPlayer = this.animal as UserPlayer;
			if (userPlayer != null && userPlayer.usData.mountsData != null)
			{
				this._xSpeed *= userPlayer.usData.mountsData.speed;
				this._ySpeed *= userPlayer.usData.mountsData.speed;
			}
		}

		public double radians
		{
			get
			{
				return this._radians;
			}
		}

		public double distance
		{
			get
			{
				return Vector2.Distance(this._endPoint, this._startPoint);
			}
		}

		public int direction
		{
			get
			{
				return this._direction;
			}
		}

		public Vector2 endPoint
		{
			get
			{
				return this._endPoint;
			}
		}
	}
}
