/*
 * Cache of parsed MapData keyed by mapId, held by one instance that getInstace creates lazily.
 * Adding a map with an existing id replaces the earlier entry, and an unknown id returns null.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// 地图数据缓存
	/// </summary>
	internal class MapResource
	{
		private  static MapResource _instance;

		private Dictionary<int,MapData> _mapDataDic = new Dictionary<int, MapData>();
		
		public static MapResource getInstace()
		{
			if (_instance == null)
			{
				_instance = (new MapResource());
			}
			return _instance;
		}
		
		public MapData getMapData(int mapId)
		{
		    if (_mapDataDic.ContainsKey(mapId))
			{
				return _mapDataDic[mapId];
			}
			return null;
		}
		
		public void addMapData(MapData mapData)
		{
			_mapDataDic[mapData.mapId] = mapData;
		}
	}
}
