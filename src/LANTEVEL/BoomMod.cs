/*
 * Registers the contents of an embedded asset bundle with the game's content tables and defines
 * one faction's units in code. Load drives everything. It calls RegisterContent, which applies
 * Harmony patches, loads the bundle, registers each weapon, prop, move and unit body by GUID,
 * merges sound banks and builds a first set of derived moves. Load then builds more moves from a
 * copy of "Halfling_Jump", fills pairs with voice bundles, registers the bundle's factions, builds
 * BDic, and finally calls BuildRoster. BuildRoster creates ten blueprints through BuildUnit, with
 * two riders coming from BuildRider, and then sorts the faction by force cost. The other static
 * Edit hooks and CodeAfterSpawn are entry points, and TeamColorRefresh is a component that
 * RegisterContent attaches to every registered prop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using UnityEngine;
using BepInEx.Configuration;
using UnityEngine.AI;
using FhpSLib;
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using Steamworks;
using UnityEngine.Events;
using Landfall.TABS;
using BepInEx.Bootstrap;
using HarmonyLib;
using Landfall.TABS.Weather;
using mattmc3.dotmore.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using FhpSLib.BlockUtils;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using DM;
using SLMA;
using Landfall.TABS.AI.Components;
using Landfall.TABS.UnitEditor;
using Landfall.TABS.AI;
using Landfall.TABS.AI.Components.Modifiers;
using com.rlabrecque.steamworks.net;
using FhpSLib.Skins;
using UnityEngine.UI;
using FhpSLib.Voice;
using TFBGames;
using NetsurferSoundManager;
using Landfall.TABS.Workshop;
using UnityEngine.Assertions.Must;
using Landfall.TABS.UnitBase;
using Landfall.TABS.AI.Senses;
using Landfall.TABS.Projectile;
using System.Data;
using System.Security.AccessControl;
using FhpSLib.SoundUtils;
using SLMA.UPool;

namespace LANTEVEL
{
    /// <summary>
    /// Static entry points and unit definitions for the Boom add-on. Load is the load step; it
    /// has to run before BuildUnit or BuildRider, because those read pairs and BDic, which it fills.
    /// </summary>
    public static class BoomMod
    {
        //设置Mod名称
        public static string modname = "Boom";

        //设置Mod作者
        public static string modder = "NorriRo";
        /// <summary>
        /// Written only by EditUnit. It becomes "null" for a name that reduces to exactly "null"
        /// once every "Props-" is removed, and "blueprints" for any name without "Props-". Any
        /// other "Props-" name leaves the previous value in place.
        /// </summary>
        static string com;

        //创建列表--武器排序
        public static List<GameObject> weapons = new List<GameObject>();

        //创建数组--随机名称
        static string[] Fan;

        /// <summary>
        /// Maps a VoiceBundle's object name to the bundle. It stays null until Load runs. BuildUnit
        /// and BuildRider index it with fixed names such as "UNIT_SECRET_CUPID_VoiceBundle", so a
        /// name absent from the loaded set makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, VoiceBundle> pairs;

        /// <summary>
        /// BuildUnit and BuildRider read this index as BDic.keys[category][name], using the
        /// categories "bases", "weapons", "projectiles", "moves" and "clothes". It is null until
        /// Load creates it, which happens after every copied move exists and just before
        /// BuildRoster asks for entries such as "Boom:丢人".
        /// </summary>
        public static AssetIndex BDic;

        /// <summary>
        /// 游戏载入当前Mod前执行一次
        /// </summary>
        /// <param name="unit">此单位为预制体,名称为固定前缀"Props-"+"预制体名称"(若预制体名称为"null"则不触发EditUnit)</param>
        public static void EditUnit(UnitBlueprint unit, DM.LandfallContentDatabase db)
        {
            // The test uses Contains, not StartsWith, so "Props-" anywhere in the name selects
            // this branch. Replace then strips every occurrence: both "Props-null" and
            // "nullProps-" reduce to "null" and set com to "null".
            if (unit.name.Contains("Props-"))
            {
                if (unit.name.Replace("Props-", "") == "null")
                {
                    com = "null";
                    return;
                }
            }
            else
            {
                // Only names without "Props-" reach this branch. For example, "Knight" sets com to
                // "blueprints", while "Props-Hat" matches neither branch and leaves com unchanged.
                com = "blueprints";
            }
        }
        /// <summary>
        /// 游戏生成饰品时执行，可更改scale
        /// </summary>
        /// <param name="cloth">饰品预制体</param>
        /// <param name="item">饰品类</param>
        /// <param name="data">该饰品要应用的参数数据(通常为cloth内部组件)</param>
        /// <param name="unit">饰品要添加的单位</param>
        /// <param name="index">在单位中的索引值</param>
        public static void EditClothes(GameObject cloth, CharacterItem item, PropItemData data, Unit unit, int index, DM.LandfallContentDatabase db)
        {

        }

        /// <summary>
        /// 单位发射前执行一次
        /// </summary>
        /// <param name="proj">发射物</param>
        /// <param name="projhit">发射物组件</param>
        /// <param name="unit">发射单位</param>
        public static void EditProjectiles(GameObject proj, ProjectileHit projhit, Unit unit, DM.LandfallContentDatabase db)
        {

        }

        /// <summary>
        /// 单位使用战斗招式时执行一次
        /// </summary>
        /// <param name="move">战斗招式</param>
        /// <param name="index">战斗招式栏的数值</param>
        /// <param name="unit">使用单位</param>
        public static void EditCombatMoves(GameObject move, int index, Unit unit, DM.LandfallContentDatabase db)
        {

        }

        /// <summary>
        /// 敌人单位生成后执行一次
        /// </summary>
        public static void CodeAfterSpawn(Unit unit, LandfallContentDatabase db)
        {
            

        }

        /// <summary>
        /// 添加A的特效
        /// </summary>
        public static void Load(DM.LandfallContentDatabase db)
        {
            // RegisterContent must run first. It loads the "base" bundle, registers its assets and creates
            // the shared template that CreateMoveTemplate copies. Every later lookup by name in this method
            // depends on that.
            RegisterContent(db);

            // The template is a pool copy of "Halfling_Jump" with its DodgeMove components removed
            // and its conditional events emptied. Every ability GameObject created below in Load
            // starts from it. Both templates pass 0 as their number, while every ability copy in
            // this class passes a distinct number.
            GameObject template = CreateMoveTemplate("PerMove-", 0);

            // BuildUnit later reads this copy from BDic as "Boom:丢人". The GhostScream added below
            // has only its CD set, to 5.
            GameObject 丢人 = SLMA.UPool.MyPool.AddObject("丢人", template, true, HideFlags.DontSave, null, 85464, true);
            // The ability gets a fresh tag list holding one Unknown-type tag with the value "爆炸",
            // which replaces whatever list the template carried. The same single tag is written on
            // every ability copy made in Load and in RegisterContent.
            丢人.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            丢人.AddComponent<GhostScream>().CD = 5f;

            // 宙斯行走 keeps the template's SpecialAbility and gains a WalkStyle below. It has no
            // other component of its own.
            GameObject 宙斯行走 = SLMA.UPool.MyPool.AddObject("宙斯行走", template, true, HideFlags.DontSave, null, 51561, true); 
            宙斯行走.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };

            // WalkStyle adds the walking behaviour. The same five fields are set again below with
            // different values for 树巨人行走, so keep the two blocks in step when adding a field.
            宙斯行走.AddComponent<WalkStyle>().stepMultiplier = 2f;
            // GetComponent<WalkStyle>() returns the first WalkStyle on the root. That is the one
            // just added, provided the copy carried none before.
            宙斯行走.GetComponent<WalkStyle>().animationMultiplier = 1f;
            宙斯行走.GetComponent<WalkStyle>().turnSpeed = 15f;
            宙斯行走.GetComponent<WalkStyle>().balanceForceMultiplier = 0f;
            // This walk uses 0 for both balance values and 1 for animation. 树巨人行走 uses 0.5, 1.7
            // and 0.3 for the same three fields, and a turn speed of 18 instead of 15.
            宙斯行走.GetComponent<WalkStyle>().balanceMultiplier = 0f;

            // The explicit cast throws InvalidCastException if the object stored under
            // "Foolish_Jump1" in SDic["sprites"] is not a Sprite. 树巨人行走 reuses this same icon.
            宙斯行走.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = (Sprite)SLMALoader.SDic["sprites"]["Foolish_Jump1"];

            

            // Same setup as 宙斯行走, but with its own number. The tag and icon are set before the
            // WalkStyle rather than after, which makes no difference because they sit on different
            // components.
            GameObject 树巨人行走 = SLMA.UPool.MyPool.AddObject("树巨人行走", template, true, HideFlags.DontSave, null, 54681562, true);
            树巨人行走.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            树巨人行走.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = (Sprite)SLMALoader.SDic["sprites"]["Foolish_Jump1"];
            树巨人行走.AddComponent<WalkStyle>().stepMultiplier = 2f;
            树巨人行走.GetComponent<WalkStyle>().animationMultiplier = 0.3f;
            树巨人行走.GetComponent<WalkStyle>().turnSpeed = 18f;
            树巨人行走.GetComponent<WalkStyle>().balanceForceMultiplier = 0.5f;
            树巨人行走.GetComponent<WalkStyle>().balanceMultiplier = 1.7f;

            // The summon abilities attach Summoner to the pool copy and keep the component
            // reference. Later lines reach the GameObject through .gameObject.
            Summoner 剑士召唤 = SLMA.UPool.MyPool.AddObject("剑士召唤", template, true, HideFlags.DontSave, null, 45423562, true).AddComponent<Summoner>();
            // The Summoner reference gives access to the GameObject through .gameObject, which is
            // how the tag, icon and DodgeMove steps reach the copy.
            剑士召唤.gameObject.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            // A CD of 10 and a distance of 3 are the only Summoner values set here. 骷髅召唤 below
            // uses the same pair.
            剑士召唤.CD = 10;
            剑士召唤.distance = 3;
            // This changes the UnitSpawner inside the bundle asset "剑士召唤" itself, not a copy.
            // Anything spawned from that asset uses the "UNIT_MEDIEVAL_SQUIRE" blueprint from
            // SDic. The next line then points objecttospawn at the same bundle asset.
            ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("剑士召唤").GetComponentInChildren<UnitSpawner>().unitBlueprint = (UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_MEDIEVAL_SQUIRE"];
            剑士召唤.objecttospawn = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("剑士召唤");

            剑士召唤.gameObject.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = (Sprite)SLMALoader.SDic["sprites"]["Charge_Knight1"];
            // This swaps the copy's root DodgeMove for a new one whose fields DeepCopyOf takes
            // from the first DodgeMove under the "Leg_Flag_Run" weapon. Object.Destroy is deferred
            // to the end of the frame, so both components exist on the copy until then.
            UnityEngine.Object.Destroy(剑士召唤.gameObject.GetComponent<DodgeMove>());
            剑士召唤.gameObject.AddComponent<DodgeMove>().DeepCopyOf<DodgeMove>(((GameObject)SLMALoader.SDic["weapons"]["Leg_Flag_Run"]).GetComponentInChildren<DodgeMove>());
            // Built the same way as 剑士召唤. It uses the bundle asset "骷髅召唤", the
            // "UNIT_HALLOWEEN_SKELETONWARRIOR" blueprint, the "Fear_Skeleton1" icon, and a
            // DodgeMove copied from "Leg_Flag_Run".
            Summoner 骷髅召唤 = SLMA.UPool.MyPool.AddObject("骷髅召唤", template, true, HideFlags.DontSave, null, 4222562, true).AddComponent<Summoner>();
            骷髅召唤.gameObject.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            骷髅召唤.CD = 10;
            骷髅召唤.distance = 3;
            // As with 剑士召唤, the bundle asset's own UnitSpawner is edited here, so the blueprint
            // change applies to the asset itself and to everything that later uses it.
            ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("骷髅召唤").GetComponentInChildren<UnitSpawner>().unitBlueprint = (UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_HALLOWEEN_SKELETONWARRIOR"];
            骷髅召唤.objecttospawn = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("骷髅召唤");

            骷髅召唤.gameObject.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = (Sprite)SLMALoader.SDic["sprites"]["Fear_Skeleton1"];
            UnityEngine.Object.Destroy(骷髅召唤.gameObject.GetComponent<DodgeMove>());
            骷髅召唤.gameObject.AddComponent<DodgeMove>().DeepCopyOf<DodgeMove>(((GameObject)SLMALoader.SDic["weapons"]["Leg_Flag_Run"]).GetComponentInChildren<DodgeMove>());

            // 眩晕攻击 gets a null icon. Its effect comes from the WeaponHitEffect added next.
            GameObject 眩晕攻击 = SLMA.UPool.MyPool.AddObject("眩晕攻击", template, true, HideFlags.DontSave, null, 824555162, true);
            眩晕攻击.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = null;

            // The unitEffect is the first UnitEffectBase found on the bundle object "E_眩晕". That
            // object must contain one, or the field is left null.
            眩晕攻击.AddComponent<WeaponHitEffect>().unitEffect = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("E_眩晕").GetComponentInChildren<UnitEffectBase>();
            眩晕攻击.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };

            // pairs is rebuilt on every Load. Resources.FindObjectsOfTypeAll returns every loaded
            // VoiceBundle, including assets that are not placed in a scene.
            pairs = new Dictionary<string, VoiceBundle>();
            VoiceBundle[] vbs = Resources.FindObjectsOfTypeAll<VoiceBundle>();
            foreach (VoiceBundle v in vbs)
            {
                // When several bundles share a name, the first one returned is kept and later ones
                // are skipped, so the Add call below never meets a duplicate key.
                if (!pairs.ContainsKey(v.name))
                {
                    pairs.Add(v.name, v);
                }
            }

            // Each faction in the bundle is added under its Entity.GUID to both
            // HelpLibrary.m_factions and the AssetLoader's private m_nonStreamableAssets. A GUID
            // already present in either dictionary makes Dictionary.Add throw ArgumentException,
            // which ends Load at that point.
            foreach (Faction faction in ModAssets.GetAssetBundle("base").LoadAllAssets<Faction>())
            {
                var dic = HelpLibrary.m_factions;
                dic.Add(faction.Entity.GUID, faction);
                // The private field is found by name through reflection. If GetField finds no such
                // field it returns null, and GetValue then throws. The value is the loader's live
                // dictionary, so the Add below already changes it, and SetValue stores that same
                // reference back.
                Dictionary<DatabaseID, UnityEngine.Object> dir = (Dictionary<DatabaseID, UnityEngine.Object>)typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContentDatabase.Instance().AssetLoader);
                dir.Add(faction.Entity.GUID, faction);
                typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ContentDatabase.Instance().AssetLoader, dir);
                HelpLibrary.m_factions = dic;

            }

            // The index is created only after both sets of ability copies exist: the ones made in
            // RegisterContent and the ones made above. The "Boom:" entries that BuildUnit requests
            // are all among these copies.
            BDic = new AssetIndex();
            BDic.Init();
            // BuildRoster runs last because BuildUnit and BuildRider depend on pairs and BDic,
            // which are filled just above.
            BuildRoster();
        }


        /// <summary>
        /// 编写武器代码 - 必须添加UseableItem
        /// </summary>
        /// <param name="weapon">武器</param>
        /// <param name="team">武器要添加到阵营</param>
        /// <param name="unit">武器要添加到单位</param>
        public static void EditWeapons(GameObject weapon, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, LandfallContentDatabase db)
        {

        }
        /// <summary>
        /// RegisterContent calls this for each weapon, prop, move and unit body it registers, right
        /// after RegisteredAsset.Init. Only the asset named "蜥蜴人" is changed.
        /// </summary>
        public static void EditAsset(RegisteredAsset asset)
        {
            if (asset.gameObject.name == "蜥蜴人")
            {
                // CrestTilt goes on the first child of the first child of the root.
                // Transform.GetChild throws if either level has no child, so the hierarchy of
                // "蜥蜴人" has to keep that shape.
                asset.transform.GetChild(0).GetChild(0).gameObject.AddComponent<CrestTilt>();
            }
        }

        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="eventInstance"></param>
        /// <param name="type"></param>
        /// <param name="valuet"></param>
        /// <param name="value"></param>
        public static void SetCondition(this ConditionalEventInstance eventInstance, EventCondition.ConditionType type, EventCondition.ValueType valuet, float value)
        {
            // f records whether any existing condition already had the requested type. Every
            // matching condition is overwritten, not just the first, and a new one is appended
            // only when none matches.
            bool f = false;
            foreach (EventCondition d in eventInstance.conditions)
            {
                if (d.conditionType == type)
                {
                    d.valueType = valuet;
                    d.value = value;
                    f = true;
                }
            }
            // Example: with conditions {Interval 2}, calling SetCondition(Interval, v, 5) changes
            // the value to 5 and the array keeps length 1. Calling it with a type not present
            // grows the array from 1 to 2.
            if (!f)
            {
                // Append followed by ToArray builds a new array and assigns it. Code still holding
                // the old conditions array does not see the added entry.
                eventInstance.conditions = eventInstance.conditions.Append(new EventCondition() { conditionType = type, valueType = valuet, value = value }).ToArray();
            }
        }
        /// <summary>
        /// 生成mod移动招式并设置默认触发时间
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static GameObject CreateMoveTemplate(string name, int id = 0)
        {
            // The source is the "Halfling_Jump" move from SLMALoader.SDic["moves"]. Unlike the
            // ability copies, the template passes false as the last argument.
            GameObject k= SLMA.UPool.MyPool.AddObject(name, (GameObject)SLMALoader.SDic["moves"]["Halfling_Jump"], true, HideFlags.DontSave, null, id, false);
            // This removes every DodgeMove in the copy's hierarchy. Because Object.Destroy is
            // deferred, they are gone only after the current frame.
            DestoryAll<DodgeMove>(k);
            // Both calls fetch the first ConditionalEvent in the hierarchy, so only that one is
            // cleared. The source needs at least one event in it, or events[0] throws
            // IndexOutOfRangeException. The first event's turnOnEvent is cleared before the array
            // is replaced with an empty one.
            k.GetComponentInChildren<ConditionalEvent>().events[0].turnOnEvent = null;
            k.GetComponentInChildren<ConditionalEvent>().events = new ConditionalEventInstance[] { };
            // Two templates are made: "PerMove" in RegisterContent and "PerMove-" in Load. Every
            // ability copy in Load and the two taunt abilities and 丧尸攻击 and 鳞甲 in RegisterContent
            // start from one of them.
            return k;
        }
        /// <summary>
        /// 摧毁一个游戏物体内部所有的某组件
        /// </summary>
        /// <param name="game"></param>
        /// <typeparam name="T"></typeparam>
        public static void DestoryAll<T>(this GameObject game) where T : UnityEngine.Object
        {
            // This first check returns early when there is no T anywhere. GetComponentsInChildren
            // looks at the object itself as well as its children, and by default it skips inactive
            // children.
            if (game.GetComponentInChildren<T>())
            {
                foreach (T y in game.GetComponentsInChildren<T>())
                {
                    // Unity destroys the component after the current Update loop. Until then it
                    // can still be found by GetComponent calls.
                    UnityEngine.Object.Destroy(y);
                }
            }
        }
        /// <summary>
        /// 声明，不可删除或改变其功能
        /// </summary>
        public static void RegisterContent(DM.LandfallContentDatabase db)
        {
            // PatchAll applies every Harmony patch class in this assembly under the id "Boom".
            // Running it again in the same session would apply the patches again.
            new Harmony("Boom").PatchAll();


            // The using block disposes only the resource stream. The AssetBundle stays loaded and
            // is registered under "base", which every later GetAssetBundle("base") call in this
            // class relies on.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("baozha"))
            {
                AssetBundle bundle = AssetBundle.LoadFromStream(stream);
                ModAssets.AddAssetBundle("base", bundle);
                ModAssets.NameFirstSecrets.LoadAssets(bundle);
            }//作者资源包 -- 贴图
            // Each asset in the bundle is logged once through the DevMode logger before
            // registration starts.
            foreach (UnityEngine.Object o in ModAssets.GetAssetBundle("base").LoadAllAssets<UnityEngine.Object>())
            {
                ModAssets.DevMode.Debug.LogWarning("load:" + o);
            }
            // In dev mode an extra faction, "Dev_Faction", is created with the value -98. It is
            // separate from the bundle's own factions.
            if (ModAssets.Dev_mode)
            {
                SLMATool.CreateFaction("Dev_Faction", null, null, -98);
            }
            //加载Mod给予的武器、饰品、个人招式、单位基础
            foreach (GameObject obj in ModAssets.GetAssetBundle("base").LoadAllAssets<GameObject>())
            {
                // The four checks below are separate if blocks, not else-if. An object that
                // carries more than one of WeaponItem, PropItem, SpecialAbility or Unit on its
                // root is registered in every matching table. The test uses the root component,
                // and the later GetComponentInChildren calls return that same component because
                // the root is searched first.
                if (obj.GetComponent<WeaponItem>() && (!HelpLibrary.m_weapons.ContainsKey(obj.GetComponent<WeaponItem>().Entity.GUID)))
                {
                    GameObject aa = obj.gameObject;
                    // The weapons list keeps registration order, and a weapon's position in it is
                    // passed to RegisteredAsset.Init. For example, the third weapon registered
                    // gets 2. Props pass -2, moves pass -3 and unit bodies pass -1.
                    weapons.Add(aa);
                    ModAssets.DevMode.Debug.LogError("Weapon:" + aa.name);
                    // IndexOf returns the first match. That is the entry just appended, because
                    // the ContainsKey guard above stops the same GUID from being added twice.
                    aa.AddComponent<RegisteredAsset>().Init(weapons.IndexOf(aa), aa.name);
                    EditAsset(aa.GetComponent<RegisteredAsset>());
                    Dictionary<DatabaseID, GameObject> dic = HelpLibrary.m_weapons;
                    dic.Add(obj.GetComponentInChildren<WeaponItem>().Entity.GUID, obj.gameObject);
                    HelpLibrary.m_weapons = dic;

                    // This is the same reflective access to m_nonStreamableAssets that Load uses
                    // for factions. The weapon is added under the GUID of its WeaponItem.
                    Dictionary<DatabaseID, UnityEngine.Object> dir = (Dictionary<DatabaseID, UnityEngine.Object>)typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContentDatabase.Instance().AssetLoader);
                    dir.Add(obj.GetComponentInChildren<WeaponItem>().Entity.GUID, obj.gameObject);
                    typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ContentDatabase.Instance().AssetLoader, dir);
                    
                }
                // Props are registered in HelpLibrary.m_characterProps and the loader table under
                // their PropItem GUID. They get -2 as the RegisteredAsset index.
                if (obj.GetComponent<PropItem>() && (!HelpLibrary.m_characterProps.ContainsKey(obj.GetComponent<PropItem>().Entity.GUID)))
                {
                    GameObject props = obj.gameObject;
                    ModAssets.DevMode.Debug.LogError("Prop:" + props.name);
                    props.AddComponent<RegisteredAsset>().Init(-2, props.name);
                    EditAsset(props.GetComponent<RegisteredAsset>());
                    Dictionary<DatabaseID, GameObject> dic = HelpLibrary.m_characterProps;
                    dic.Add(obj.GetComponentInChildren<PropItem>().Entity.GUID, obj.gameObject);
                    HelpLibrary.m_characterProps = dic;

                    Dictionary<DatabaseID, UnityEngine.Object> dir = (Dictionary<DatabaseID, UnityEngine.Object>)typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContentDatabase.Instance().AssetLoader);
                    dir.Add(obj.GetComponentInChildren<PropItem>().Entity.GUID, obj.gameObject);
                    typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ContentDatabase.Instance().AssetLoader, dir);
                    // TeamColorRefresh periodically reapplies team colours on this prop.
                    obj.AddComponent<TeamColorRefresh>();
                    // Every prop with an EyeSpawner gets a display unit. The "ShowProps" faction
                    // is created the first time one is needed, found by key in SLMATool.SLMADic,
                    // and reused after that. For example, a prop named "Hat" yields the unit "Hat
                    // ShowUnit", with 1000 health, wearing only that prop, on the bundle body
                    // "改造比例".
                    if (obj.GetComponentInChildren<EyeSpawner>())
                    {
                        if (!SLMATool.SLMADic.Keys.ToList().Contains("ShowProps"))
                        {
                            SLMATool.CreateFaction("ShowProps", null, null, 0);
                        }
                        UnitBlueprint 道具展示 = SLMATool.CreateUnit(obj.name + " ShowUnit", null, (Faction)SLMATool.SLMADic["ShowProps"], null);
                        道具展示.health = 1000f;
                        道具展示.m_props = new GameObject[] { obj };
                        道具展示.UnitBase = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("改造比例");


                        // ForeignEyeCleanup is added only to props that have an EyeSpawner, the
                        // same props that got a display unit above.
                        obj.AddComponent<ForeignEyeCleanup>();

                    }
                    // Every registered prop, with or without an EyeSpawner, gets m_showInEditor
                    // set to false. The field is written through the SetField reflection helper
                    // because it is private.
                    obj.GetComponentInChildren<PropItem>().SetField("m_showInEditor", false);
                }
                // Moves are registered under their SpecialAbility GUID with -3 as the
                // RegisteredAsset index. Two of them, matched by their exact object names, get
                // extra components below.
                if (obj.GetComponent<SpecialAbility>() && (!HelpLibrary.m_combatMoves.ContainsKey(obj.GetComponent<SpecialAbility>().Entity.GUID)))
                {
                    GameObject move = obj.gameObject;
                    ModAssets.DevMode.Debug.LogError("Moves:" + move.name);
                    move.AddComponent<RegisteredAsset>().Init(-3, move.name);
                    EditAsset(move.GetComponent<RegisteredAsset>());
                    Dictionary<DatabaseID, GameObject> dic = HelpLibrary.m_combatMoves;
                    dic.Add(obj.GetComponentInChildren<SpecialAbility>().Entity.GUID, obj.gameObject);
                    HelpLibrary.m_combatMoves = dic;

                    Dictionary<DatabaseID, UnityEngine.Object> dir = (Dictionary<DatabaseID, UnityEngine.Object>)typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContentDatabase.Instance().AssetLoader);
                    dir.Add(obj.GetComponentInChildren<SpecialAbility>().Entity.GUID, obj.gameObject);
                    typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ContentDatabase.Instance().AssetLoader, dir);
                    

                    if (move.name == "死亡抽搐")
                    {
                        move.AddComponent<DeathTwitch>();
                    }
                    if (move.name == "龟甲")
                    {
                        // One CollisionSound is added per CapsuleCollider anywhere in "龟甲". Each
                        // uses the "Ancient Hits" category with the "Shield" effect at 1 and 1.
                        // RegisterContent later gives 鳞甲 the icon of this same bundle asset.
                        foreach (CapsuleCollider q in move.GetComponentsInChildren<CapsuleCollider>())
                        {
                            CollisionSound y = q.gameObject.AddComponent<CollisionSound>();
                            y.SoundEffectRef = "Ancient Hits/Shield";
                            y.soundEffectPathData = new AudioPathData("Ancient Hits", "Shield", 1f, 1f);
                        }
                    }

                }
                // Unit bodies are also added to CustomBases.bases. This list is separate from the GUID
                // tables below.
                if (obj.GetComponent<Unit>() && (!HelpLibrary.m_unitBases.ContainsKey(obj.GetComponent<Unit>().Entity.GUID)))
                {
                    GameObject bases = obj.gameObject;
                    // The Unit component itself goes into CustomBases.bases before the GUID
                    // registration below, whether or not the TeamColor step applies.
                    ModAssets.CustomBases.bases.Add(obj.GetComponent<Unit>());
                    bases.AddComponent<RegisteredAsset>().Init(-1, bases.name);
                    ModAssets.DevMode.Debug.LogError("Unit:" + bases.name);
                    EditAsset(bases.GetComponent<RegisteredAsset>());
                    // The TeamColor is replaced only when one exists and its redMaterial is null.
                    // DeepCopyOf takes every field from the "Humanoid" body's TeamColor, which
                    // overwrites materialID, so the old value is saved first and written back. For
                    // example, 2 before the copy becomes Humanoid's value and then 2 again.
                    if (bases.GetComponentInChildren<TeamColor>() && bases.GetComponentInChildren<TeamColor>().redMaterial == null)
                    {
                        int fm = bases.GetComponentInChildren<TeamColor>().materialID;
                        bases.GetComponentInChildren<TeamColor>().DeepCopyOf<TeamColor>(((GameObject)SLMALoader.SDic["bases"]["Humanoid"]).GetComponentInChildren<TeamColor>());
                        bases.GetComponentInChildren<TeamColor>().materialID = fm;
                        // This branch reads an EyeSpawner from the body without checking for one.
                        // A body that reaches it without an EyeSpawner throws
                        // NullReferenceException.
                        bases.GetComponentInChildren<EyeSpawner>().eyeObject = ((GameObject)SLMALoader.SDic["bases"]["Humanoid"]).GetComponentInChildren<EyeSpawner>().eyeObject;
                    }

                    Dictionary<DatabaseID, GameObject> dic = HelpLibrary.m_unitBases;
                    dic.Add(obj.GetComponentInChildren<Unit>().Entity.GUID, obj.gameObject);
                    HelpLibrary.m_unitBases = dic;
                    Dictionary<DatabaseID, UnityEngine.Object> dir = (Dictionary<DatabaseID, UnityEngine.Object>)typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContentDatabase.Instance().AssetLoader);
                    dir.Add(obj.GetComponentInChildren<Unit>().Entity.GUID, obj.gameObject);
                    typeof(DM.AssetLoader).GetField("m_nonStreamableAssets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ContentDatabase.Instance().AssetLoader, dir);

                    // "摩托模型" is also the UnitBase that BuildUnit gives to "摩托骑手". Here it
                    // additionally gets its own display unit in the "ShowProps" faction.
                    if (obj.name == "摩托模型")
                    {
                        if (!SLMATool.SLMADic.Keys.ToList().Contains("ShowProps"))
                        {
                            SLMATool.CreateFaction("ShowProps", null, null, 0);
                        }
                        UnitBlueprint 模型展示 = SLMATool.CreateUnit(obj.name + " ShowUnit", null, (Faction)SLMATool.SLMADic["ShowProps"], null);
                        模型展示.health = 1000;
                        模型展示.UnitBase = obj;
                        // Movement speed is multiplied, not set, so the result is 1.5 times
                        // whatever CreateUnit left there. NeverStopRunning then replaces the whole
                        // movement list.
                        模型展示.movementSpeedMuiltiplier = 模型展示.movementSpeedMuiltiplier * 1.5f;
                        模型展示.MovementComponents = new List<IMovementComponent>() { new NeverStopRunning() };
                        // The rider is the entry at position 70 of m_unitBlueprints in enumeration
                        // order. Which blueprint that is depends on what the dictionary holds at
                        // this point.
                        HelpLibrary.SetRiders(模型展示, new UnitBlueprint[] { HelpLibrary.m_unitBlueprints.ToArray()[70].Value });


                    }

                }



            }


            //载入Mod给予的音效
            foreach (SoundBank s in ModAssets.GetAssetBundle("base").LoadAllAssets<SoundBank>())
            {
                // Each bundle SoundBank's categories are appended to the SoundPlayer's own bank by
                // rebuilding its Categories array. Nothing checks for categories already present,
                // so another call adds them again.
                SoundBank d = ServiceLocator.GetService<SoundPlayer>().soundBank;
                List<SoundBankCategory> l = d.Categories.ToList();
                foreach (SoundBankCategory c in s.Categories)
                {
                    l.Add(c);
                }
                d.Categories = l.ToArray();
            }
            // The unit preset refresh runs once, after every bundle asset and sound category above
            // is registered.
            ServiceLocator.GetService<CustomContentLoaderModIO>().QuickRefresh(WorkshopContentType.UnitPreset, null);
            

            // This hidden GameObject only carries SceneHooks. HideAndDontSave keeps it out of the
            // hierarchy view.
            GameObject tet = new GameObject();
            // The object is named "爆炸" and carries only SceneHooks, so any scene-level behaviour
            // comes from that component.
            tet.name = "爆炸";
            tet.hideFlags = HideFlags.HideAndDontSave;
            tet.AddComponent<SceneHooks>();
            // This second template is named "PerMove" without the dash, so it does not clash with
            // the "PerMove-" template made in Load.
            GameObject template = CreateMoveTemplate("PerMove", 0);
            // These copies are made inside RegisterContent, before Load makes its own set. Both
            // sets exist before BDic is built, which is why BuildUnit can request "Boom:增加嘲讽值".
            GameObject 增加嘲讽值 = SLMA.UPool.MyPool.AddObject("增加嘲讽值", template, true, HideFlags.DontSave, null, 89561561, true);
            增加嘲讽值.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            // The two taunt abilities share the Taunt component. A positive mul raises the value and a negative
            // one lowers it by the same size, 0.4.
            增加嘲讽值.AddComponent<Taunt>().mul = .4f;
            GameObject 减少嘲讽值 = SLMA.UPool.MyPool.AddObject("减少嘲讽值", template, true, HideFlags.DontSave, null, 89561562, true);
            // BuildUnit and BuildRider reference this copy as "Boom:减少嘲讽值". Its tag is set after
            // the Taunt, unlike 增加嘲讽值, which makes no difference because they are different
            // components.
            减少嘲讽值.AddComponent<Taunt>().mul = -.4f;
            减少嘲讽值.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            // 不易摔倒 copies the "Hover" move instead of a template, so it keeps Hover's Wings and
            // other components. The first Wings found gets a flight force of 0.0001. Like the
            // templates, it passes false as the last argument.
            GameObject 不易摔倒 = SLMA.UPool.MyPool.AddObject("不易摔倒", (GameObject)SLMALoader.SDic["moves"]["Hover"], true, HideFlags.DontSave, null, 89561563, false); 不易摔倒.GetComponentInChildren<Wings>().flightForce = 0.0001f;
            不易摔倒.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            // 笨拙踢腿 copies the "Kick" move and passes the icon of "JumpKick_Taekwondo_L" as the
            // icon argument. That is the only copy in this class that passes a non-null icon
            // there.
            GameObject 笨拙踢腿 = SLMA.UPool.MyPool.AddObject("笨拙踢腿", (GameObject)SLMALoader.SDic["moves"]["Kick"], true, HideFlags.DontSave, ((GameObject)SLMALoader.SDic["moves"]["JumpKick_Taekwondo_L"]).GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon, 89561564, true);
            笨拙踢腿.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };

            // The first CollisionWeapon in the copy gets damage 30 with staticDamageValue set to
            // true. A MoveDamageScaler is added to the root.
            笨拙踢腿.GetComponentInChildren<CollisionWeapon>().damage = 30;
            笨拙踢腿.GetComponentInChildren<CollisionWeapon>().staticDamageValue = true;
            笨拙踢腿.AddComponent<MoveDamageScaler>();
            // For every ConditionalEvent in the copy, only the Interval conditions of events[0]
            // are multiplied by 4. For example, 0.5 becomes 2. Later events are left as they are,
            // and a ConditionalEvent with an empty events array would throw here.
            foreach (ConditionalEvent z in 笨拙踢腿.GetComponentsInChildren<ConditionalEvent>())
            {
                foreach (EventCondition x in z.events[0].conditions)
                {
                    if (x.conditionType == EventCondition.ConditionType.Interval)
                    {
                        x.value *= 4;
                    }
                }
            }
            // 丧尸攻击 starts from the "PerMove" template, has a null icon, and gets a ZombieAttack.
            GameObject 丧尸攻击 = SLMA.UPool.MyPool.AddObject("丧尸攻击", template, true, HideFlags.DontSave, null, 8945162, true);

            丧尸攻击.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = null;

            丧尸攻击.AddComponent<ZombieAttack>();
            丧尸攻击.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };
            GameObject 鳞甲 = SLMA.UPool.MyPool.AddObject("鳞甲", template, true, HideFlags.DontSave, null, 2335162, true);
            // 鳞甲 borrows the icon of the bundle move "龟甲", the same asset that got CollisionSounds
            // in the move branch above. It then gets an ArmourLayer.
            鳞甲.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("龟甲").GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon;
            鳞甲.AddComponent<ArmourLayer>();
            鳞甲.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>() { new CharacterItem.Tag() { tagType = CharacterItem.TagType.Unknown, value = "爆炸" } };


            // This modifies the bundle asset itself. The AwakeningEffect component's effect field is
            // pointed at the "觉醒特效" effect.
            ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("兵种觉醒").AddComponent<AwakeningEffect>().effect= ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("觉醒特效");
        }
        /// <summary>
        /// Each exact name builds a fresh blueprint through SLMATool.CreateUnit and returns it. An
        /// unmatched name returns null. pairs and BDic must already be filled by Load, because both
        /// are null before that and the first lookup would throw. The ten units use the sprites
        /// "Unit1" to "Unit10" from the bundle, one each.
        /// </summary>
        public static UnitBlueprint BuildUnit(string name)
        {



            if (name == "邪灵术士") {
                // Every unit goes into the bundled faction "星怒帝国". BuildRoster later sorts that
                // faction's list.
                UnitBlueprint 巨刃术士 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                // 邪灵术士 uses the sprite "Unit3". As with every unit here, it is looked up by name
                // in the "base" bundle.
                巨刃术士.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit3");
                巨刃术士.health = 160;
                巨刃术士.forceCost = 1100;
                巨刃术士.sizeMultiplier = 1.06f;
                巨刃术士.damageMultiplier = 0.6f;
                巨刃术士.attackSpeedMultiplier = 0.6f;
                巨刃术士.massMultiplier = 1.6f;
                巨刃术士.movementSpeedMuiltiplier = 1.1f;
                巨刃术士.holdinigWithTwoHands = false;
                // The voice is set in three parts: a VoiceBundle from pairs, a pitch, and a
                // VocalPathData category and effect pair. Every unit and rider in this class
                // follows that pattern.
                巨刃术士.voiceBundle = pairs["UNIT_SECRET_CUPID_VoiceBundle"];
                巨刃术士.VoicePitch = 0.7516336f;
                巨刃术士.VocalPathData.Category = "Secret Attack Vocals";
                巨刃术士.VocalPathData.Effect = "Cupid";
                巨刃术士.VocalPathData.EffectPitch = 1f;
                巨刃术士.VocalPathData.EffectVolume = 1f;
                // "改造比例" is the bundle body that most units here share, and the same body the prop
                // display units in RegisterContent use.
                巨刃术士.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                巨刃术士.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Thrower_WheelBarrowApple"]);
                巨刃术士.RightWeapon = ((GameObject)BDic.keys["weapons"]["Thrower_WheelBarrowApple"]);
                // GetComponentInChildren<ProjectileEntity>() takes the first ProjectileEntity in
                // the projectile prefab. Both hands share the same prefab here.
                巨刃术士.rightProjectile = ((GameObject)BDic.keys["projectiles"]["p_Necromancer_skull"]).GetComponentInChildren<ProjectileEntity>();
                巨刃术士.leftProjectile = ((GameObject)BDic.keys["projectiles"]["p_Necromancer_skull"]).GetComponentInChildren<ProjectileEntity>();
                // The list mixes moves read from BDic by their plain names with the "Boom:" copies
                // made in Load and RegisterContent. A move listed more than once takes that many
                // slots in the array.
                巨刃术士.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["Move_Wall_Necromancer"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["Move_Fear_Giant"], (GameObject)BDic.keys["moves"]["Move_Fear"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["兵种觉醒"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["Boom:丢人"], (GameObject)BDic.keys["moves"]["Boom:丧尸攻击"], (GameObject)BDic.keys["moves"]["魅惑"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["Boom:骷髅召唤"], (GameObject)BDic.keys["moves"]["Boom:骷髅召唤"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Boom:骷髅召唤"], (GameObject)BDic.keys["moves"]["Boom:骷髅召唤"], (GameObject)BDic.keys["moves"]["BlockNeon"], (GameObject)BDic.keys["moves"]["Boom:树巨人行走"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Boom:树巨人行走"], (GameObject)BDic.keys["moves"]["Kick_Captain_L"] };
                // This unit wears 22 props. Several names appear twice, and each repeat is its own
                // slot.
                巨刃术士.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Cp_good_cleric_hair001"], (GameObject)BDic.keys["clothes"]["western_ammobelt002"], (GameObject)BDic.keys["clothes"]["Viking_Belt002"], (GameObject)BDic.keys["clothes"]["Viking_Belt002"], (GameObject)BDic.keys["clothes"]["legacy_flagbearer_shoes002"], (GameObject)BDic.keys["clothes"]["Asia_LegArmor002"], (GameObject)BDic.keys["clothes"]["Pirate_Hair004"], (GameObject)BDic.keys["clothes"]["Pirate_Hair004"], (GameObject)BDic.keys["clothes"]["Pirate_Belt004"], (GameObject)BDic.keys["clothes"]["Medieval_ShoulderPad002"], (GameObject)BDic.keys["clothes"]["Tribal_Helmet001"], (GameObject)BDic.keys["clothes"]["Crusader_Priest_Shoulder"], (GameObject)BDic.keys["clothes"]["HeroMask001"], (GameObject)BDic.keys["clothes"]["服装7"], (GameObject)BDic.keys["clothes"]["服装5"], (GameObject)BDic.keys["clothes"]["高叉裤衩"], (GameObject)BDic.keys["clothes"]["Medieval_ShoulderPad003"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["吊带袜"], (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["spooky_skullskull001"], (GameObject)BDic.keys["clothes"]["淫纹"] };
                // There is one PropItemData per prop in the same order, 22 in all. In every entry,
                // m_colors has as many slots as m_isTeamColor, and new bool[n] yields n false
                // flags.
                巨刃术士.m_propData = new PropItemData[]  { new PropItemData() {m_colors = new int[]{49, -1, 49, 2},m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0.03223234f, -0.03375161f),m_scale = new Vector3(-1.208406f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{49, 49}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0.08797896f, -0.01f), m_scale = new Vector3(-0.8797884f, -0.736171f, 1.033751f)},
                new PropItemData() { m_colors = new int[]{35, -1, 35, 49, 79}, m_isTeamColor = new bool[5], m_positionOffset = new Vector3(0f, 0f, 0.01023787f), m_scale = new Vector3(-0.3726065f, -0.7682962f, 0.7711185f)},
                new PropItemData() { m_colors = new int[]{49, -1, 49, 35, 35}, m_isTeamColor = new bool[5], m_positionOffset = new Vector3(0f, 0f, -0.03375143f), m_scale = new Vector3(0.2872346f, -0.5045749f, 0.6831394f)},
                new PropItemData() { m_colors = new int[]{49, 32}, m_isTeamColor= new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{63, 35, 49}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 0.869443f)},
                new PropItemData() { m_colors = new int[]{5}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.01175678f, 0.01023769f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{3}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, -0.01175678f), m_scale = new Vector3(1.21101224f, 1.60691738f, 1.29899132f)},
                new PropItemData() { m_colors = new int[]{49, 49}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0.384148f, 0.0f), m_scale = new Vector3(1f, 0.4192025f, 1f)},
                new PropItemData() { m_colors = new int[]{49, 49}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{39}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.2727993f, 0f), m_scale = new Vector3(0.4765521f, 0.3665786f, 0.8797883f)},
                new PropItemData() { m_colors = new int[]{-1, -1, 36}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49, -1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, -0.0381887f, 0f), m_scale = new Vector3(1f, 0.8431305f, 1f)},
                new PropItemData() { m_colors = new int[]{-1, -1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49, -1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 0.869443f, 1f)},
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.45f, -0.05f), m_scale = new Vector3(0.3f, 0.4f, 0.2f)},
                new PropItemData() { m_colors = new int[]{49, -1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1.05f, 1f)},
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(-0.04696745f, -0.14f, 0.04101157f), m_scale = new Vector3(0.1422062f, 0.15f, -0.3636722f)},
                new PropItemData() { m_colors = new int[]{-1, -1, -1, -1}, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}};


                return 巨刃术士;
            }
            // The rider is built first through BuildRider with the same name string. Its
            // attackSpeedMultiplier is then set to 0.5 here, a value BuildRider does not set.
            if (name == "摩托骑手") {
                UnitBlueprint 摩托骑手 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                UnitBlueprint 摩托骑手骑士 = BuildRider("摩托骑手");
                摩托骑手骑士.attackSpeedMultiplier = .5f;
                // Riders is written through the SetField reflection helper and holds a single
                // rider. The mount's own body is "摩托模型", and it gets no weapons in this block.
                摩托骑手.SetField("Riders", new UnitBlueprint[] { 摩托骑手骑士 });
                摩托骑手.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit4");
                摩托骑手.health = 120;
                摩托骑手.forceCost = 240;
                摩托骑手.sizeMultiplier = 1f;
                摩托骑手.damageMultiplier = 1f;
                摩托骑手.massMultiplier = 9f;
                摩托骑手.movementSpeedMuiltiplier = 0.9f;
                摩托骑手.holdinigWithTwoHands = false;
                摩托骑手.voiceBundle = pairs["UNIT_SUBUNITS_JOUSTER_VoiceBundle"];
                摩托骑手.VoicePitch = 1.4f;
                摩托骑手.VocalPathData.Category = "Reinassance Attack Vocals";
                摩托骑手.VocalPathData.Effect = "Jouster";
                摩托骑手.VocalPathData.EffectPitch = 1f;
                摩托骑手.VocalPathData.EffectVolume = 1f;
                摩托骑手.UnitBase = ((GameObject)BDic.keys["bases"]["摩托模型"]);
                摩托骑手.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["ProjectileDodge_Cool2"], (GameObject)BDic.keys["moves"]["Vampire_Jump"], (GameObject)BDic.keys["moves"]["远程无敌躲闪"] };
                return 摩托骑手;
            }

            // The rider's attack speed is set to 0.25 and the mount's to 1.3. Both values are
            // applied here, after BuildRider returns.
            if (name == "巨型机娘") {
                UnitBlueprint 巨型机娘 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                UnitBlueprint 巨型机娘骑士 = BuildRider("巨型机娘");
                巨型机娘骑士.attackSpeedMultiplier = .25f;
                巨型机娘.attackSpeedMultiplier = 1.3f;
                巨型机娘.SetField("Riders", new UnitBlueprint[] { 巨型机娘骑士 });
                巨型机娘.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit9");
                // Three units get unlock keys: 小白兔 "Boom##Unit1", 巨型机娘 "Boom##Unit2" and “艺术既是暴炸”
                // "Boom##Unit3". The other seven set none.
                巨型机娘.Entity.SetUnlockKey("Boom##Unit2");
                巨型机娘.health = 33;
                巨型机娘.forceCost = 3800;
                巨型机娘.sizeMultiplier = 3.3f;
                巨型机娘.damageMultiplier = 0.5f;
                巨型机娘.massMultiplier = 15f;
                巨型机娘.movementSpeedMuiltiplier = 0.8f;
                巨型机娘.holdinigWithTwoHands = false;
                巨型机娘.voiceBundle = pairs["UNIT_FANTASYGOOD_GAUNTLET_VoiceBundle"];
                巨型机娘.VoicePitch = 1.4f;
                巨型机娘.VocalPathData.Category = "Fantasy Light Attack Vocals";
                巨型机娘.VocalPathData.Effect = "Gauntlet";
                巨型机娘.VocalPathData.EffectPitch = 1f;
                巨型机娘.VocalPathData.EffectVolume = 1f;
                巨型机娘.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例 - 白色"]);
                巨型机娘.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Throw_Potion"]);
                巨型机娘.RightWeapon = ((GameObject)BDic.keys["weapons"]["Throw_Potion"]);
                巨型机娘.rightProjectile = ((GameObject)BDic.keys["projectiles"]["P_Leg_Tank"]).GetComponentInChildren<ProjectileEntity>();
                巨型机娘.leftProjectile = ((GameObject)BDic.keys["projectiles"]["P_Leg_Tank"]).GetComponentInChildren<ProjectileEntity>();
                // "Boom:鳞甲" and "BombsAway" each appear several times. Each repeat is a separate
                // slot in the array.
                巨型机娘.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["Move_SpeedExplosions_Chariot_Horse"], (GameObject)BDic.keys["moves"]["Move_SpeedExplosions_Chariot_Horse"], (GameObject)BDic.keys["moves"]["Ballooner_Jump"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["BombsAway"], (GameObject)BDic.keys["moves"]["BombsAway"], (GameObject)BDic.keys["moves"]["BombsAway"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["JumpKick_Taekwondo_L"], (GameObject)BDic.keys["moves"]["BarrelArmor_LegLeft"], (GameObject)BDic.keys["moves"]["Boom:丢人"], (GameObject)BDic.keys["moves"]["Boom:丢人"], (GameObject)BDic.keys["moves"]["Move_SpeedExplosions_Chariot_Horse"], (GameObject)BDic.keys["moves"]["Boom:树巨人行走"], (GameObject)BDic.keys["moves"]["Move_tankrider"], (GameObject)BDic.keys["moves"]["Ballooner_Jump"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["BombsAway"], (GameObject)BDic.keys["moves"]["BombsAway"], (GameObject)BDic.keys["moves"]["BombsAway"] };
                // This unit wears 15 props, with 15 matching PropItemData entries below in the
                // same order.
                巨型机娘.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["legacy_flagbearer_shoes002"], (GameObject)BDic.keys["clothes"]["western_ammobelt002"], (GameObject)BDic.keys["clothes"]["Viking_Belt002"], (GameObject)BDic.keys["clothes"]["服装2"], (GameObject)BDic.keys["clothes"]["服装1 - 副本 (2)"], (GameObject)BDic.keys["clothes"]["服装3 - 副本"], (GameObject)BDic.keys["clothes"]["Medieval_CalfArmor003"], (GameObject)BDic.keys["clothes"]["Ancient_WristGuard001"], (GameObject)BDic.keys["clothes"]["misc_choker001"], (GameObject)BDic.keys["clothes"]["Crusader_Archer_Wrist"], (GameObject)BDic.keys["clothes"]["Western_shoes002"], (GameObject)BDic.keys["clothes"]["Good_Timeninja_PTmask001"], (GameObject)BDic.keys["clothes"]["Asia_LegArmor001"], (GameObject)BDic.keys["clothes"]["淫纹"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"] };
                巨型机娘.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{40, 40},m_isTeamColor= new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{43, 42},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0.3723791f, -0.03818893f),m_scale = new Vector3(0.2992058f, -0.624572f, -0.2286673f)}, 
                new PropItemData() {m_colors = new int[]{43, 42, 42, 43, 3},m_isTeamColor = new bool[5],m_positionOffset = new Vector3(0f, 0.3430526f, 0f),m_scale = new Vector3(-0.4046252f, 1f, -0.2726566f)}, 
                new PropItemData() {m_colors = new int[]{0, 42, -1, 0, 0, -1},m_isTeamColor = new bool[6],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{40, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40, 42},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, -0.1466314f, 0f),m_scale = new Vector3(1f, 1f, 0.4398942f)},
                new PropItemData() {m_colors = new int[]{41, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1.83721f, 0.9794164f, 0.5615168f)},
                new PropItemData() {m_colors = new int[]{43},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{48},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(2.09672165f, 0.6304069f, 0.6670647f)},
                new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(-0.3988829f, 1.03364265f, 0.6422f)},
                new PropItemData() {m_colors = new int[]{41},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.02932632f, 0f),m_scale = new Vector3(0.8944515f, 0.8064725f, 0.3812416f)},
                new PropItemData() {m_colors = new int[]{49, 40, 49},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, -0.07331574f, 0f),m_scale = new Vector3(0.2316321f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{74, 44, 74, 74},m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(0.8122855f, 0.8122855f, 0.9882432f)},
                new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.3f, 0.2f, 0.2f)}};
                return 巨型机娘;
            }

            // The name includes the curly quotation marks. BuildRoster must pass exactly this
            // string, marks included, or the check fails and null is returned.
            if (name == "“艺术既是暴炸”") {
                UnitBlueprint YSJSBZ = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                YSJSBZ.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit10");
                YSJSBZ.Entity.SetUnlockKey("Boom##Unit3");
                YSJSBZ.health = 1000;
                YSJSBZ.forceCost = 10000;
                YSJSBZ.sizeMultiplier = 1f;
                YSJSBZ.damageMultiplier = 1f;
                YSJSBZ.massMultiplier = 2.5f;
                YSJSBZ.movementSpeedMuiltiplier = 1f;
                YSJSBZ.holdinigWithTwoHands = false;
                YSJSBZ.voiceBundle = pairs["UNIT_LEGACY_LEG_SUPERPEASANT_VoiceBundle"];
                YSJSBZ.VoicePitch = 1.214905f;
                YSJSBZ.VocalPathData.Category = "Legacy Attack Vocals";
                YSJSBZ.VocalPathData.Effect = "SuperPeasant";
                YSJSBZ.VocalPathData.EffectPitch = 1f;
                YSJSBZ.VocalPathData.EffectVolume = 1f;
                YSJSBZ.UnitBase = ((GameObject)BDic.keys["bases"]["Humanoid"]);
                YSJSBZ.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Sensei_Throw_Shuriken"]);
                YSJSBZ.RightWeapon = ((GameObject)BDic.keys["weapons"]["Sensei_Throw_Shuriken"]);
                // The two hands use different projectile prefabs: "P_BombDropPirateQueen" on the
                // right and "P_Bomb" on the left.
                YSJSBZ.rightProjectile = ((GameObject)BDic.keys["projectiles"]["P_BombDropPirateQueen"]).GetComponentInChildren<ProjectileEntity>();
                YSJSBZ.leftProjectile = ((GameObject)BDic.keys["projectiles"]["P_Bomb"]).GetComponentInChildren<ProjectileEntity>();
                YSJSBZ.leftProjectile = ((GameObject)BDic.keys["projectiles"]["P_Bomb"]).GetComponentInChildren<ProjectileEntity>();
                // "兵种觉醒" appears three times. It is the bundle move that RegisterContent gave the
                // AwakeningEffect component.
                YSJSBZ.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["Move_PirateQueen_Bombs"], (GameObject)BDic.keys["moves"]["Move_PirateQueen_Bombs"], (GameObject)BDic.keys["moves"]["Move_PirateQueen_Bombs"], (GameObject)BDic.keys["moves"]["Move_PirateQueen_Bombs"], (GameObject)BDic.keys["moves"]["Move_PirateQueen_Bombs"], (GameObject)BDic.keys["moves"]["Move_Jarl_Enrage"], (GameObject)BDic.keys["moves"]["Jester_Dodge"], (GameObject)BDic.keys["moves"]["MinotaurCharge"], (GameObject)BDic.keys["moves"]["Quickdraw_Dodge"], (GameObject)BDic.keys["moves"]["GiantFootStomp"], (GameObject)BDic.keys["moves"]["Blackbeard headbutt"], (GameObject)BDic.keys["moves"]["Ballooner_Jump"], (GameObject)BDic.keys["moves"]["闪现"], (GameObject)BDic.keys["moves"]["兵种觉醒"], (GameObject)BDic.keys["moves"]["闪现"], (GameObject)BDic.keys["moves"]["近战无敌躲闪"], (GameObject)BDic.keys["moves"]["BlockAlways"], (GameObject)BDic.keys["moves"]["CavalryCharge"], (GameObject)BDic.keys["moves"]["Move_SpeedExplosions_Chariot_Horse"], (GameObject)BDic.keys["moves"]["DarkKingDodgeSmall"], (GameObject)BDic.keys["moves"]["Jester_Kick"], (GameObject)BDic.keys["moves"]["Boom:不易摔倒"], (GameObject)BDic.keys["moves"]["Jump_Berserker"], (GameObject)BDic.keys["moves"]["兵种觉醒"], (GameObject)BDic.keys["moves"]["兵种觉醒"] };
                // This unit wears six props, with six matching PropItemData entries.
                YSJSBZ.m_props = new GameObject[]{(GameObject)BDic.keys["clothes"]["Pirate_Hat005"],(GameObject)BDic.keys["clothes"]["Pirate_Shirt005"],(GameObject)BDic.keys["clothes"]["Ancient_Belt001"],(GameObject)BDic.keys["clothes"]["Halloween_Shoes003"],(GameObject)BDic.keys["clothes"]["Pirate_Pants001"],(GameObject)BDic.keys["clothes"]["SpawnEyes_DarkPeasant"]};
                YSJSBZ.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{1},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{-1, 1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{-1, -1}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() { m_colors = new int[]{-1}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1}, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}};

                return YSJSBZ;
            }
            // 小白兔 gets only a RightWeapon, with 14 colour slots in RightWeaponData, and
            // holdinigWithTwoHands set to true. Its damage multiplier is 66 and its health 16.
            if (name == "小白兔") {
                UnitBlueprint 小白兔 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                小白兔.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit8");
                小白兔.Entity.SetUnlockKey("Boom##Unit1");
                小白兔.health = 16;
                小白兔.forceCost = 660;
                小白兔.sizeMultiplier = 1.06f;
                小白兔.damageMultiplier = 66f;
                小白兔.massMultiplier = 1.6f;
                小白兔.movementSpeedMuiltiplier = 1.6f;
                小白兔.attackSpeedMultiplier = 0.6f;
                小白兔.holdinigWithTwoHands = true;
                小白兔.voiceBundle = pairs["UNIT_FANTASYGOOD_ORBCASTER_VoiceBundle"];
                小白兔.VoicePitch = 1.122617f;
                小白兔.VocalPathData.Category = "Fantasy Light Attack Vocals";
                小白兔.VocalPathData.Effect = "OrbCaster";
                小白兔.VocalPathData.EffectPitch = 1f;
                小白兔.VocalPathData.EffectVolume = 1f;
                小白兔.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                小白兔.RightWeapon = ((GameObject)BDic.keys["weapons"]["AWP"]);
                小白兔.rightProjectile = ((GameObject)BDic.keys["projectiles"]["P_Vss"]).GetComponentInChildren<ProjectileEntity>();
                小白兔.RightWeaponData = new PropItemData() { m_colors = new int[]{43, -1, 41, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}, m_isTeamColor = new bool[14], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                // "Boom:眩晕攻击", the copy with the WeaponHitEffect, fills five slots in this list.
                小白兔.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["Lay_Down"], (GameObject)BDic.keys["moves"]["Lay_Down"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["Dragoncarrier_Walk"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"] };
                小白兔.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Crusader_Priest_Braclet_Arm"], (GameObject)BDic.keys["clothes"]["Good_hair001"], ((GameObject)BDic.keys["clothes"]["BunnyEars001"]), (GameObject)BDic.keys["clothes"]["3DGlasses001"], (GameObject)BDic.keys["clothes"]["Viking_Hair003"], (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["Pirate_Hair004"], ((GameObject)BDic.keys["clothes"]["3DGlasses001"]), (GameObject)BDic.keys["clothes"]["misc_choker001"], (GameObject)BDic.keys["clothes"]["表情2"], (GameObject)BDic.keys["clothes"]["服装6"], (GameObject)BDic.keys["clothes"]["服装8"], (GameObject)BDic.keys["clothes"]["运动胸罩"], (GameObject)BDic.keys["clothes"]["紧身衣-2"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"] };
                小白兔.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{40, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, -0.2185367f, 0.04540002f),m_scale = new Vector3(-0.1848924f, 0.09973556f, -0.1409025f)}, 
                new PropItemData() {m_colors = new int[]{6, 45},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0.00141108f, -0.04257804f),m_scale = new Vector3(-0.9017832f, 1.202378f, 1.108443f)}, 
                new PropItemData() {m_colors = new int[]{49, 45, 45},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0.0146631f, -0.02f),m_scale = new Vector3(0.923778f, 1.055746f, 1.290356f)}, 
                new PropItemData() {m_colors = new int[]{64},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0.001411259f, -0.01f, 0.001411438f),m_scale = new Vector3(1.090799f, 1.331332f, 1.06f)}, 
                new PropItemData() {m_colors = new int[]{46},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1.02f, 1f)},
                new PropItemData() {m_colors = new int[]{65},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.02058375f, -0.0425784f),m_scale = new Vector3(1.260958f, 1.903194f, 1.343052f)},
                new PropItemData() {m_colors = new int[]{65, 65, 65},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0.001f, 0f),m_scale = new Vector3(0.8577938f, 0.9031584f, 0.8268639f)},
                new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 0.9148436f)},
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1},m_isTeamColor = new bool[16],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40, 49, -1},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{-1, 40},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{46},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.4f, 0.3f, 0.22f)}};
                return 小白兔;
            }

            // 猫娘杂鱼 replaces its movement list with a single default(KeepPreferredDistance). That
            // assignment sits among the vocal lines, and the order of these field writes does not
            // matter.
            if (name == "猫娘杂鱼") {
                UnitBlueprint 喵 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                喵.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit7");
                喵.health = 40;
                喵.forceCost = 180;
                喵.sizeMultiplier = 1.1f;
                喵.damageMultiplier = 0.4f;
                喵.massMultiplier = 1.1f;
                喵.movementSpeedMuiltiplier = 1.8f;
                喵.attackSpeedMultiplier = 0.4f;
                喵.holdinigWithTwoHands = false;
                喵.voiceBundle = pairs["UNIT_ANCIENT_ARCHER_SNAKE_VoiceBundle"];
                喵.VoicePitch = 1.4f;
                喵.VocalPathData.Category = "Ancient Attack Vocals";
                喵.VocalPathData.Effect = "Archer_Snake";
               喵.MovementComponents = new List<IMovementComponent>() {default(KeepPreferredDistance)};
                喵.VocalPathData.EffectPitch = 1f;
                喵.VocalPathData.EffectVolume = 1f;
                喵.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                喵.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Mittens"]);
                喵.RightWeapon = ((GameObject)BDic.keys["weapons"]["Mittens"]);
                // Both hands use "Mittens" with identical three-slot colour data, held in two
                // separate PropItemData objects.
                喵.LeftWeaponData = new PropItemData() { m_colors = new int[]{40, -1, -1}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                喵.RightWeaponData = new PropItemData() { m_colors = new int[]{40, -1, -1}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                喵.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["BarrelArmor_LegLeft"], (GameObject)BDic.keys["moves"]["Jester_Dodge"], (GameObject)BDic.keys["moves"]["ProjectileDodge_Cool2"], (GameObject)BDic.keys["moves"]["ProjectileDodge_Cool2"], (GameObject)BDic.keys["moves"]["ProjectileDodge_Cool2"], (GameObject)BDic.keys["moves"]["Boxer_Dodge"], (GameObject)BDic.keys["moves"]["Quickdraw_Dodge"], (GameObject)BDic.keys["moves"]["ProjectileDodge_Superboxer"], (GameObject)BDic.keys["moves"]["Quickdraw_Dodge"], (GameObject)BDic.keys["moves"]["Halfling_Jump"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["Boom:笨拙踢腿"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["远程无敌躲闪"], (GameObject)BDic.keys["moves"]["近战无敌躲闪"], (GameObject)BDic.keys["moves"]["Sensei_Dodge"], (GameObject)BDic.keys["moves"]["Boom:笨拙踢腿"], (GameObject)BDic.keys["moves"]["Boom:丢人"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Boom:笨拙踢腿"] };
                // This unit wears 15 props, with 15 matching PropItemData entries.
                喵.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Viking_Hair003"], (GameObject)BDic.keys["clothes"]["Good_TimeNinjaShoes001"], (GameObject)BDic.keys["clothes"]["legacy_flagbearer_shoes002"], (GameObject)BDic.keys["clothes"]["Good_TimeninjaPTchestarmor001"], (GameObject)BDic.keys["clothes"]["catears002"], (GameObject)BDic.keys["clothes"]["PrincessHair001"], (GameObject)BDic.keys["clothes"]["Asia_MonkeyKing_Tail002"], (GameObject)BDic.keys["clothes"]["服装3"], (GameObject)BDic.keys["clothes"]["Pirate_Belt005"], (GameObject)BDic.keys["clothes"]["服装2"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["表情3"], (GameObject)BDic.keys["clothes"]["Ancient_WristGuard001"], (GameObject)BDic.keys["clothes"]["高叉裤衩"], (GameObject)BDic.keys["clothes"]["眼罩"] };
                喵.m_propData = new PropItemData[] { new PropItemData() {m_colors = new int[]{7},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.01466316f, 0.0146631f),m_scale = new Vector3(1f, 1f, 0.8313739f)}, 
                new PropItemData() {m_colors = new int[]{-1, 43},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{40, 40},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{4, -1, -1},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0.3181639f, 0.0322327f),m_scale = new Vector3(-0.4105682f, 0.2552168f, 0.3225892f)}, 
                new PropItemData() { m_colors = new int[]{-1, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, -0.02932632f, 0.02340609f),m_scale = new Vector3(1.04979f, 1.857794f, 2f)}, 
                new PropItemData() {m_colors = new int[]{-1, -1, 7},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(0.919353f, 0.7727215f, 0.8020477f)}, 
                new PropItemData() {m_colors = new int[]{40, 0},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, -0.1085624f),m_scale = new Vector3(0.5336857f, 0.3577282f, 0.7096434f)}, 
                new PropItemData() {m_colors = new int[]{40, 0},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{77},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0.1759577f, 0.1759218f),m_scale = new Vector3(-0.05422726f, -0.5278733f, -0.1422061f)}, 
                new PropItemData() {m_colors = new int[]{0, -1, -1, 0, 0, -1},m_isTeamColor = new bool[6],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.3f, 0.25f, 0.2f)}, 
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1},m_isTeamColor = new bool[20],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 0.7038307f)}, 
                new PropItemData() {m_colors = new int[]{73, 40},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{75},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1},m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, -0.2492734f, 0f),m_scale = new Vector3(1f, 1f, 0.8211355f)}};


                return 喵;
            }
            // 咕杀骑士 carries "Boom:剑士召唤". That copy's objecttospawn is the bundle asset whose
            // UnitSpawner Load pointed at the squire blueprint.
            if (name == "咕杀骑士") {
                UnitBlueprint 蝈蝈骑士 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                蝈蝈骑士.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit6");
                蝈蝈骑士.health = 15;
                蝈蝈骑士.forceCost = 800;
                蝈蝈骑士.sizeMultiplier = 1.15f;
                蝈蝈骑士.damageMultiplier = 1f;
                蝈蝈骑士.massMultiplier = 5f;
                蝈蝈骑士.movementSpeedMuiltiplier = 1f;
                蝈蝈骑士.holdinigWithTwoHands = true;
                蝈蝈骑士.voiceBundle = pairs["UNIT_FANTASYGOOD_GOOD_CLERIC_VoiceBundle"];
                蝈蝈骑士.VoicePitch = 1.20405f;
                蝈蝈骑士.VocalPathData.Category = "Fantasy Light Attack Vocals";
                蝈蝈骑士.VocalPathData.Effect = "Good Cleric";
                蝈蝈骑士.VocalPathData.EffectPitch = 1f;
                蝈蝈骑士.VocalPathData.EffectVolume = 1f;
                蝈蝈骑士.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                蝈蝈骑士.RightWeapon = ((GameObject)BDic.keys["weapons"]["Sword_Squire"]);
                蝈蝈骑士.RightWeaponData = new PropItemData() { m_colors = new int[]{-1, 41, -1}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) };
                蝈蝈骑士.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"],(GameObject)BDic.keys["moves"]["Boom:剑士召唤"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"] };
                蝈蝈骑士.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Ancient_Belt004"], (GameObject)BDic.keys["clothes"]["Crusader_Jouster_Helmet"], (GameObject)BDic.keys["clothes"]["Medieval_ShoulderPad003"], (GameObject)BDic.keys["clothes"]["连体泳衣"], (GameObject)BDic.keys["clothes"]["裙甲"], (GameObject)BDic.keys["clothes"]["魔女5"], (GameObject)BDic.keys["clothes"]["裹腿袜"], (GameObject)BDic.keys["clothes"]["misc_mask_009"], (GameObject)BDic.keys["clothes"]["Crusader_Knight_KneeArmor"], (GameObject)BDic.keys["clothes"]["Medieval_CalfArmor003"], (GameObject)BDic.keys["clothes"]["Medieval_Boots002"], (GameObject)BDic.keys["clothes"]["服装7"], (GameObject)BDic.keys["clothes"]["Medieval_ElbowArmor_Both"], (GameObject)BDic.keys["clothes"]["Medieval_ThighArmor002"], (GameObject)BDic.keys["clothes"]["misc_choker002"], (GameObject)BDic.keys["clothes"]["Medieval_ShoulderPad002"], (GameObject)BDic.keys["clothes"]["wilnyl_Gloves002"], (GameObject)BDic.keys["clothes"]["MCHelmet001"], (GameObject)BDic.keys["clothes"]["Medieval_Helmet002"], (GameObject)BDic.keys["clothes"]["Medieval_Helmet002"], (GameObject)BDic.keys["clothes"]["Crusader_HandGuard001"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["misc_egyptiancollar002"], (GameObject)BDic.keys["clothes"]["Good_TimeninjaPTchestarmor001"] };
                // The first entry uses new int[1], which yields a single colour slot with the
                // value 0. This unit wears 24 props, with 24 matching entries.
                蝈蝈骑士.m_propData = new PropItemData[]{new PropItemData() { m_colors = new int[1], m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0.2257473f, 0.04979014f), m_scale = new Vector3(0.826865f, 0.4749498f, 0.826865f) },
                new PropItemData() { m_colors = new int[]{-1, 44, 3}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, -0.008862734f, 0f), m_scale = new Vector3(0.826865f, 0.8268642f, 0.6069181f) },
                new PropItemData() { m_colors = new int[1] { 44 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0.04978943f, 0.02046323f, -0.008863211f), m_scale = new Vector3(0.7828753f, 0.6948942f, 0.8268642f) },
                new PropItemData() { m_colors = new int[2] { 44, -1 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[2] { -1, -1 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) },
                new PropItemData() { m_colors = new int[1] { -1 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) },
                new PropItemData() { m_colors = new int[1] { 44 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 0.8708539f) },
                new PropItemData() { m_colors = new int[4] { 49, 49, 49, 49 }, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, -0.03818893f, 0.02046371f), m_scale = new Vector3(0.9148414f, 0.2110108f, 0.8708535f) },
                new PropItemData() { m_colors = new int[3] { -1, -1, -1 }, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[2] { 75, -1 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(0.7388853f, 1f, 0.8708543f) }, 
                new PropItemData() { m_colors = new int[4] { -1, -1, 75, -1 }, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[2] { 44, 47 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[8] { -1, -1, 45, -1, -1, -1, 45, -1 }, m_isTeamColor = new bool[8], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1.838622f, 1f) }, 
                new PropItemData() { m_colors = new int[3] { 76, -1, -1 }, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(0.9530324f, 1f, 1.202306f) }, 
                new PropItemData() { m_colors = new int[2] { 3, 3 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[2] { 46, 43 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1.002822f, 0.8268642f) }, 
                new PropItemData() { m_colors = new int[1] { -1 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) }, 
                new PropItemData() { m_colors = new int[3] { -1, 44, 44 }, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, -0.008862734f, 0f), m_scale = new Vector3(0.7388835f, 0.8708528f, 0.9148421f) }, 
                new PropItemData() { m_colors = new int[4] { 44, 44, 44, 4 }, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, -0.03818893f, 0.02046371f), m_scale = new Vector3(0.9148418f, 0.7388842f, 0.7828739f) }, 
                new PropItemData() { m_colors = new int[4] { 44, 44, 44, 4 }, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, -0.03818893f, 0f), m_scale = new Vector3(0.8708521f, 0.7388846f, 0.7828732f) }, 
                new PropItemData() { m_colors = new int[2] { -1, -1 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(0.8034947f, 0.8034947f, 0.8621473f) }, 
                new PropItemData() { m_colors = new int[1] { 75 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.5f, -0.05f), m_scale = new Vector3(0.3f, 0.2f, 0.2f) }, 
                new PropItemData() { m_colors = new int[7] { 44, 44, 44, 44, 44, 44, 44 }, m_isTeamColor = new bool[7], m_positionOffset = new Vector3(0f, 0f, 0.01462729f), m_scale = new Vector3(1.092332f, 0.9823586f, 0.5425003f) },
                new PropItemData() { m_colors = new int[3] { 44, 48, -1 }, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0.2639006f, 0.1026061f), m_scale = new Vector3(0.5175275f, -0.3534341f, 0.1876068f) } };
                return 蝈蝈骑士;
            }

            // 护士女仆 uses KeepPreferredDistance like 猫娘杂鱼 and 吧友. Both hands get "Throw_Knife", with
            // no weapon colour data.
            if (name == "护士女仆") {
                UnitBlueprint 护士女仆 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                护士女仆.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit5");
                护士女仆.health = 40f;
                护士女仆.forceCost = 520u;
                护士女仆.sizeMultiplier = 1.12f;
                护士女仆.damageMultiplier = 1.12f;
                护士女仆.massMultiplier = 2.1f;
                护士女仆.movementSpeedMuiltiplier = 1.4f;
                护士女仆.attackSpeedMultiplier = 0.4f;
                护士女仆.holdinigWithTwoHands = false;
                护士女仆.voiceBundle = pairs["UNIT_SECRET_REDJADE_VoiceBundle"];
                护士女仆.VoicePitch = 1.089625f;
                护士女仆.VocalPathData.Category = "Secret Attack Vocals";
                护士女仆.VocalPathData.Effect = "Red Jade";
                护士女仆.VocalPathData.EffectPitch = 1f;
                护士女仆.MovementComponents = new List<IMovementComponent>() { default(KeepPreferredDistance) };
                护士女仆.VocalPathData.EffectVolume = 1f;
                护士女仆.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                护士女仆.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Throw_Knife"]);
                护士女仆.RightWeapon = ((GameObject)BDic.keys["weapons"]["Throw_Knife"]);
                护士女仆.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["Dragoncarrier_Walk"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["魅惑"], (GameObject)BDic.keys["moves"]["闪现"], (GameObject)BDic.keys["moves"]["近战无敌躲闪"], (GameObject)BDic.keys["moves"]["Boom:丧尸攻击"], (GameObject)BDic.keys["moves"]["远程无敌躲闪"], (GameObject)BDic.keys["moves"]["Sensei_Dodge"], (GameObject)BDic.keys["moves"]["Boom:丢人"], (GameObject)BDic.keys["moves"]["魅惑"], (GameObject)BDic.keys["moves"]["SwordArtParry"], (GameObject)BDic.keys["moves"]["近战无敌躲闪"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Kick_Captain_L"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["Quickdraw_Dodge"], (GameObject)BDic.keys["moves"]["Block_Samuraigiant"], (GameObject)BDic.keys["moves"]["Boom:丧尸攻击"], (GameObject)BDic.keys["moves"]["Boom:丧尸攻击"] };
                护士女仆.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Pirate_Hair004"], (GameObject)BDic.keys["clothes"]["Pirate_Hair004"], (GameObject)BDic.keys["clothes"]["HippieHair003"], (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["western_gunbelt002Empty"], (GameObject)BDic.keys["clothes"]["Tribal_Beard001"], (GameObject)BDic.keys["clothes"]["Tribal_Beard001"], (GameObject)BDic.keys["clothes"]["legacy_superpeasant_hair001"], (GameObject)BDic.keys["clothes"]["legacy_superpeasant_hair001"], (GameObject)BDic.keys["clothes"]["halloween_archer_hood001"], (GameObject)BDic.keys["clothes"]["表情5"], (GameObject)BDic.keys["clothes"]["护士服 内衣"], (GameObject)BDic.keys["clothes"]["吊带袜"], (GameObject)BDic.keys["clothes"]["服装3 - 副本"], (GameObject)BDic.keys["clothes"]["女仆装 - 副本"], (GameObject)BDic.keys["clothes"]["紫色胸罩"], (GameObject)BDic.keys["clothes"]["Good_TimeninjaPTchestarmor001"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["领带"], (GameObject)BDic.keys["clothes"]["legacy_pharao_wristband001"], (GameObject)BDic.keys["clothes"]["legacy_pharao_wristband001"] };
                // There are 22 entries, matching 22 props. The eleventh entry spells out its 20
                // false flags one by one, which gives the same array as new bool[20].
                护士女仆.m_propData = new PropItemData[]{new PropItemData() { m_colors = new int[]{10},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.002978086f, 0f),m_scale = new Vector3(1.224301f, 1.444248f, 1.158316f)}, 
                new PropItemData() { m_colors = new int[]{64}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1.085072f, 1f, 1.114398f)}, 
                new PropItemData() { m_colors = new int[]{49, 40},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(-0.08801472f, 0f, 0f),m_scale = new Vector3(0.2989916f, 0.6948963f, -0.3373239f)}, 
                new PropItemData() { m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0.02f, -0.01f),m_scale = new Vector3(1f, 1.07f, 1.1f)}, 
                new PropItemData() { m_colors = new int[]{36, 40}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, -0.05574656f, 0f), m_scale = new Vector3(-0.263936f, 0.8357996f, 0.8357996f)}, 
                new PropItemData() { m_colors = new int[]{40}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.02641988f, 0f), m_scale = new Vector3(-0.8447337f, -0.7567547f, 0.3429812f)}, 
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(0.9588325f, -0.4488285f, 0.4749491f)}, 
                new PropItemData() { m_colors = new int[]{10}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.3314519f, -0.1261678f), m_scale = new Vector3(-0.5807971f, -0.9767019f, 0.6509067f)}, 
                new PropItemData() { m_colors = new int[]{10}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.06751537f, -0.03818893f), m_scale = new Vector3(-0.6687761f, -1.020692f, 0.8268642f)}, 
                new PropItemData() { m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, -0.0675149f), m_scale = new Vector3(-0.4488287f, -0.4048394f, -0.580797f)}, 
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}, m_isTeamColor = new bool[] { false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false }, m_positionOffset = new Vector3(0f, -0.01f, 0f), m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() { m_colors = new int[]{49, 40, -1}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{49, 40}, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{36, 36}, m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{46, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{49, 40},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() { m_colors = new int[]{49, 49, 49}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(-0.06163067f, 0.2023058f, 0.1436533f), m_scale = new Vector3(0.099628f, -0.05433509f, 0.2755857f)},
                new PropItemData() {m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, -0.5f, -0.07f), m_scale = new Vector3(0.3f, 0.25f, 0.2f)},
                new PropItemData() {m_colors = new int[]{49}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{-1, 49}, m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(0.8562751f, 2f, 0.2404233f)},
                new PropItemData() { m_colors = new int[]{40}, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(0.8782698f, 1.032233f, 1.142206f)} };


                return 护士女仆;
            }
            // 吧友 has an Aztec shield on the left and an Aztec sword on the right, each with its
            // own colour data. It wears seven props, with seven matching entries.
            if (name == "吧友") {
                UnitBlueprint 吧友 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                吧友.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit2");
                吧友.health = 90;
                吧友.forceCost = 110;
                吧友.sizeMultiplier = 1.12f;
                吧友.damageMultiplier = 0.6f;
                吧友.attackSpeedMultiplier = 1.6f;
                吧友.massMultiplier = 1.9f;
                吧友.movementSpeedMuiltiplier = 1.2f;
                吧友.holdinigWithTwoHands = false;
                吧友.MovementComponents = new List<IMovementComponent>() { default(KeepPreferredDistance) };
                吧友.voiceBundle = pairs["UNIT_TRIBAL_CLUB_VoiceBundle"];
                吧友.VoicePitch = 1.4f;
                吧友.VocalPathData.Category = "Tribal Attack Vocals";
                吧友.VocalPathData.Effect = "Club";
                吧友.VocalPathData.EffectPitch = 1f;
                吧友.VocalPathData.EffectVolume = 1f;
                // This body is "蜥蜴人", which got the extra CrestTilt component in EditAsset.
                吧友.UnitBase = ((GameObject)BDic.keys["bases"]["蜥蜴人"]);
                吧友.LeftWeapon = ((GameObject)BDic.keys["weapons"]["Aztec_Shield_02"]);
                吧友.RightWeapon = ((GameObject)BDic.keys["weapons"]["Aztec_Sword_02"]);
                吧友.LeftWeaponData = new PropItemData() { m_colors = new int[]{3, -1, -1, -1}, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                吧友.RightWeaponData = new PropItemData() { m_colors = new int[2] { -1, -1 }, m_isTeamColor = new bool[2], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) };
                吧友.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["Vampire_Jump"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Fencer_Dodge"], (GameObject)BDic.keys["moves"]["Ballooner_Jump"], (GameObject)BDic.keys["moves"]["Vampire_Jump"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"], (GameObject)BDic.keys["moves"]["Boom:眩晕攻击"], (GameObject)BDic.keys["moves"]["Boom:鳞甲"] };
                吧友.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["Farmer_Hat001"], (GameObject)BDic.keys["clothes"]["raptorrider_hair001"], ((GameObject)BDic.keys["clothes"]["legacy_blowdart_legwrap001"]), (GameObject)BDic.keys["clothes"]["Good_Elephantrider_necklace001"], (GameObject)BDic.keys["clothes"]["Tribal_ArmBand"], (GameObject)BDic.keys["clothes"]["legacy_pharao_Upperwristband001"], (GameObject)BDic.keys["clothes"]["兜裆布"] };
                吧友.m_propData = new PropItemData[] { new PropItemData() {m_colors = new int[]{64, 3, 64}, m_isTeamColor = new bool[3], m_positionOffset = new Vector3(0f, 0.1685902f, 0f), m_scale = new Vector3(0.3782636f, 0.5395582f, 0.4222531f)}, 
                new PropItemData() {m_colors = new int[]{28, 1, 65},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0.2154738f, -0.004473269f),m_scale = new Vector3(0.5292125f, 0.7491593f, 0.7858174f)}, 
                new PropItemData() {m_colors = new int[]{65, -1},m_isTeamColor = new bool[]{ false, false },m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1.319683f)}, 
                new PropItemData() {m_colors = new int[]{-1},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{65},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{-1},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{63, 59, 64},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)} };

                return 吧友;
            }

            // 杂鱼兔 is the cheapest unit at a force cost of 70. Its LeftWeapon is set to null
            // explicitly, and only the right hand carries "g18手枪武器" with "P_Ppsh".
            if (name == "杂鱼兔")
            {
                UnitBlueprint 杂鱼兔 = SLMATool.CreateUnit(name, null, ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国"), null);
                杂鱼兔.Entity.SpriteIcon = ModAssets.GetAssetBundle("base").LoadAsset<Sprite>("Unit1");
                杂鱼兔.health = 19.5f;
                杂鱼兔.forceCost = 70;
                杂鱼兔.sizeMultiplier = 1.1f;
                杂鱼兔.damageMultiplier = 1.2f;
                杂鱼兔.massMultiplier = 2f;
                杂鱼兔.movementSpeedMuiltiplier = 0.6999999f;
                杂鱼兔.attackSpeedMultiplier = .2f;
                杂鱼兔.holdinigWithTwoHands = true;
                杂鱼兔.voiceBundle = pairs["UNIT_ANCIENT_SARISSA_VoiceBundle"];
                杂鱼兔.VoicePitch = 1.128647f;
                杂鱼兔.VocalPathData.Category = "Ancient Attack Vocals";
                杂鱼兔.VocalPathData.Effect = "SpearUnit";
                杂鱼兔.VocalPathData.EffectPitch = 1f;
                杂鱼兔.VocalPathData.EffectVolume = 1f;
                杂鱼兔.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                杂鱼兔.LeftWeapon = null;
                杂鱼兔.RightWeapon = ((GameObject)BDic.keys["weapons"]["g18手枪武器"]);
                杂鱼兔.rightProjectile = ((GameObject)BDic.keys["projectiles"]["P_Ppsh"]).GetComponentInChildren<ProjectileEntity>();
                杂鱼兔.RightWeaponData = new PropItemData() { m_colors = new int[1] { -1 }, m_isTeamColor = new bool[1], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f) };
                杂鱼兔.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["Boom:笨拙踢腿"], (GameObject)BDic.keys["moves"]["Boom:宙斯行走"], (GameObject)BDic.keys["moves"]["Move_tankrider"] };
                杂鱼兔.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["misc_artemis_hair001"], ((GameObject)BDic.keys["clothes"]["BunnyEars001"]), (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["服装4"], (GameObject)BDic.keys["clothes"]["服装6"], (GameObject)BDic.keys["clothes"]["服装7"], (GameObject)BDic.keys["clothes"]["服装8"], (GameObject)BDic.keys["clothes"]["Viking_Hair003"], (GameObject)BDic.keys["clothes"]["Glasses003"], (GameObject)BDic.keys["clothes"]["misc_mask_013"], (GameObject)BDic.keys["clothes"]["服装5"], (GameObject)BDic.keys["clothes"]["western_gunbelt002Empty"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["条形码"] };
                // There are 14 entries, matching 14 props.
                杂鱼兔.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{49, 66, 40},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.4f, 0.3f, 0.22f)}, 
                                                       new PropItemData() {m_colors = new int[]{-1, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0.02046347f),m_scale = new Vector3(0.6948963f, 1.055746f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1.03f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{-1, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{49, -1, -1},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{2, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{-1, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                                                       new PropItemData() {m_colors = new int[]{66},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.05f, 0f),m_scale = new Vector3(1.099664f, 1.495569f, 1.354738f)}, 
                                                       new PropItemData() {m_colors = new int[]{45, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, -0.03818893f, 0f),m_scale = new Vector3(1f, 0.879717f, 1f)}, 
                                                       new PropItemData() { m_colors = new int[]{-1, -1, -1},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 0.6597694f)}, 
                                                       new PropItemData() { m_colors = new int[]{49, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                                                       new PropItemData() { m_colors = new int[]{-1, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0.1466314f, 0.05865264f),m_scale = new Vector3(0.1173052f, 0.3079261f, 0.6745045f)}, 
                                                       new PropItemData() { m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.3f, 0.3f, 0.2f)}, 
                                                       new PropItemData() {m_colors = new int[]{-1},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}};

                return 杂鱼兔;
            }
            // Names matched by none of the ten checks fall through to null. BuildRoster discards
            // every return value.
            return null;
        }

        /// <summary>
        /// 声明而已 
        /// </summary>
        public static void BuildRoster()
        {
            // BuildRoster discards each BuildUnit result, so the units reach the faction only
            // through CreateUnit's own handling. The order of these calls does not decide the
            // final order, because the sort below reorders the faction.
            BuildUnit("杂鱼兔");
            BuildUnit("吧友");
            BuildUnit("邪灵术士");
            BuildUnit("摩托骑手");
            BuildUnit("护士女仆");
            BuildUnit("咕杀骑士");
            BuildUnit("猫娘杂鱼");
            BuildUnit("巨型机娘");
            BuildUnit("“艺术既是暴炸”");
            BuildUnit("小白兔");
            // Every unit the bundle faction "星怒帝国" holds at this point is copied, including any it
            // held before these builds.
            List<UnitBlueprint> us = new List<UnitBlueprint>();
            foreach (UnitBlueprint q in ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国").Units)
            {
                us.Add(q);
            }
            // The sort is ascending by forceCost. With the values above, the order is 杂鱼兔 70, 吧友
            // 110, 猫娘杂鱼 180, 摩托骑手 240, 护士女仆 520, 小白兔 660, 咕杀骑士 800, 邪灵术士 1100, 巨型机娘 3800, “艺术既是暴炸”
            // 10000. List.Sort is not stable, so units with equal costs may come out in any order.
            us.Sort((UnitBlueprint unit1, UnitBlueprint unit2) =>
            {
                return unit1.forceCost.CompareTo(unit2.forceCost);
            });
            // The sorted array is written back to the same bundle faction asset, replacing its
            // Units array.
            ModAssets.GetAssetBundle("base").LoadAsset<Faction>("星怒帝国").Units = us.ToArray();
        }

        /// <summary>
        /// Only "巨型机娘" and "摩托骑手" are handled. Any other name returns null, and BuildUnit uses the
        /// result immediately, so an unmatched name would throw there. Each rider is named with
        /// "-骑手" appended and is created with a null faction, where the mounts pass "星怒帝国".
        /// </summary>
        public static UnitBlueprint BuildRider(string name)
        {


            if (name == "巨型机娘") {
                // For example, this call creates "巨型机娘-骑手". The caller then sets its attack speed
                // to 0.25 after this returns.
                UnitBlueprint 巨型机娘骑士 = SLMATool.CreateUnit(name + "-骑手", null, null, null);
                巨型机娘骑士.health = 25f;
                巨型机娘骑士.forceCost = 500;
                巨型机娘骑士.sizeMultiplier = 1f;
                巨型机娘骑士.damageMultiplier = 0.25f;
                巨型机娘骑士.massMultiplier = 0.75f;
                巨型机娘骑士.movementSpeedMuiltiplier = 1f;
                巨型机娘骑士.holdinigWithTwoHands = false;
                巨型机娘骑士.voiceBundle = pairs["UNIT_ANCIENT_SARISSA_VoiceBundle"];
                巨型机娘骑士.VoicePitch = 1.344298f;
                巨型机娘骑士.VocalPathData.Category = "Ancient Attack Vocals";
                巨型机娘骑士.VocalPathData.Effect = "SpearUnit";
                巨型机娘骑士.VocalPathData.EffectPitch = 1f;
                巨型机娘骑士.VocalPathData.EffectVolume = 1f;
                巨型机娘骑士.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                // The left hand holds "HalflingGrab" with no colour data. The right hand holds
                // "Neon_PulseSMG" with four colour slots.
                巨型机娘骑士.LeftWeapon = ((GameObject)BDic.keys["weapons"]["HalflingGrab"]);
                巨型机娘骑士.RightWeapon = ((GameObject)BDic.keys["weapons"]["Neon_PulseSMG"]);
                巨型机娘骑士.RightWeaponData = new PropItemData() { m_colors = new int[]{40, -1, -1, -1}, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                巨型机娘骑士.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["死亡抽搐"], (GameObject)BDic.keys["moves"]["Move_Bombcannon_pirate"], (GameObject)BDic.keys["moves"]["Kick_Captain_L"], (GameObject)BDic.keys["moves"]["Boom:减少嘲讽值"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡乳射"] };
                // The rider wears four props, with four matching PropItemData entries.
                巨型机娘骑士.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["misc_choker001"], (GameObject)BDic.keys["clothes"]["服装2"], (GameObject)BDic.keys["clothes"]["表情2"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"] };
                巨型机娘骑士.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 0.9148436f)}, 
                new PropItemData() {m_colors = new int[]{0, 40, -1, 0, 0, 42},m_isTeamColor = new bool[6],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1},m_isTeamColor = new bool[16],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{40},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.3f, 0.2f, 0.2f)}};





                return 巨型机娘骑士;
            }

            if (name == "摩托骑手") {
                // For example, this call creates "摩托骑手-骑手". Its attack speed is set to 0.5 by
                // BuildUnit after this returns.
                UnitBlueprint 摩托骑手骑士 = SLMATool.CreateUnit(name + "-骑手", null, null, null);

                摩托骑手骑士.health = 50;
                摩托骑手骑士.forceCost = 910;
                摩托骑手骑士.sizeMultiplier = 1;
                摩托骑手骑士.damageMultiplier = 1;
                摩托骑手骑士.massMultiplier = 1;
                摩托骑手骑士.movementSpeedMuiltiplier = 1.5f;
                摩托骑手骑士.holdinigWithTwoHands = true;
                摩托骑手骑士.voiceBundle = pairs["UNIT_SECRET_CAVALRYONHORSE_VoiceBundle"];
                摩托骑手骑士.VoicePitch = 1.4f;
                摩托骑手骑士.VocalPathData.Category = "Secret Attack Vocals";
                摩托骑手骑士.VocalPathData.Effect = "Cavalry";
                摩托骑手骑士.VocalPathData.EffectPitch = 1f;
                摩托骑手骑士.VocalPathData.EffectVolume = 1f;
                摩托骑手骑士.UnitBase = ((GameObject)BDic.keys["bases"]["改造比例"]);
                // The rider carries only "MAC-10", with 11 colour slots. It wears 11 props, with
                // 11 matching PropItemData entries.
                摩托骑手骑士.RightWeapon = ((GameObject)BDic.keys["weapons"]["MAC-10"]);
                摩托骑手骑士.RightWeaponData = new PropItemData() { m_colors = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}, m_isTeamColor = new bool[11], m_positionOffset = new Vector3(0f, 0f, 0f), m_scale = new Vector3(1f, 1f, 1f)};
                摩托骑手骑士.objectsToSpawnAsChildren = new GameObject[] { (GameObject)BDic.keys["moves"]["死亡喷射"], (GameObject)BDic.keys["moves"]["Boom:增加嘲讽值"], (GameObject)BDic.keys["moves"]["龟甲"], (GameObject)BDic.keys["moves"]["死亡乳射"], (GameObject)BDic.keys["moves"]["死亡抽搐"] };
                摩托骑手骑士.m_props = new GameObject[] { (GameObject)BDic.keys["clothes"]["MCHelmet001"], (GameObject)BDic.keys["clothes"]["小夹克"], (GameObject)BDic.keys["clothes"]["胸罩"], (GameObject)BDic.keys["clothes"]["服装1 - 副本 (2)"], ((GameObject)BDic.keys["clothes"]["南半球1"]), (GameObject)BDic.keys["clothes"]["Pirate_Belt004"], (GameObject)BDic.keys["clothes"]["服装3"], (GameObject)BDic.keys["clothes"]["Good_Timeninja_PTmask001"], (GameObject)BDic.keys["clothes"]["Western_shoes001"], (GameObject)BDic.keys["clothes"]["Renaissance_LegWarmer001"], (GameObject)BDic.keys["clothes"]["眼罩"] };
                摩托骑手骑士.m_propData = new PropItemData[]{new PropItemData() {m_colors = new int[]{-1, 3, -1},m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, -0.01466316f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{4, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)}, 
                new PropItemData() {m_colors = new int[]{6},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{48},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{-1, -1},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, -1.192093E-07f, -0.0293265f),m_scale = new Vector3(1.155374f, 0.3812417f, 1.155374f)}, 
                new PropItemData() {m_colors = new int[]{49, 49},m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f)},
                new PropItemData() {m_colors = new int[]{-1},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, -0.09832439f, 0.2096016f)},
                new PropItemData() {m_colors = new int[]{6},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.07331562f, 0f),m_scale = new Vector3(1f, 0.87f, 0.938441f)},
                new PropItemData() {m_colors = new int[]{49},m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, -0.5f, -0.05f),m_scale = new Vector3(0.3f, 0.2f, 0.2f)}, 
                new PropItemData() { m_colors = new int[4] { -1, -1, -1, -1 }, m_isTeamColor = new bool[4], m_positionOffset = new Vector3(0f, -0.2199472f, 0f), m_scale = new Vector3(1f, 0.9384413f, 0.7331572f) } };



                return 摩托骑手骑士;
            }
            return null;
        }
        /// <summary>
        /// A countdown component that RegisterContent adds to every registered prop. Whenever the
        /// countdown runs out, it reapplies the team colour to each TeamColor below it.
        /// </summary>
        public class TeamColorRefresh : MonoBehaviour
        {
            /// <summary>
            /// C holds the seconds left until the next refresh and starts at 0. The first Update
            /// therefore refreshes at once, then every 5 seconds. For example, with 0.02 s frames C
            /// drops from 0 to -0.02 and triggers, resets to 5, and triggers again after about 250
            /// frames.
            /// </summary>
            public float C;
            public void Update()
            {
                C -= Time.deltaTime;
                if (C <= 0)
                {
                    foreach (TeamColor tc in GetComponentsInChildren<TeamColor>())
                    {
                        // Only TeamColors whose private m_renderMaterialWrapper is non-null are
                        // refreshed, read through the GetField reflection helper. The renderer
                        // wrapper is registered again with null before SetTeamColor is called.
                        if (tc.GetField("m_renderMaterialWrapper") != null)
                        {
                            tc.RegisterRenderersMaterialWrapper(null);
                            // GetComponentInParent searches this object and then its ancestors.
                            // The component needs a Unit somewhere on that path, or reading Team
                            // throws NullReferenceException.
                            tc.SetTeamColor(GetComponentInParent<Unit>().Team);
                        }

                    }
                    // The timer is reset to 5 only after a refresh, so the interval is measured
                    // from the frame where C reached zero or below.
                    C = 5f;
                }
            }
        }
    }
}
