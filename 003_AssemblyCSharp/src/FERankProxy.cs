/*
 * On creation, takes the default connection and listens for message 80400365. A reply with error
 * code 0 rebuilds FactionExpressUtil.lastRankList and then opens factionExpressRankWindow, whose
 * view reads that list.
 */
using PureMVC.Patterns;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FERankProxy : Proxy
{
	public static string NAME = "FERankProxy";

	private IConnection connection;
	
	public FERankProxy():base(NAME)
	{
		connection = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("80400365", OnOpenFactionExpressRankWindow);
    }

    private void OnOpenFactionExpressRankWindow(object obj)
    {
        ByteCode bc = obj as ByteCode;
        // A nonzero error code leaves the list as it was and opens no window.
        if (bc.getErrorCode() == 0)
        {
            Proto80400365 pv = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400365)) as Proto80400365;
            
            // The list is cleared first so rows from an earlier reply do not remain.
            FactionExpressUtil.lastRankList.Clear();
            for (int i = 0, j = pv.rank_set.Count; i < j; i++)
            {
                FubenRankVo fubenRankVo = new FubenRankVo();
                fubenRankVo.index = pv.rank_set[i].item_rank;
                fubenRankVo.name = pv.rank_set[i].item_name;
                fubenRankVo.px = pv.rank_set[i].pixel_x;
                fubenRankVo.py = pv.rank_set[i].pixel_y;

                FactionExpressUtil.lastRankList.Add(fubenRankVo);
            }

            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("factionExpressRankWindow", 0));
        }
    }
}
