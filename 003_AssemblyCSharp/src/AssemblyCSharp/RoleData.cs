using Com.Game.Data;
using Com.Game.Module;
using Proto;
using Com.Game.Utils;
using Com.Game.Manager;
using Com.Game.Core;
using AssemblyCSharp.Games.Module.Data;
using UnityEngine;
using MiniJSON;

namespace AssemblyCSharp
{
    /// <summary>
    /// PlayerData.parsePlayerData builds one of these for the logged-in player.
    /// </summary>
    public class RoleData : UsData
    {
        public MoneyData moneyData = new MoneyData();

        public int chatScene;
        public bool vertigo = false;
    }
}
