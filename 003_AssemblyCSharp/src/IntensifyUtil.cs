/*
 * Computes a combat-power score for one piece of equipment, and maps stat keys or indices to
 * localized labels. GetForce builds intensifyProArray on first use and reads refine rows from the
 * intensify config. It adds stat bonuses from refining, superInfo, washing and jewels into one
 * per-stat dictionary through ReCalculatePro. A weighted formula then combines those bonuses with
 * the item's own stats. GetPropertyNameByPart and GetPropertyType sort equipment parts into attack
 * or defence using ToolUtil.AttackEquip.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;

	public class IntensifyUtil
{
	public IntensifyUtil ()
	{
	}

	/// <summary>
	/// Twelve stat-key groups, one per equipment part, read at index part minus one. It stays null
	/// until initIntensifyProArray runs.
	/// </summary>
	public static List<List<string>> intensifyProArray;
	public static void initIntensifyProArray(){
		// The list is built only on the first call; later calls keep the existing list.
		if(intensifyProArray==null){
			intensifyProArray = new List<List<string>>();
			List<string> pro = new List<string>();
			pro.Add("defence");
			intensifyProArray.Add(pro);

			pro = new List<string>();
			pro.Add("defence");
			pro.Add("health");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("defence");
			pro.Add("health");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("health");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("health");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("defence");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);

			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);

			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);

			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);
			
			pro = new List<string>();
			pro.Add("attack");
			intensifyProArray.Add(pro);
		}	
	}

	/// <summary>
	/// Returns the localized label for a stat key; any key not listed falls through and returns an
	/// empty string.
	/// </summary>
	public static string switchProStringToName(string pro){
		string str = "";
		switch (pro)
		{
		case "attack":
			str = LanUtil.getValue("100510");
			break;
		case "defence":
			str = LanUtil.getValue("100511");
			break;
		case "health":
			str = LanUtil.getValue("100512");
				break;
			case "crit":
				str = LanUtil.getValue("100513");
			break;
			case "toughness":
				str = LanUtil.getValue("100514");
			break;
			case "hit":
				str = LanUtil.getValue("100515");
			break;
			case "dodge":
				str = LanUtil.getValue("100516");
			break;
			case "magic":
				str = LanUtil.getValue("100551");
			break;
			case "damage":
				str = LanUtil.getValue("100586");
			break;
			case "reduction":
				str = LanUtil.getValue("100587");
			break;
		}
		return str;
	}

	/// <summary>
	/// Uses the same index order as the int ReCalculatePro: 0 attack, 1 health, 2 defence, 3 crit,
	/// 4 hit, 5 dodge, 6 toughness, 7 magic. Indices outside 0 to 7 return an empty string.
	/// </summary>
	public static string switchProStringToName(int pro){
		string str = "";
		switch (pro)
		{
		case 0:
				str = LanUtil.getValue("100510");
				break;

		case 1:
				str = LanUtil.getValue("100512");
			break;
		case 2:
				str = LanUtil.getValue("100511");
			break;
		case 3:
				str = LanUtil.getValue("100513");
			break;
		case 4:
				str = LanUtil.getValue("100515");
			break;
		case 5:
				str = LanUtil.getValue("100516");
			break;
		case 6:
				str = LanUtil.getValue("100514");
			break;
		case 7:
				str = LanUtil.getValue("100551");
			break;
		}
		return str;
	}

	/// <summary>
	/// Adds num to the stat picked by index, in the same order as the int switchProStringToName.
	/// The dictionary must already hold the key, or the indexer read throws KeyNotFoundException.
	/// Indices outside 0 to 7 leave it unchanged.
	/// </summary>
	private static void ReCalculatePro(Dictionary<string,int> dic, int pro,int num)
	{
		switch (pro)
		{
		case 0:
			dic["attack"]=dic["attack"]+num;
			break;
		case 1:				
			dic["health"]=dic["health"]+num;
			break;
		case 2:				
			dic["defence"]=dic["defence"]+num;
			break;
		case 3:
			dic["crit"]=dic["crit"]+num;
			break;
		case 4:
			dic["hit"]=dic["hit"]+num;
			break;
		case 5:
			dic["dodge"]=dic["dodge"]+num;
			break;
		case 6:
			dic["toughness"]=dic["toughness"]+num;
			break;
		case 7:
			dic["magic"]=dic["magic"]+num;
			break;
		}

	}

	/// <summary>
	/// Keys outside these eight, such as "damage" or "reduction", leave the dictionary unchanged.
	/// </summary>
	public static void ReCalculatePro(Dictionary<string,int> dic, string pro,int num)
	{
		switch (pro)
		{
		case "attack":
			dic["attack"]=dic["attack"]+num;
			break;
		case "health":				
			dic["health"]=dic["health"]+num;
			break;
		case "defence":				
			dic["defence"]=dic["defence"]+num;
			break;
		case "crit":
			dic["crit"]=dic["crit"]+num;
			break;
		case "hit":
			dic["hit"]=dic["hit"]+num;
			break;
		case "dodge":
			dic["dodge"]=dic["dodge"]+num;
			break;
		case "toughness":
			dic["toughness"]=dic["toughness"]+num;
			break;
		case "magic":
			dic["magic"]=dic["magic"]+num;
			break;
		}
	}

	//装备洗练属性类型
	public static string GetPropertyNameByPart(int part)
	{
		// A part counts as defence unless it appears in ToolUtil.AttackEquip.
		string pro="defence";
		for (int i = 0; i < ToolUtil.AttackEquip.Length; i++) {
			if(part==ToolUtil.AttackEquip[i]){
				pro="attack";
				break;
			}
		}
		return pro;
	}

	/// <summary>
	/// Returns 0 for defence parts and 1 for attack parts.
	/// </summary>
	public static int GetPropertyType(string id){
		int part = ToolUtil.getEquipsPart (id);
		if (GetPropertyNameByPart (part) == "defence")
			return 0;
		else
			return 1;
	}

	public static double GetForce(ToolVO vo)
	{
		if(vo==null)
			return 0;
		
		double tmp = 0;
		
		// The cast result is used without a null check, so callers must pass an EquipVO here.
		EquipVO equipVO = vo as EquipVO;
		// All eight keys start at zero, so every ReCalculatePro read finds its key.
		Dictionary<string,int> proChange = new Dictionary<string, int> {{ "attack", 0 }, {"health", 0}, {"defence",0},{"crit",0},{"hit",0},{"dodge",0},{"toughness",0},{"magic",0}};
		
		Dictionary<string,object> intensifyConfig = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"1") as Dictionary<string,object>;
		initIntensifyProArray();
		// Every refine_result row is scanned, and only rows whose equip_part equals the item's
		// part are applied.
		int num = (JsonUtil.getMiniObject(intensifyConfig,"refine_result") as List<object>).Count;
		for (int i = 0; i < num; i++) {
			if(JsonUtil.getInt(intensifyConfig,"refine_result."+i+".equip_part")==equipVO.part){
				
				Dictionary<string,object> dic = JsonUtil.getMiniObject(intensifyConfig,"refine_result."+i) as Dictionary<string,object>;
				// The list is indexed by part minus one, so parts must run from 1 to 12, matching
				// the twelve groups built in initIntensifyProArray.
				List<string> pros = intensifyProArray[equipVO.part-1];
				
				for (int j = 0; j < pros.Count; j++) {
					
					int currPro =0;
					// At level 0 both values stay 0. At level n, entries ".0" and ".1" of row n-1
					// are read, and the bonus is their absolute difference; for example, 30 and 45
					// add 15.
					if(equipVO.intensifyLevel!=0){
						currPro = JsonUtil.getInt(dic,pros[j]+"."+(equipVO.intensifyLevel-1)+".0");
					}else currPro = 0;
					int nextPro =0;
					if(equipVO.intensifyLevel!=0)
					{
						nextPro = JsonUtil.getInt(dic,pros[j]+"."+(equipVO.intensifyLevel-1)+".1");

					}else nextPro = 0;
					
					// A zero difference stops the rest of this part's stat group; it does not just
					// skip this stat.
					if(DataUtils.absInt(currPro-nextPro)==0)	break;
					ReCalculatePro(proChange,pros[j],DataUtils.absInt(currPro-nextPro));
				}
			}
		}
		
		// superInfo counts only when its first entry's currPro is nonzero; then every entry is
		// added.
		if(equipVO.superInfo.Count>0&&equipVO.superInfo[0].currPro!=0)
		{
			for (int i = 0; i < equipVO.superInfo.Count; i++) {
				EquipWashGroupVO vo1=equipVO.superInfo[i];
				ReCalculatePro(proChange,vo1.attribute_type,vo1.currPro);	
			}
		}
		
		if(equipVO.isWashed()){					
			for (int i = 0; i < equipVO.washInfo.currWashInfo.Count; i++) {
				EquipWashGroupVO vo1=equipVO.washInfo.currWashInfo[i];
				ReCalculatePro(proChange,vo1.attribute_type,vo1.currPro);				
			}
		}
		
		// Each proList entry of a jewel is read as a pair of stat key and value.
		if(equipVO.jewel_list.Count>0)
		{
			for (int i = 0; i < equipVO.jewel_list.Count; i++) {
				ToolVO bsVo = MoreUtil.getVoById(equipVO.jewel_list[i].obj_id.ToString());
				for (int j = 0; j < bsVo.proList.Count; j++) {						
					List<object> tmp2 = bsVo.proList[j] as List<object>;
					ReCalculatePro(proChange,tmp2[0].ToString(),Convert.ToInt32(tmp2[1]));	
				}
			}
		}

		// An obj_id of 0 means no special jewel is attached.
		if(equipVO.specialJewel.obj_id!=0)
		{
			ToolVO bsVo = MoreUtil.getVoById(equipVO.specialJewel.obj_id.ToString());
			for (int j = 0; j < bsVo.proList.Count; j++) {						
				List<object> tmp2 = bsVo.proList[j] as List<object>;
				ReCalculatePro(proChange,tmp2[0].ToString(),Convert.ToInt32(tmp2[1]));	
			}
		}

		//计算战斗力
		tmp += (0.5f - (float)(equipVO.luckValue)/18)*(equipVO.attack_min+proChange["attack"]-(equipVO.attack_max+proChange["attack"]))+equipVO.attack_max+proChange["attack"];
		// Defence uses the mean of min and max. Health is weighted 1/50 and magic 1/100.
		tmp += (equipVO.defence_min+proChange["defence"]+(equipVO.defence_max+proChange["defence"]))/2 + (equipVO.hp+proChange["health"]) / 50f + (equipVO.magic+proChange["magic"]) / 100f;
		// Hit and dodge count double; crit and toughness count once.
		tmp += (equipVO.hit+proChange["hit"]) * 2 + (equipVO.dodge+proChange["dodge"]) * 2 + equipVO.crit+proChange["crit"] + equipVO.toughness+proChange["toughness"];
		
		tmp *= 2;
		return tmp;
	}
}
