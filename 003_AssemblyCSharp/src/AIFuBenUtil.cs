/*
 * Static helpers for the same dungeon feature. They open its windows through menuOpen
 * notifications, test scene ids against a fixed list, build dungeon ids, and format score, rank
 * and time text. Several helpers read the AIFuBenData singleton, so their output reflects whatever
 * the proxy last stored there. The language strings are looked up once, when the class is first
 * initialized.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using PureMVC.Patterns;
using System.Text;

public class AIFuBenUtil
{
	public static List<int> AI_FUBEN_LIST = new List<int> (){
		29110,29120,29130,29140,29150,29160,29170,29180,
		29210,29220,29230,29240,29250,29260,29270,29280,
		29310,29320,29330,29340,29350,29360,29370,29380,
		29410,29420,29430,29440,29450,29460,29470,29480,
		29510,29520,29530,29540,29550,29560,29570,29580,
		29610,29620,29630,29640,29650,29660,29670,29680,
		29710,29720,29730,29740,29750,29760,29770,29780,
		28100,28200,28300,28400,28500,28600,28700};
	private static string[] modelStrArr = new string[4]{LanUtil.getValue("105304"),LanUtil.getValue("105305"),LanUtil.getValue("105306"),LanUtil.getValue("105307")};
	private static string myScore = LanUtil.getValue("105308");
	private static string myRank = LanUtil.getValue("105309");
	public static void openAIFuBen()
	{
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("aiFuBen",0,0,null));
	}
	public static void openAIFuBenRank(bool isSingle)
	{
		// The rank-data request goes out before the window opens; isSingle true sends 0 and false
		// sends 1.
		AppFacade.getInstance().SendNotification("S_AIFUBEN_RANKDATA",isSingle?0:1);
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("aiFuBenRank",0,0,null));
	}
	public static void openAIFuBenTeam(int model = 0)
	{
		// int.Parse throws if fubenID is null or not numeric.
		FuBenTeamWindow.selectedId = int.Parse( AIFuBenData.getInstance().fubenID);
		FuBenTeamWindow.grade = model;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenTeam",0,0,null));
	}
	public static bool isAiFuBen(int sceneId)
	{
		// This is a linear search over the fixed list.
		return AI_FUBEN_LIST.IndexOf(sceneId) != -1;
	}
	public static string getFuBenId(int model)
	{
		// A model of -1 is treated as model 0.
		if(model==-1)
		{
			model = 0;
		}
		// The parts are "29", the stored index, 4 plus model and "0"; for example, index 3 and
		// model 1 give "29", "3", "5", "0".
		return LanUtil.StringProfile(new string[]{"29",AIFuBenData.getInstance().index.ToString(),(4 + model).ToString(),"0"});
	}
	public static string getModelStr(int index)
	{
		// A negative index yields an empty string, and anything above 3 is clamped to the last
		// entry.
		if(index<0)
		{
			return "";
		}
		if(index>3)
		{
			index = 3;
		}
		return modelStrArr[index];
	}
	public static string formateTime(int time)
	{
		// For 125 seconds, min is 2 and the remainder is 5, giving "02:05". Minutes of 100 or more
		// print with three digits, since there is no hour part.
		int min = time / 60;
		StringBuilder builder = new StringBuilder();
		if (min < 10) {
			builder.Append ("0");
		}
		builder.Append (min);
		builder.Append (":");
		min = time - (min * 60);
		if (min < 10) {
			builder.Append ("0");
		}
		builder.Append (min);
		return builder.ToString();
	}
	public static string getSocreTxt(int time,int index)
	{
		// A zero time or a negative index shows the 105310 text in place of a score.
		if (time == 0 || index<0) {
			return LanUtil.StringProfile (new string[]{myScore,LanUtil.getValue("105310")});
		}
		// For stored index 7, the raw time number is shown instead of the mm:ss form.
		if (AIFuBenData.getInstance().index == 7) {
			return LanUtil.StringProfile (new string[]{myScore,time+"", " - ", getModelStr(index)});
		}
		return LanUtil.StringProfile (new string[]{myScore,AIFuBenUtil.formateTime(time), " - ", getModelStr(index)});
	}
	public static string getCurrRankTxt(int rank)
	{
		return LanUtil.StringProfile (new string[]{myRank,rank+""});
	}
}
