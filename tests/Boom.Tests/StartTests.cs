/*
 * Checks what the plug-in's start leaves on the shared host. It waits for the game's services
 * before loading, registers bundle content in the game's tables, builds pooled ability copies,
 * assembles the faction roster, and indexes game assets under cleaned names. Most asserts compare
 * bundle assets by identity against HelpLibrary, the content database's loader table read by
 * reflection, the SLMA dictionaries and the object pool. HostFixture's log snapshots, taken before
 * and after AddServices, let the first test tell when loading happened.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx.Bootstrap;
using FhpSLib;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.AI.Components.Modifiers;
using Landfall.TABS.UnitEditor;
using Landfall.TABS.Workshop;
using LANTEVEL;
using SLMA.UPool;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5: the start, content registration, abilities, the faction roster and the asset index.</summary>
[Collection("host")]
public class StartTests
{
    readonly HostFixture host;
    public StartTests(HostFixture host) => this.host = host;

    static AssetBundle Bundle => ModAssets.GetAssetBundle("base");
    static T Game<T>(string name) where T : Object => Resources.FindObjectsOfTypeAll<T>().First(o => o.name == name);
    /// <summary>
    /// Reads the content database's private m_nonStreamableAssets table, keyed by DatabaseID, to
    /// confirm that registered assets are known to the loader as well as to HelpLibrary.
    /// </summary>
    static Dictionary<DatabaseID, Object> LoaderTable => (Dictionary<DatabaseID, Object>)DM.ContentDatabase.Instance().AssetLoader.GetField("m_nonStreamableAssets");

    [Fact]
    public void PluginWaitsForTheServicesThenLoads()
    {
        MonoBehaviour plugin = Assert.Single(Chainloader.Plugins);
        Assert.Equal("Plugin", plugin.GetType().Name);
        // Before the services exist, the plug-in has logged "here" but not its success line. After
        // AddServices, the success line is followed directly by two fixed lines.
        Assert.Contains("here", host.LogBeforeServices);
        Assert.DoesNotContain("Loaded Boom Successfully", host.LogBeforeServices);
        Assert.Equal(new[] { "Loaded Boom Successfully", "Boomis made by ExampleStudio", "NorriRowished you a pleasant trip" },
            host.LogAfterLoad.Skip(host.LogAfterLoad.IndexOf("Loaded Boom Successfully")).Take(3));
        // A TakeDamage prefix owned by the Boom Harmony id shows that the plug-in's patches were
        // applied.
        Assert.Contains(Harmony.GetPatchInfo(typeof(HealthHandler).GetMethod("TakeDamage")).Prefixes, p => p.owner == "Boom");
    }

    [Fact]
    public void BundleContentIsRegisteredWithTheGame()
    {
        Assert.Equal("baozha", Bundle.name);
        // Only bundle objects with a CharacterItem are checked. Each must sit in the HelpLibrary
        // table for its kind, and anything that is not a weapon, prop or ability is expected among
        // the unit bases.
        foreach (GameObject asset in Bundle.LoadAllAssets<GameObject>().Where(a => a.GetComponent<CharacterItem>()))
        {
            CharacterItem item = asset.GetComponent<CharacterItem>();
            var table = item is WeaponItem ? HelpLibrary.m_weapons : item is PropItem ? HelpLibrary.m_characterProps : item is SpecialAbility ? HelpLibrary.m_combatMoves : HelpLibrary.m_unitBases;
            Assert.Same(asset, table[item.Entity.GUID]);
            Assert.Same(asset, LoaderTable[item.Entity.GUID]);
            // RegisteredAsset.id is the weapon's index in BoomMod.weapons, or a fixed marker for
            // other kinds: -2 for props, -3 for abilities and -1 for bases. The weapon checked
            // below sits at index 0, so its id is 0.
            int id = item is WeaponItem ? BoomMod.weapons.IndexOf(asset) : item is PropItem ? -2 : item is SpecialAbility ? -3 : -1;
            Assert.Equal((id, asset.name), (asset.GetComponent<RegisteredAsset>().id, asset.GetComponent<RegisteredAsset>().name));
            // Props also gain TeamColorRefresh and are hidden from the editor.
            if (item is PropItem) Assert.Equal((true, false), ((bool)asset.GetComponent<BoomMod.TeamColorRefresh>(), (bool)item.GetField("m_showInEditor")));
        }
        Assert.Equal(0, BoomMod.weapons.IndexOf(Bundle.LoadAsset<GameObject>("g18手枪武器")));

        GameObject eyes = Bundle.LoadAsset<GameObject>("表情2");
        Assert.True(eyes.GetComponent<ForeignEyeCleanup>());
        // The ShowProps faction has a show unit for this eye prop. That unit has 1000 health,
        // wears only this prop and stands on the bundle's body base.
        UnitBlueprint eyeShow = ((Faction)SLMATool.SLMADic["ShowProps"]).Units.Single(u => u.name == "表情2 ShowUnit");
        Assert.Equal((1000f, eyes, Bundle.LoadAsset<GameObject>("改造比例")), (eyeShow.health, Assert.Single(eyeShow.m_props), eyeShow.UnitBase));
        UnitBlueprint bike = ((Faction)SLMATool.SLMADic["ShowProps"]).Units.Single(u => u.name == "摩托模型 ShowUnit");
        // The bike's show unit moves 1.5 times faster and has a single game rider, read through
        // the private Riders field. Its only movement component is NeverStopRunning.
        Assert.Equal((1.5f, "UNIT_GAME_70"), (bike.movementSpeedMuiltiplier, Assert.Single((UnitBlueprint[])bike.GetField("Riders")).name));
        Assert.IsType<NeverStopRunning>(Assert.Single(bike.MovementComponents));

        Assert.True(Bundle.LoadAsset<GameObject>("死亡抽搐").GetComponent<DeathTwitch>());
        CapsuleCollider[] shell = Bundle.LoadAsset<GameObject>("龟甲").GetComponentsInChildren<CapsuleCollider>();
        Assert.Equal(2, shell.Length);
        Assert.All(shell, c => Assert.Equal("Ancient Hits/Shield", c.GetComponent<CollisionSound>().SoundEffectRef));
        Assert.True(Bundle.LoadAsset<GameObject>("蜥蜴人").transform.GetChild(0).GetChild(0).GetComponent<CrestTilt>());
        // The bundle body's team colour uses material slot 1 with the same red and blue materials
        // as the game's Humanoid, and its eye spawner uses the game's GooglyEye.
        TeamColor humanoid = Game<GameObject>("Humanoid").GetComponentInChildren<TeamColor>(), body = Bundle.LoadAsset<GameObject>("改造比例").GetComponentInChildren<TeamColor>();
        Assert.Equal((1, humanoid.redMaterial, humanoid.blueMaterial), (body.materialID, body.redMaterial, body.blueMaterial));
        Assert.Same(Game<GameObject>("GooglyEye"), Bundle.LoadAsset<GameObject>("改造比例").GetComponentInChildren<EyeSpawner>().eyeObject);
        Assert.True(SLMATool.SLMADic.ContainsKey("Dev_Faction"));
        // The Boom Hits sound category comes after Ancient Hits and Minotaur.
        Assert.Equal(new[] { "Ancient Hits", "Minotaur", "Boom Hits" }, Host.Sound.soundBank.Categories.Select(c => c.CategoryName));
        Assert.Contains(WorkshopContentType.UnitPreset, Host.ModIO.refreshed);
        // Exactly one SceneHooks holder exists, flagged HideAndDontSave so it is hidden and not
        // saved.
        GameObject holder = Resources.FindObjectsOfTypeAll<SceneHooks>().Single().gameObject;
        Assert.Equal(("爆炸", HideFlags.HideAndDontSave), (holder.name, holder.hideFlags));
        Assert.Same(Bundle.LoadAsset<GameObject>("觉醒特效"), Bundle.LoadAsset<GameObject>("兵种觉醒").GetComponent<AwakeningEffect>().effect);
    }

    [Fact]
    public void AbilitiesArePooledCopiesWithTheirOwnParts()
    {
        // The twelve named abilities plus the two PerMove variants are the fourteen distinct
        // entities counted below, and every pooled copy's name carries a "Boom:" prefix.
        string[] abilities = { "丢人", "宙斯行走", "树巨人行走", "剑士召唤", "骷髅召唤", "眩晕攻击", "增加嘲讽值", "减少嘲讽值", "不易摔倒", "笨拙踢腿", "丧尸攻击", "鳞甲" };
        GameObject Pool(string name) => MyPool.GetObject(name);
        SpecialAbility Ability(string name) => Pool(name).GetComponentInChildren<SpecialAbility>();
        Sprite Sprite(string name) => (Sprite)SLMALoader.SDic["sprites"][name];
        Assert.All(abilities.Append("PerMove-").Append("PerMove"), n => Assert.Equal("Boom:" + n, Pool(n).name));
        Assert.Equal(14, abilities.Append("PerMove-").Append("PerMove").Select(n => Ability(n).Entity).Distinct().Count());
        // Only the twelve named abilities must carry exactly one tag; the PerMove pair is left out
        // of this check.
        Assert.All(abilities, n => Assert.Equal("爆炸", Assert.Single(Ability(n).tags).value));

        GameObject halfling = (GameObject)SLMALoader.SDic["moves"]["Halfling_Jump"];
        // The PerMove copies have no DodgeMove and no events, while the game's Halfling_Jump still
        // has one of each.
        Assert.All(new[] { "PerMove-", "PerMove" }, n => Assert.Equal((0, 0), (Pool(n).GetComponentsInChildren<DodgeMove>().Length, Pool(n).GetComponentInChildren<ConditionalEvent>().events.Length)));
        Assert.Equal((1, 1), (halfling.GetComponentsInChildren<DodgeMove>().Length, halfling.GetComponent<ConditionalEvent>().events.Length));

        Assert.Equal(5f, Pool("丢人").GetComponent<GhostScream>().CD);
        WalkStyle zeus = Pool("宙斯行走").GetComponent<WalkStyle>(), tree = Pool("树巨人行走").GetComponent<WalkStyle>();
        Assert.Equal((2f, 15f, 1f, 0f, 0f), (zeus.stepMultiplier, zeus.turnSpeed, zeus.animationMultiplier, zeus.balanceMultiplier, zeus.balanceForceMultiplier));
        Assert.Equal((2f, 18f, 0.3f, 1.7f, 0.5f), (tree.stepMultiplier, tree.turnSpeed, tree.animationMultiplier, tree.balanceMultiplier, tree.balanceForceMultiplier));
        Assert.All(new[] { "宙斯行走", "树巨人行走" }, n => Assert.Same(Sprite("Foolish_Jump1"), Ability(n).Entity.SpriteIcon));

        // Both summons have cooldown 10 and distance 3 and spawn the bundle object of the same
        // name, whose UnitSpawner names the game unit to call. Each keeps exactly one DodgeMove
        // with force multiplier 3.
        foreach (var (name, icon, unit) in new[] { ("剑士召唤", "Charge_Knight1", "UNIT_MEDIEVAL_SQUIRE"), ("骷髅召唤", "Fear_Skeleton1", "UNIT_HALLOWEEN_SKELETONWARRIOR") })
        {
            Summoner summon = Pool(name).GetComponent<Summoner>();
            Assert.Equal((10f, 3f, Bundle.LoadAsset<GameObject>(name)), (summon.CD, summon.distance, summon.objecttospawn));
            Assert.Equal(unit, summon.objecttospawn.GetComponentInChildren<UnitSpawner>().unitBlueprint.name);
            Assert.Same(Sprite(icon), Ability(name).Entity.SpriteIcon);
            Assert.Equal(3f, Assert.Single(Pool(name).GetComponents<DodgeMove>()).forceMultiplier);
        }

        WeaponHitEffect stun = Pool("眩晕攻击").GetComponent<WeaponHitEffect>();
        // The stun attack applies the bundle's E_眩晕 effect. Like the zombie attack below, it has
        // no icon.
        Assert.Equal((Bundle.LoadAsset<GameObject>("E_眩晕").GetComponent<UnitEffectBase>(), null), (stun.unitEffect, Ability("眩晕攻击").Entity.SpriteIcon));
        // The two taunt abilities have the same size of mul with opposite signs.
        Assert.Equal((0.4f, -0.4f), (Pool("增加嘲讽值").GetComponent<Taunt>().mul, Pool("减少嘲讽值").GetComponent<Taunt>().mul));
        Assert.Equal(0.0001f, Pool("不易摔倒").GetComponentInChildren<Wings>().flightForce);

        GameObject kick = (GameObject)SLMALoader.SDic["moves"]["Kick"];
        CollisionWeapon clumsy = Pool("笨拙踢腿").GetComponentInChildren<CollisionWeapon>();
        // The clumsy kick deals a static 30 damage with a MoveDamageScaler and borrows the
        // Taekwondo jump-kick icon. Its first event condition is 8, while the game's Kick keeps 2,
        // so the change lives on the pooled copy.
        Assert.Equal((30f, true, true), (clumsy.damage, clumsy.staticDamageValue, (bool)Pool("笨拙踢腿").GetComponent<MoveDamageScaler>()));
        Assert.Same(((GameObject)SLMALoader.SDic["moves"]["JumpKick_Taekwondo_L"]).GetComponent<SpecialAbility>().Entity.SpriteIcon, Ability("笨拙踢腿").Entity.SpriteIcon);
        Assert.Equal((8f, 2f), (Pool("笨拙踢腿").GetComponent<ConditionalEvent>().events[0].conditions[0].value, kick.GetComponent<ConditionalEvent>().events[0].conditions[0].value));

        Assert.Equal((true, null), ((bool)Pool("丧尸攻击").GetComponent<ZombieAttack>(), Ability("丧尸攻击").Entity.SpriteIcon));
        Assert.True(Pool("鳞甲").GetComponent<ArmourLayer>());
        Assert.Same(Bundle.LoadAsset<GameObject>("龟甲").GetComponent<SpecialAbility>().Entity.SpriteIcon, Ability("鳞甲").Entity.SpriteIcon);

        Faction faction = Bundle.LoadAsset<Faction>("星怒帝国");
        // The faction is registered under its GUID both in HelpLibrary and in the loader table.
        Assert.Equal((faction, faction), (HelpLibrary.m_factions[faction.Entity.GUID], LoaderTable[faction.Entity.GUID]));
        Assert.Equal(11, BoomMod.pairs.Count);
    }

    [Fact]
    public void RosterListsTenUnitsByCostWithTheirParts()
    {
        UnitBlueprint[] units = Bundle.LoadAsset<Faction>("星怒帝国").Units;
        Assert.Equal(new[] { "杂鱼兔", "吧友", "猫娘杂鱼", "摩托骑手", "护士女仆", "小白兔", "咕杀骑士", "邪灵术士", "巨型机娘", "“艺术既是暴炸”" }, units.Select(u => u.name));
        // The costs are compared with their own sorted sequence, so units must be in ascending
        // forceCost order, with ties allowed.
        Assert.Equal(units.Select(u => u.forceCost).OrderBy(c => c), units.Select(u => u.forceCost));
        foreach (string mounted in new[] { "摩托骑手", "巨型机娘" })
            Assert.Equal(mounted + "-骑手", Assert.Single((UnitBlueprint[])units.Single(u => u.name == mounted).GetField("Riders")).name);

        UnitBlueprint sorcerer = units.Single(u => u.name == "邪灵术士");
        Assert.Equal((Bundle.LoadAsset<GameObject>("改造比例"), Game<GameObject>("Thrower_WheelBarrowApple"), Game<GameObject>("p_Necromancer_skull")),
            (sorcerer.UnitBase, sorcerer.LeftWeapon, sorcerer.rightProjectile.gameObject));
        // Four of the sorcerer's spawned children are the pooled summon ability, which matches the
        // four skeletons seen in the summon battle test.
        Assert.Equal(4, sorcerer.objectsToSpawnAsChildren.Count(m => m == MyPool.GetObject("骷髅召唤")));
        // The props and prop-data arrays stay paired, with 22 entries each.
        Assert.Equal((22, 22), (sorcerer.m_props.Length, sorcerer.m_propData.Length));
        Assert.Same(Bundle.LoadAsset<GameObject>("蜥蜴人"), units.Single(u => u.name == "吧友").UnitBase);
        Assert.Equal("Boom##Unit2", units.Single(u => u.name == "巨型机娘").Entity.UnlockKey);

        // An unknown unit name, or a unit that has no rider, gives null instead of throwing.
        Assert.Null(BoomMod.BuildUnit("无名"));
        Assert.Null(BoomMod.BuildRider("邪灵术士"));
    }

    [Fact]
    public void AssetIndexCleansNamesAndKeepsDuplicates()
    {
        // Each test object is created inactive with one component, and that component decides
        // which index list the object falls into.
        GameObject Make(string name, System.Type type) { var go = new GameObject(name); go.SetActive(false); go.AddComponent(type); return go; }
        GameObject[] made =
        {
            Make("TestBlade_1 Weapons_VB", typeof(WeaponItem)), Make("TestBlade", typeof(WeaponItem)), Make("TestBlade", typeof(WeaponItem)),
            Make("CP_TestHat_1 Weapons_VB", typeof(PropItem)), Make("TestMove_1 Prefabs_VB_4 Moves_VB", typeof(SpecialAbility)),
            Make("TestShot_2 Projectiles_VB_3 Effects_VB", typeof(ProjectileEntity)), Make("TestBody_0 UnitBases_VB", typeof(Unit)),
        };
        var index = new AssetIndex();
        index.Init();
        // The five lists appear in this insertion order.
        Assert.Equal(new[] { "weapons", "clothes", "moves", "projectiles", "bases" }, index.keys.Keys);
        // The names are cleaned, for example "TestBlade_1 Weapons_VB" becomes "TestBlade", and
        // duplicates are all kept under the bare name, then one dash, then two dashes. Sorting by
        // position in made checks that all three objects are present without fixing which key each
        // one got.
        Assert.Equal(made.Take(3), new[] { "TestBlade", "TestBlade-", "TestBlade--" }.Select(k => index.keys["weapons"][k]).OrderBy(o => System.Array.IndexOf(made, o)));
        // Clothes keep the text after CP_, while moves, projectiles and bases are cut at their
        // first underscore in these examples; "TestMove_1 Prefabs_VB_4 Moves_VB" becomes
        // "TestMove".
        Assert.Same(made[3], index.keys["clothes"]["TestHat_1 Weapons_VB"]);
        Assert.Same(made[4], index.keys["moves"]["TestMove"]);
        Assert.Same(made[5], index.keys["projectiles"]["TestShot"]);
        Assert.Same(made[6], index.keys["bases"]["TestBody"]);
        // Init cannot be run twice: calling it again on the same index throws ArgumentException.
        Assert.Throws<System.ArgumentException>(() => index.Init());
        // Destroy takes effect at the end of the frame, so a step runs to remove the objects
        // before other tests scan the scene.
        foreach (GameObject go in made) Object.Destroy(go);
        EngineHost.Step();
    }
}
