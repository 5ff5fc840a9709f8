/*
 * Holds the static state shared by the fashion and title screens: caches filled by FashionProxy's
 * reply handlers, configs loaded on first use, and three highlight sprites created once and
 * reused. getTitleInfo builds a fresh TitleVo from the "label" config. updateBody and
 * updateSingleFashionVo keep the player's fashionList in step with pack updates.
 */
using Proto;
using System;
using Object = System.Object;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp	
{
	public class FashionUtil 
	{
		/// <summary>
		/// Keyed by fashion id as a string, matching the ToString keys FashionProxy uses.
		/// </summary>
		public static Dictionary<string, PackUpdateVO> fashionDic = new Dictionary<string, PackUpdateVO>();
		public static Dictionary<string, TitleVo> titleDic = new Dictionary<string, TitleVo>();
		public static Dictionary<int, int> fashionPro = new Dictionary<int, int>();
		public static Dictionary<int, int> titleProp = new Dictionary<int, int>();
		
		/// <summary>
		/// One-shot flag read and cleared by the title choose and drop handlers.
		/// </summary>
		public static bool REFRESH = false;
		
		private static Dictionary<string, object> _config;
		
		public static int depth = 0;

		/// <summary>
		/// These ids are left out of the built title list but may remain in titleDic.
		/// </summary>
		public static List<int> banTitles = new List<int> {
			1000055,
			1000056,
			1000059,
			1000060
		};

		public static Dictionary<int, EquipVO> preViewVo = new Dictionary<int, EquipVO>();

		public static UISprite lightBg;
		public static UISprite lightTitleBg;
		public static UISprite pinarelloBg;
		
		public static void setTitleDic(string key, TitleVo vo) {
			titleDic[key] = vo;
		}
		
		/// <summary>
		/// Created once, under the first parent given; later calls move the same sprite to the new
		/// parent and reset its position, so it shows on only one parent at a time.
		/// </summary>
		public static void showLightBg(GameObject parent, bool isShow, int z = 0) {
			if (lightBg == null) {
				lightBg = UICreate.createUISprite(parent, "cellSelect", 88, -55);
				lightBg.SetDimensions(170, 188);
			}
			lightBg.gameObject.transform.parent = parent.transform;
			lightBg.transform.localPosition = new Vector3(88, -55, z);
			lightBg.depth = 1;
			lightBg.gameObject.SetActive(isShow);
		}
		
		public static void showPinarelloBg(GameObject parent, bool isShow, int z = 0) {
			// The first call sets parent, depth and visibility inside the branch, and the lines
			// after the branch apply them again on every call.
			if (pinarelloBg == null) {
				pinarelloBg = UICreate.createUISprite(parent, "pinarello", 120, -65);
				pinarelloBg.SetDimensions(52, 47);
				pinarelloBg.gameObject.transform.parent = parent.transform;
				pinarelloBg.depth = 5;
				pinarelloBg.gameObject.SetActive(isShow);
			}
			pinarelloBg.gameObject.transform.parent = parent.transform;
			pinarelloBg.transform.localPosition = new Vector3(120, -65, z);
			pinarelloBg.depth = 5;
			pinarelloBg.gameObject.SetActive(isShow);
		}
		
		public static void showLightTitleBg(GameObject parent, bool isShow, int z = 0) {
			if (lightTitleBg == null) {
				lightTitleBg = UICreate.createUISprite(parent, "cellSelect", 121, -38);
				lightTitleBg.name = "lightTitleBg";
				lightTitleBg.SetDimensions(275, 76);
			}
			lightTitleBg.gameObject.transform.parent = parent.transform;
			lightTitleBg.transform.localPosition = new Vector3(121, -38, z);
			lightTitleBg.depth = 1;
			lightTitleBg.gameObject.SetActive(isShow);
		}
		
		public static ToolVO tipsVo;
		
		public static Dictionary<string, object> config
		{
			get
			{
				// Loaded on first access and cached; if the result is not a dictionary it stays
				// null and the load runs again on the next access.
				if (_config == null)
				{
					_config = ConfigManager.getInstance().getMiniJson("fashion") as Dictionary<string, object>;
				}
				return _config;
			}
		}
		
		private static Dictionary<string, object> _titleConfig;
		
		public static Dictionary<string, object> titleConfig
		{
			get
			{
				if (_titleConfig == null)
				{
					_titleConfig = ConfigManager.getInstance().getMiniJson("label") as Dictionary<string, object>;
				}
				return _titleConfig;
			}
		}
		
		public static void updateBody(UpdateVO vo)
		{
			int updateCount = vo.uList.Count;
			int i = 0;
			
			// ADD updates put each resolved item into fashionList. Any other type removes the part
			// of each item that resolves to an EquipVO.
			if (vo.type == UpdateConfig.ADD)
			{
				for (i = 0; i < updateCount; i++)
				{
					updateSingleFashionVo(vo.uList[i]);
				}
			} else {
				for (i = 0; i < updateCount; i++)
				{
					EquipVO tmpEquip = (EquipVO)PackListUtil.getInstance().getVoByPackUpdateVO(vo.uList[i]);
					if (tmpEquip != null)
					{
						if (PlayerData.getInstance().data.fashionList.ContainsKey(tmpEquip.part))
						{
							PlayerData.getInstance().data.fashionList.Remove(tmpEquip.part);
						}
					}
				}
			}
		}
		
		public static void updateSingleFashionVo(PackUpdateVO tmpPackVO)
		{
			EquipVO tmpEquipVO = (EquipVO)PackListUtil.getInstance().getVoByPackUpdateVO(tmpPackVO);
			if (tmpEquipVO != null)
			{
				PlayerData.getInstance().data.fashionList[tmpEquipVO.part] = tmpEquipVO;
			}
		}
		
		/// <summary>
		/// Each call returns a new TitleVo, so handlers that change it never touch the config. It
		/// returns null for an unknown id; missing fields keep their defaults, and "from" fills
		/// output.
		/// </summary>
		public static TitleVo getTitleInfo(int titleId) {
			TitleVo ret = new TitleVo();
			ret.id = titleId;
			Dictionary<string, object> titleCfg;
			if (FashionUtil.titleConfig.ContainsKey(ret.id.ToString())) {
				titleCfg = FashionUtil.titleConfig[ret.id.ToString()] as Dictionary<string, object>;
			} else {
				return null;
			}
			if (titleCfg.ContainsKey("desc")) {
				ret.desc = titleCfg["desc"].ToString();
			}
			if (titleCfg.ContainsKey("from")) {
				ret.output = titleCfg["from"].ToString();
			}
			if (titleCfg.ContainsKey("name")) {
				ret.name = titleCfg["name"].ToString();
			}
			return ret;
		}
	}
	
}
