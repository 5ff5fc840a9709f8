/*
 * The local role's data: UsData plus a money record, chat scene and vertigo flag.
 */
using Proto;
using UnityEngine;
using MiniJSON;

namespace AssemblyCSharp
{
    public class RoleData : UsData
    {
        public MoneyData moneyData = new MoneyData();

        public int chatScene;
        public bool vertigo = false;
    }
}
