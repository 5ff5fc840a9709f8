/*
 * Keeps one static registry of scene things in a ThingMap, keyed by the id as a string. The add
 * factories create a player object, attach its data, register it and flag a depth re-sort. A later
 * sortDepth call turns that flag into render-queue values. eachThing drives the in-view updates
 * through a rotating index. Movement, jump, mount, skill and click handlers look the target up by
 * id and act only when it exists with the expected type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    class ThingUtil
    {
        /// <summary>
        /// isDepthSort is set by add and removeThing. It is cleared only by sortDepth after
        /// adjustDepth has run.
        /// </summary>
        public static bool isWatchStatue = false;

        public static bool isDepthSort = false;
        public static bool isMoveChage = false;
        public static ThingPlayer selectEntity = null;
        /// <summary>
        /// The registry shared by every method here. Ids are turned into strings with long.ToString
        /// before lookup, so every key must be that form of a long id.
        /// </summary>
        private static ThingMap _map = new ThingMap();
        /// <summary>
        /// Rotates through 0–12 and is passed to ThingMap.eachValue on each eachThing call.
        /// </summary>
        private static int each_index = 0;
        /// <summary>
        /// One list shared by all thingMove calls. It is cleared at the start of each call, so its
        /// contents only describe the most recent move.
        /// </summary>
        private static ArrayList move_paths = new ArrayList();

        private const string NAME_ROOT = "root";

        public static void add(ThingPlayer thing)
        {
            _map.add(thing);
            isDepthSort = true;
        }

        public static ThingMap getAllOtherThingPlayer()
        {
            return _map;
        }

        /// <summary>
        /// Repeated calls cost nothing until a thing is added or removed. Those calls set
        /// isDepthSort again.
        /// </summary>
        public static void sortDepth()
        {
            if (isDepthSort)
            {
                adjustDepth();
                isDepthSort = false;
            }
        }

        /// <summary>
        /// Numbers things in dictionary enumeration order, skipping EFFECT and EXIT kinds. Every
        /// child renderer of the avatar, except one named "root", gets queue 3000 + order*100. For
        /// example, the third counted thing gets 3300. Reading Renderer.material gives each
        /// renderer its own material instance.
        /// </summary>
        private static void adjustDepth()
        {
            Transform trans;
            int order = 0;
            foreach (KeyValuePair<string, ThingPlayer> kv in _map.things)
            {
                if (kv.Value.data.kind == AnKind.EFFECT || kv.Value.data.kind == AnKind.EXIT)
                {
                    continue;
                }
                // Incremented before the null check, so a counted thing without an avatar still
                // uses up an order number.
                order++;
                if (kv.Value != null && kv.Value.avatar != null)
                {
                    int numChild = kv.Value.avatar.transform.childCount;
                    for (int index = 0; index < numChild; index++)
                    {
                        trans = kv.Value.avatar.transform.GetChild(index);
                        if (trans.name == NAME_ROOT || trans.renderer == null)
                        {
                            continue;
                        }
                        trans.renderer.material.renderQueue = 3000 + order * 100;
                    }
                }
            }
        }

        public static void eachThing()
        {
            if (each_index >= 13)
            {
                each_index = 0;
            }
            // The callback is onUpdateInViewState. How ThingMap.eachValue uses each_index to pick
            // things is decided inside ThingMap.
            _map.eachValue(onUpdateInViewState, each_index);
            each_index++;
        }

        public static ArrayList filterList;

        public static void onUpdateInViewState(ThingPlayer thing)
        {
            // With no filter, every thing updates. Scene effects always update. Otherwise only
            // things whose roleId is in filterList update. IndexOf compares with Equals, so
            // entries must be boxed with the same type as roleId.
            if (filterList == null || filterList.Count == 0 || thing.data.category == "sceneEffect")
                thing.updateInView();
            else
            {
                if (filterList.IndexOf(thing.data.roleId) >= 0)
                    thing.updateInView();
            }
        }

        public static UserPlayer addUser(UsData data)
        {
            UserPlayer user = new UserPlayer();
            user.data = data;
            add(user);
            return user;
        }

        public static AnimalPlayer addAnimal(AnData data)
        {
            AnimalPlayer animal = new AnimalPlayer();
            animal.data = data;
            add(animal);
            return animal;
        }

        public static FlowerCarPlayer addFlowerCar(AnData data)
        {
            FlowerCarPlayer animal = new FlowerCarPlayer();
            animal.data = data;
            add(animal);
            return animal;
        }

        public static NpcPlayer addNpc(AnData data)
        {
            NpcPlayer npc = new NpcPlayer();
            npc.data = data;
            add(npc);
            return npc;
        }

        public static SceneEffect addEffect(ScData data)
        {
            SceneEffect eff = new SceneEffect();
            eff.data = data;
            add(eff);
            return eff;
        }

        public static JumpEffect addJumpEffect(ScData data)
        {
            JumpEffect eff = new JumpEffect();
            eff.data = data;
            add(eff);
            return eff;
        }

        public static ActivityEffect addActivityThing(ActivityData data)
        {
            ActivityEffect actEff = new ActivityEffect();
            actEff.data = data;
            add(actEff);
            return actEff;
        }

        public static Pet addPet(PetData data)
        {
            // An existing Pet with this roleId is reused and only its data is replaced; only a
            // newly created pet is registered. Either way, the owner, if present, gets CallOutPet.
            Pet pet = getThingById(data.roleId) as Pet;
            if (pet == null)
            {
                // Pets flagged self are created as MyPet, which SetWatchingStatue later looks for.
                if (!data.self)
                {
                    pet = new Pet();
                }
                else
                {
                    pet = new MyPet();
                }
                pet.data = data;
                UserPlayer main = getThingById(data.ownerId) as UserPlayer;
                if (main != null)
                {
                    main.CallOutPet(pet);
                }
                add(pet);
            }
            else
            {
                pet.data = data;
                UserPlayer main = getThingById(data.ownerId) as UserPlayer;
                if (main != null)
                {
                    main.CallOutPet(pet);
                }
            }
            return pet;
        }

        public static ExitEffect addExitEffect(ScData data)
        {
            ExitEffect eff = new ExitEffect();
            eff.data = data;
            add(eff);
            return eff;
        }

        public static SequenceThing addSquenceEffect(SquenceData data)
        {
            SequenceThing eff = new SequenceThing();
            eff.data = data;
            add(eff);
            return eff;
        }

        public static DropItemThing addDropThing(DropItemData data)
        {
            DropItemThing item = new DropItemThing();
            item.data = data;
            add(item);
            return item;
        }

        public static ThingPlayer addThing(ThingData data)
        {
            ThingPlayer item = new ThingPlayer();
            item.data = data;
            add(item);
            return item;
        }

        public static void removeThing(long id)
        {
            // An unknown id does nothing. Otherwise the thing is disposed before it leaves the
            // map, and the depth order is rebuilt on the next sortDepth.
            ThingPlayer tp = _map.get(id.ToString());
            if (tp != null)
            {
                isDepthSort = true;
                tp.dispose();
                remove(tp);
                tp = null;
            }
        }

        public static void jumpThing(long id, float px, float py)
        {
            AnimalPlayer npc = _map.get(id.ToString()) as AnimalPlayer;
            if (npc != null)
            {
                // Only AnimalPlayer things can jump; other kinds with this id are ignored.
                npc.jumpTo(px, py, 200, 1.0);
            }
        }

        public static void slideThing(long id, int px, int py)
        {
            // The slide is started through a DramaExeSlide whose data carries only thingId. This
            // method does not look the thing up in _map.
            DramaExeVO vo = new DramaExeVO();
            vo.thingId = id;
            DramaExeSlide slide = new DramaExeSlide();
            slide.data = vo;
            slide.start();
        }

        public static ThingPlayer getThingById(long id)
        {
            return _map.get(id.ToString());
        }

        public static UserPlayer getUserPlayerById(long id)
        {
            return _map.getUserPlayer(id.ToString());
        }

        public static void updateUserPet(long masterId, long petId)
        {
            UserPlayer user = _map.getUserPlayer(masterId.ToString());
            if (user != null)
            {
                // Zeroes both pet ids on the owner. No pet is removed from the map here.
                user.usData.petId = 0;
                user.callOut_pet_id = 0;
            }
        }

        public static Dictionary<string, ThingPlayer> things()
        {
            return _map.things;
        }

        public static void remove(ThingPlayer thing)
        {
            _map.remove(thing);
        }

        public static Dictionary<string, UserPlayer> playerDic()
        {
            return _map.playerDic;
        }

        /// <summary>
        /// pointArr must hold boxed Vector2 values and be non-empty, or the casts and index below
        /// throw.
        /// </summary>
        public static void thingMove(long roleId, ArrayList pointArr, int dir)
        {
            AnimalPlayer animal = _map.get(roleId.ToString()) as AnimalPlayer;
            if (animal == null)
            {
                return;
            }
            // A thing that is not visible or not fully initialized does not walk. It is snapped to
            // the last point of the path, its title and facing are updated, and the method
            // returns.
            if (!animal.inView || !animal.isInitComplete)
            {
                animal.data.px = (int)((Vector2)pointArr[pointArr.Count - 1]).x;
                animal.data.py = (int)((Vector2)pointArr[pointArr.Count - 1]).y;

                animal._currentPoint.x = animal.data.px;
                animal._currentPoint.y = animal.data.py;

                animal.setTitlePoint(animal.data.px, animal.data.py);
                animal.data.dir = dir;
                return;
            }
            move_paths.Clear();
            int index = -1;
            for (int i = 0; i < move_paths.Count; i++)
            {
                if (((Vector2)move_paths[i]).x == ((Vector2)pointArr[0]).x && ((Vector2)move_paths[i]).y == ((Vector2)pointArr[0]).y)
                {
                    index = i;
                    return;
                }
                else if (((Vector2)move_paths[i]).x == ((Vector2)pointArr[1]).x && ((Vector2)move_paths[i]).y == ((Vector2)pointArr[1]).y)
                {
                    pointArr.RemoveAt(0);
                    index = i;
                    return;
                }
            }
            if (move_paths.Count == 0 || index == -1)
            {
                // move_paths now holds pointArr's points. The same static list instance is what
                // gets handed to walking.
                move_paths.AddRange(pointArr);
            }
            else
            {
                int length = move_paths.Count;
                move_paths.RemoveRange(index, length - index);
                move_paths.AddRange(pointArr);
            }
            if (animal != null && animal.inView)
            {
                // Monsters skip changePath but still receive the path.
                if (!(animal.data.kind == AnKind.MONSTER))
                {
                    animal.changePath();
                }
                if (move_paths.Count > 0)
                {
                    animal.walking(move_paths);
                }
            }
            else
            {
                if (move_paths != null)
                {
                    if (move_paths.Count == 0)
                    {
                        return;
                    }
                    Vector2 point = (Vector2)(move_paths[move_paths.Count - 1]);
                    bool inError = true;
                    // Teleports to the path end only when the thing is standing still and
                    // SceneRange reports the end point in view. The thing argument of aboveRange
                    // is not read.
                    if (!animal.isMove() && aboveRange(animal, point))
                    {
                        if (animal.anData.boss == 1)
                        {
                            Debug.Log(animal.data.roleId + "," + move_paths[0] + "-" + point);
                        }
                        animal.clearWalkSteps();
                        animal.setTitlePoint((int)point.x, (int)point.y);
                    }
                    else
                    {
                    }
                }
            }
        }

        private static bool aboveRange(AnimalPlayer thing, Vector2 pixel)
        {
            return SceneRange.isInView(pixel.x, pixel.y);
        }

        /// <summary>
        /// Returns true when the click landed on a registered thing, even one MainWinUtil says
        /// cannot be selected, so the click counts as consumed. Returns false in multi mode, on a
        /// miss, or when the hit object's name is not a registered id.
        /// </summary>
        public static bool onMouseDown(Vector3 position)
        {
            if (FightConfig.useMulit)
                return false;
            Ray ray;
            RaycastHit hit;
            ray = Camera.main.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit))
            {
                GameObject target = hit.collider.gameObject;
                if (target != null)
                {
                    // The collider's GameObject name is used as the map key, so it must equal the
                    // thing's id string.
                    ThingPlayer target_player = _map.get(target.name);
                    if (target_player != null)
                    {
                        if (!MainWinUtil.canSelected(target_player.data))
                            return true;
                        if (target_player.data.kind == AnKind.NPC)
                            HookControl.Instance.Stop();

                        // 对dropitemthing单独做处理
                        if (target_player is DropItemThing)
                            ((target_player as DropItemThing)).onPickup(null);
                        else if (target_player.data.canSelect)
                            GlobalVar.player.clickThing(target_player);
                        return true;
                    }
                }
                return false;
            }

            return false;
        }


        public static void rideJumpMounts(long roleId, int mounts_cid)
        {
            UserPlayer user = getThingById(roleId) as UserPlayer;
            if (user != null)
            {
                // A positive cid first dismounts any current mount, then rides a new MountsData
                // whose cid and srcCid are both the cid string. Zero or a negative cid only
                // dismounts.
                if (mounts_cid > 0)
                {
                    MountsData vo = new MountsData();
                    vo.cid = mounts_cid.ToString();
                    vo.srcCid = mounts_cid.ToString();

                    if (user.usData.mountsData != null)
                    {
                        user.jumpDownMounts();
                    }

                    user.usData.mountsData = vo;
                    user.rideOnMounts(vo);
                }
                else
                {
                    user.jumpDownMounts();
                }
            }
        }

        //更新坐骑等级
        public static void upDataMountLvl(long roleId, int lvl)
        {
            UserPlayer user = getThingById(roleId) as UserPlayer;
            // Only updates users who currently have mount data.
            if (user != null && user.usData.mountsData != null)
            {
                user.usData.mountsData.lvl = lvl;
                user.loadMountsEffect(lvl);
            }
        }

        public static Vector3 getBodilySize(string cid)
        {
            // Reads the "bodily" config entry for cid. A missing entry gives the default box 0.8 ×
            // 1.8 × 0.8. Otherwise size.0–2 are parsed with float.Parse, which uses the current
            // culture and throws on a malformed string.
            Dictionary<string, object> dic = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("bodily"), cid) as Dictionary<string, object>;
            if (dic == null)
            {
                return new Vector3(0.8f, 1.8f, 0.8f);
            }
            return new Vector3(float.Parse(JsonUtil.getString(dic, "size.0")), float.Parse(JsonUtil.getString(dic, "size.1")), float.Parse(JsonUtil.getString(dic, "size.2")));
        }

        public static Vector3 getBodilyCenter(string cid)
        {
            Dictionary<string, object> dic = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("bodily"), cid) as Dictionary<string, object>;
            if (dic == null)
            {
                // The default centre height 0.9 is half the default size height 1.8.
                return new Vector3(0, 0.9f, 0);
            }
            if (dic.ContainsKey("center"))
            {
                return new Vector3(float.Parse(JsonUtil.getString(dic, "center.0")), float.Parse(JsonUtil.getString(dic, "center.1")), float.Parse(JsonUtil.getString(dic, "center.2")));
            }
            // Without "center", the centre is half the configured height. For example, size.1 of
            // "2.0" gives (0, 1, 0).
            return new Vector3(0, float.Parse(JsonUtil.getString(dic, "size.1")) / 2, 0);
        }

        public const int angle = -90;
        public static void cancelSkill(long id, int skillId, int flag)
        {
            AnimalPlayer animal = _map.get(id.ToString()) as AnimalPlayer;
            if (animal != null)
            {
                animal.cancelSkill(skillId, flag);
            }
        }

        public static void removeAll()
        {
            // Keys are collected first because removeThing changes the dictionary, which would
            // break a live foreach. Things of kind PLAYER are kept. Each key goes back through
            // long.Parse, so a non-numeric key would throw.
            List<String> keyList = new List<String>();
            foreach (KeyValuePair<String, ThingPlayer> kv in _map.thingDic)
            {
                if (kv.Key != null && kv.Value != null && kv.Value.data.kind != AnKind.PLAYER)
                {
                    keyList.Add(kv.Key);
                }
            }
            int len = keyList.Count;
            for (int i = 0; i < len; i++)
            {
                removeThing(long.Parse(keyList[i]));
            }
            keyList.Clear();
            keyList = null;
        }

        /// <summary>
        /// Empties the dictionaries without calling dispose on their things. isDepthSort and
        /// each_index keep their values.
        /// </summary>
        public static void clear()
        {
            _map.thingDic.Clear();
            _map.playerDic.Clear();

            if (filterList != null)
                filterList.Clear();
        }

        #region 石像相关用
        /// <summary>
        /// Applies to the local player's entry in playerDic, found by matching PlayerData's roleId,
        /// and to every MyPet in the map.
        /// </summary>
        public static void SetWatchingStatue()
        {
            foreach (ThingPlayer item in playerDic().Values)
            {
                if (item.data.roleId == PlayerData.getInstance().data.roleId)
                    item.SetWatchingStatue();
            }

            foreach (ThingPlayer item in things().Values)
            {
                if (item is MyPet)
                    item.SetWatchingStatue();
            }
        }
        #endregion
    }
}
