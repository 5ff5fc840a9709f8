using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Map of the current scene. The map of scene sNNN is cut into slices of MapConfig.sliceWidth x
	/// sliceHeight (maps/sNNN/sNNN_row_col.jpg); the slices that cover the view around the focus point
	/// are kept in slices. The parent GameObject is the map layer that MapMove shakes.
	/// </summary>
	public class MapDraw
	{
		public GameObject parent;

		/// <summary>
		/// Extra margin around the view, in map units, whose slices are kept as well.
		/// </summary>
		public int _VIEWOFFST = 0;

		public string sceneId;

		/// <summary>
		/// Small whole-map image of the scene (loadMiniMap).
		/// </summary>
		public string miniMapUrl;

		/// <summary>
		/// Slice file names that cover the view now; empty while the map is shielded.
		/// </summary>
		public List<string> slices = new List<string>();

		public bool isShield;

		private float viewX;
		private float viewY;
		private bool allMap;

		public void change(string sceneId)
		{
			this.sceneId = sceneId;
			clear();
		}

		public void clear()
		{
			slices.Clear();
			miniMapUrl = null;
			allMap = false;
		}

		private int sceneSrc()
		{
			return MapUtil.getSceneSrc(int.Parse(sceneId));
		}

		public void loadMiniMap()
		{
			int src = sceneSrc();
			miniMapUrl = UrlManager.GetMapPath("s" + src, "s" + src + "_s.jpg");
		}

		/// <summary>
		/// Applies the "shield map" setting.
		/// </summary>
		public void filterMap()
		{
			isShield = SettingData.getInstance().VoData.isShieldMap;
			drawNow();
		}

		public void fluencyMap()
		{
			filterMap();
		}

		/// <summary>
		/// x, y is the top-left corner of the view on the map (GameWorld.setViewCenter).
		/// </summary>
		public void setViewCenter(float x, float y)
		{
			viewX = x;
			viewY = y;
			allMap = false;
			drawNow();
		}

		/// <summary>
		/// Keeps every slice of the map, for camera moves that cross the whole scene.
		/// </summary>
		public void showAllMap()
		{
			allMap = true;
			drawNow();
		}

		public void drawNow()
		{
			slices.Clear();
			if (isShield || sceneId == null || !MapConfig.isInitMap) return;
			int colMin = 0, rowMin = 0, colMax = MapConfig.imageCol - 1, rowMax = MapConfig.imageRow - 1;
			if (!allMap)
			{
				colMin = Math.Max(0, (int)((viewX - _VIEWOFFST) / MapConfig.sliceWidth));
				rowMin = Math.Max(0, (int)((viewY - _VIEWOFFST) / MapConfig.sliceHeight));
				colMax = Math.Min(colMax, (int)((viewX + MapConfig.M_width + _VIEWOFFST) / MapConfig.sliceWidth));
				rowMax = Math.Min(rowMax, (int)((viewY + MapConfig.M_height + _VIEWOFFST) / MapConfig.sliceHeight));
			}
			int src = sceneSrc();
			for (int row = rowMin; row <= rowMax; row++)
			{
				for (int col = colMin; col <= colMax; col++)
				{
					slices.Add("s" + src + "_" + row + "_" + col + ".jpg");
				}
			}
		}
	}
}
