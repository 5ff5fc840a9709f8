/*
 * Registry of the scene's things keyed by roleId as a string, with UserPlayer instances also kept
 * in playerDic and both counts tracked. add replaces and disposes any entry under the id, while
 * remove only drops entries and leaves disposal to the caller. eachValue spreads work: players are
 * visited on every call, other things only when roleId % 13 equals the index. The change methods
 * rekey a thing after its roleId changes.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
    class ThingMap
    {
        public Dictionary<string, ThingPlayer> thingDic;
        public Dictionary<string, UserPlayer> playerDic;
        private int length;
        private int userLength;

        public ThingMap()
        {
            this.thingDic = new Dictionary<string, ThingPlayer>();
            this.playerDic = new Dictionary<string, UserPlayer>();
        }

        public delegate void eachFun(ThingPlayer thing);
        /// <summary>
        /// Calling with each_index 0 to 12 in turn visits each non-player once, e.g. roleId 27 at
        /// index 1; func must not add or remove things, since changing thingDic during foreach
        /// throws.
        /// </summary>
        public void eachValue(eachFun func,int each_index)
        {
            foreach (KeyValuePair<string, ThingPlayer> kv in this.thingDic)
            {
                if (kv.Value.data.kind == AnKind.PLAYER)
                {
                    func(kv.Value);
                }
                else if (kv.Value.data.roleId%13==each_index)
                {
                    func(kv.Value);
                }
            }
        }

        public ThingPlayer get(string id)
        {
            ThingPlayer tp;
            if (thingDic.TryGetValue(id, out tp))
            {
                return tp;
            }
            return null;
        }

        public UserPlayer getUserPlayer(string id)
        {
            UserPlayer up;
            if (playerDic.TryGetValue(id, out up))
            {
                return up;
            }
            return null;
        }

        public void add(ThingPlayer thing)
        {
            string id = thing.data.roleId.ToString();

            // A replaced entry is disposed and length drops so the increment below leaves it
            // unchanged; adding the same object twice disposes it before storing it again, and a
            // null entry is overwritten without dispose.
            if (this.thingDic.ContainsKey(id) && this.thingDic[id] != null)
            {
                this.thingDic[id].dispose();
                this.length--;
            }

            if (thing is UserPlayer)
            {
                this.playerDic[id] = thing as UserPlayer;
                this.userLength++;
            }
            this.thingDic[id] = thing;
            this.length++;
        }

        public void remove(ThingPlayer thing)
        {
            string id = thing.data.roleId.ToString();
            // Removal is by id, so whatever is stored under this roleId goes; an unknown id is a
            // no-op.
            if (!this.thingDic.ContainsKey(id))
                return;
            this.thingDic.Remove(id);

            if (thing is UserPlayer)
            {
                this.playerDic.Remove(id);
                this.userLength--;
            }
            this.length--;
        }

        public Dictionary<string, ThingPlayer> things
        {
            // Returns the live dictionary, not a copy.
            get { return this.thingDic; }
        }

        public void changePlayerId(long oldId, long newId)
        {
            ThingPlayer up = get(oldId.ToString());
            
            if (up != null)
            {
                up.data.roleId = newId;
                up.avatar.name = newId.ToString();
                this.thingDic.Remove(oldId.ToString());
                // A different thing already under newId is dropped from the map without dispose.
                if (this.thingDic.ContainsKey(newId.ToString()))
                {
                    this.thingDic.Remove(newId.ToString());

                }
                this.thingDic.Add(newId.ToString(), up);
                // roleId already holds newId here, so the old key is taken from oldId.
                if (this.playerDic.Remove(oldId.ToString()))
                {
                    this.playerDic[newId.ToString()] = up as UserPlayer;
                }

                // In scene 30102 the new id is also recorded as FactionFightingUtil.otherRobotId.
                if (PlayerData.getInstance().data.sceneId == 30102)
                {
                    FactionFightingUtil.otherRobotId = newId;
                }
            }
        }

        public void changePetId(long oldId, long newId, long masterId)
        {
            // The hard casts throw if the entry is not a Pet or the master is not a UserPlayer; a
            // missing master leaves owner as is, and playerDic is not touched.
            Pet up = (Pet)get(oldId.ToString());
            UserPlayer pet = (UserPlayer)get(masterId.ToString());
            if (up != null)
            {
                up.data.roleId = newId;
                if (pet != null) up.owner = pet;
                up.avatar.name = newId.ToString();
                this.thingDic.Remove(oldId.ToString());
                if (this.thingDic.ContainsKey(newId.ToString()))
                {
                    this.thingDic.Remove(newId.ToString());

                }
                this.thingDic.Add(newId.ToString(), up);
            }
        }
    }
}
