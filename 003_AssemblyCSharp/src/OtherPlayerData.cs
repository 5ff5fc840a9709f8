/*
 * Static lookup settings for another player, read into requests and reset when the window closes.
 */
using UnityEngine;
using Proto;

public class OtherPlayerData
{
    public static long currentWantLookRoleID = 0;//当前查看的玩家id
    public static int lookType = 2;
    public static int op_Type = 0;
}
