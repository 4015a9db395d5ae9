/*
 * Each test spawns units through Spawn, drives the stub engine with Step or Run, then checks
 * health, damage counters or blueprint values. Because the moves write to the shared blueprint,
 * Spawn records six tuning fields of each blueprint it uses. Dispose destroys the units, writes
 * the recorded values back in reverse order, restores the earlier game state, and steps one frame
 * so that the queued destroys take effect. xUnit makes a fresh instance per test, so the
 * constructor and Dispose bracket every test. The "host" collection keeps these tests from running
 * in parallel with other tests that share the fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FhpSLib;
using Landfall.TABS;
using Landfall.TABS.GameState;
using LANTEVEL;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 10 to 13 and 23 in battle: armour, taunt, walk styles, clumsy kick, team colours.</summary>
[Collection("host")]
public class BattleRulesTests : IDisposable
{
    /// <summary>
    /// These public UnitBlueprint fields are read and written by name through reflection. A name
    /// that is not a public instance field makes GetField return null, and Spawn then throws.
    /// </summary>
    static readonly string[] Tuning = { "targetingPriorityMultiplier", "stepMultiplier", "turnSpeed", "animationMultiplier", "balanceMultiplier", "balanceForceMultiplier" };
    readonly List<Unit> units = new List<Unit>();
    /// <summary>
    /// There is one entry per field per spawn, so two units of one blueprint record it twice.
    /// Dispose reverses the list, so the value from the first spawn is written last and wins.
    /// </summary>
    readonly List<(UnitBlueprint, string, object)> saved = new List<(UnitBlueprint, string, object)>();
    /// <summary>
    /// A field initializer runs before the constructor body, so this holds the state from before
    /// the test switched to battle.
    /// </summary>
    readonly GameState state = Host.State.GameState;

    public BattleRulesTests(HostFixture host) => Host.State.GameState = GameState.BattleState;

    /// <summary>The moves write the shared blueprint, as in the game: its values come back afterwards.</summary>
    Unit Spawn(string name, Team team, float x)
    {
        // The blueprint is looked up first among the units of the faction with this name, with
        // Host.Blueprint as the fallback; First throws if no faction has that name.
        UnitBlueprint blueprint = Resources.FindObjectsOfTypeAll<Faction>().First(f => f.name == "星怒帝国").Units.FirstOrDefault(u => u.name == name) ?? Host.Blueprint(name);
        foreach (string field in Tuning) saved.Add((blueprint, field, typeof(UnitBlueprint).GetField(field).GetValue(blueprint)));
        Unit unit = Host.Spawn(blueprint, team, x);
        units.Add(unit);
        return unit;
    }

    static void Give(Unit unit, string move, int copies)
    {
        // Each copy of the pooled move becomes a child of the unit, so repeated copies stack on
        // that one unit.
        for (int i = 0; i < copies; i++) Object.Instantiate(SLMA.UPool.MyPool.GetObject(move), unit.transform);
    }

    static float Health(Unit unit) => unit.data.health;

    public void Dispose()
    {
        // Destroy only queues the objects; the Step below removes them when its frame ends.
        foreach (Unit unit in units) Object.Destroy(unit.gameObject);
        saved.Reverse();
        foreach (var (blueprint, field, value) in saved) typeof(UnitBlueprint).GetField(field).SetValue(blueprint, value);
        Host.State.GameState = state;
        EngineHost.Step();
    }

    [Fact]
    public void ArmourTakesTenPerLayerOffEachHit()
    {
        Unit two = Spawn("吧友", Team.Red, 0f), five = Spawn("巨型机娘", Team.Red, 2f), squire = Spawn("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 0f);
        // 0.4 s is 20 frames of 0.02 s, so the units' Start and Update have run before any hit.
        EngineHost.Run(0.4f);
        float before = Health(two);

        Host.Hit(squire.WeaponHandler.rightWeapon.gameObject, two, squire);
        // The same 20 must show in the victim's health, its lastDamageFeedback and the squire's
        // damageDealt.
        Assert.Equal(before - 20f, Health(two));
        Assert.Equal(20f, two.GetComponent<HealthHandler>().lastDamageFeedback);
        Assert.Equal(20f, squire.damageDealt);

        before = Health(five);
        // By the rule in the test's name, five layers take off 50, which is more than this 35, so
        // health must not move.
        five.GetComponent<HealthHandler>().TakeDamage(35f, squire);
        Assert.Equal(before, Health(five));

        before = Health(squire);
        // The squire has no armour, so the full 35 lands and is counted on the attacker.
        squire.GetComponent<HealthHandler>().TakeDamage(35f, two);
        Assert.Equal(before - 35f, Health(squire));
        Assert.Equal(35f, two.damageDealt);
    }

    [Fact]
    public void ArmourRefusesHitsLikeTheGameAndKillsWithTheDamager()
    {
        Unit squire = Spawn("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 0f), armoured = Spawn("UNIT_MEDIEVAL_SQUIRE", Team.Red, 2f);
        Give(armoured, "鳞甲", 2);
        HealthHandler health = armoured.GetComponent<HealthHandler>();
        float max = armoured.data.maxHealth;
        // This hit is made before any frame has run, and the test expects health to stay at max.
        health.TakeDamage(35f, squire);
        Assert.Equal(max, Health(armoured));
        EngineHost.Run(0.4f);

        // Three refusals follow: placement state, isInvulnerable and immunityForSeconds. None of
        // them may change health or count damage on either side.
        Host.State.GameState = GameState.PlacementState;
        health.TakeDamage(35f, squire);
        Host.State.GameState = GameState.BattleState;
        health.SetField("isInvulnerable", true);
        health.TakeDamage(35f, squire);
        health.SetField("isInvulnerable", false);
        armoured.data.immunityForSeconds = 1f;
        health.TakeDamage(35f, squire);
        Assert.Equal((max, 0f, 0f), (Health(armoured), squire.damageDealt, armoured.damageTaken));

        // Immune, but the layers take it all: the hit goes on, health capped at max.
        armoured.data.health = max + 10f;
        // The value -1 marks the feedback as unwritten, so the assertion can tell that the hit set
        // it to 0.
        health.lastDamageFeedback = -1f;
        health.TakeDamage(20f, squire);
        Assert.Equal((max, 0f), (Health(armoured), health.lastDamageFeedback));
        armoured.data.immunityForSeconds = 0f;

        try
        {
            // With this setting on, the 35 hit less two layers of 10 leaves 15. That 15 counts as
            // dealt and as feedback while health stays at max; once isRestrictedInGameMode is set,
            // the same hit takes health to max - 15.
            Bugs._DLC_ACTIVATED = true;
            ((SettingsInstance)health.GetField("m_bugUnitsDying")).currentValue = 1;
            health.TakeDamage(35f, squire);
            Assert.Equal((max, 15f, 15f), (Health(armoured), squire.damageDealt, health.lastDamageFeedback));
            health.SetField("isRestrictedInGameMode", true);
            health.TakeDamage(35f, squire);
            Assert.Equal(max - 15f, Health(armoured));
        }
        finally
        {
            // The flag is static and seen by other tests, so it is turned off even when an
            // assertion fails.
            Bugs._DLC_ACTIVATED = false;
        }

        // Health + 20, less the two layers' 20, is exactly the remaining health, so the unit dies
        // at 0 with the squire recorded as its killer.
        health.TakeDamage(Health(armoured) + 20f, squire);
        Assert.True(armoured.dead);
        Assert.Same(squire, health.killer);
        Assert.Equal(0f, Health(armoured));
        // A further hit on a dead unit must leave health at 0, not below.
        health.TakeDamage(50f, squire);
        Assert.Equal(0f, Health(armoured));
    }

    [Fact]
    public void TauntSetsThePriorityByTheCopiesOnTheUnit()
    {
        Unit down = Spawn("巨型机娘", Team.Red, 0f), up = Spawn("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 2f);
        Give(up, "增加嘲讽值", 3);
        EngineHost.Step();
        // The values are compared to 4 decimal places, since the float results need not be exact.
        Assert.Equal(0.6f, down.unitBlueprint.targetingPriorityMultiplier, 4);
        Assert.Equal(2.2f, up.unitBlueprint.targetingPriorityMultiplier, 4);
    }

    [Fact]
    public void WalkStylesSetTheBlueprintsGait()
    {
        Unit tree = Spawn("巨型机娘", Team.Red, 0f), zeus = Spawn("吧友", Team.Blue, 2f);
        // These are set before the first frame. The assertion below expects this unit's walk style
        // to keep them, while the other unit's style writes all five values. Spawn already saved
        // the originals, so Dispose undoes these writes too.
        zeus.unitBlueprint.balanceMultiplier = 1.3f;
        zeus.unitBlueprint.balanceForceMultiplier = 0.8f;
        EngineHost.Step();
        UnitBlueprint t = tree.unitBlueprint, z = zeus.unitBlueprint;
        Assert.Equal((2f, 18f, 0.3f, 1.7f, 0.5f), (t.stepMultiplier, t.turnSpeed, t.animationMultiplier, t.balanceMultiplier, t.balanceForceMultiplier));
        Assert.Equal((2f, 15f, 1f, 1.3f, 0.8f), (z.stepMultiplier, z.turnSpeed, z.animationMultiplier, z.balanceMultiplier, z.balanceForceMultiplier));
    }

    [Fact]
    public void ClumsyKickHitsByTheUnitsMultiplierAtAQuarterOfTheKicksRate()
    {
        Unit clumsy = Spawn("杂鱼兔", Team.Red, 0f), kicker = Spawn("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 2f);
        Object.Instantiate((GameObject)SLMALoader.SDic["moves"]["Kick"], kicker.transform);
        EngineHost.Run(0.4f);
        // The clumsy unit's kick sits under its MoveDamageScaler, and its foot carries the weapon
        // used for the hit.
        GameObject foot = clumsy.GetComponentInChildren<MoveDamageScaler>().GetComponentInChildren<MoveCollisionWeapon>().gameObject;
        float before = Health(kicker);
        Host.Hit(foot, kicker, clumsy);
        Assert.Equal(before - 36f, Health(kicker), 3);

        int clumsyKicks = 0, kicks = 0;
        // These listeners count how often the first event of each kick turns on.
        clumsy.GetComponentInChildren<MoveDamageScaler>().GetComponent<ConditionalEvent>().events[0].turnOnEvent.AddListener(() => clumsyKicks++);
        kicker.GetComponentsInChildren<ConditionalEvent>().Single().events[0].turnOnEvent.AddListener(() => kicks++);
        // In 25 s the kicker is expected to kick 12 times, and a quarter of that rate gives 3
        // clumsy kicks.
        EngineHost.Run(25f);
        Assert.Equal((3, 12), (clumsyKicks, kicks));
    }

    [Fact]
    public void TeamColoursComeBackAtOnceThenEveryFiveSeconds()
    {
        Unit red = Spawn("猫娘杂鱼", Team.Red, 0f), blue = Spawn("巨型机娘", Team.Blue, 2f);
        Material white = Resources.FindObjectsOfTypeAll<Material>().First(m => m.name == "白色");
        var worn = new[] { red, blue }.Select(u => u.GetComponentsInChildren<BoomMod.TeamColorRefresh>().Single(p => p.name == "服装2(Clone)"))
            .Select(p => (cloth: p.GetComponentsInChildren<TeamColor>().Single(c => c.name == "布料"), sash: p.GetComponentsInChildren<TeamColor>().Single(c => c.name == "饰带"))).ToArray();
        foreach (var (cloth, sash) in worn)
        {
            // The sash gets a fresh renderer holding white, and the cloth's first material is
            // painted white, so a returning team colour shows as a change.
            sash.gameObject.AddComponent<MeshRenderer>().materials = new[] { white };
            cloth.GetComponent<Renderer>().materials[0] = white;
        }
        string Colours() => string.Join(" ", worn.Select(w => w.cloth.GetComponent<Renderer>().materials[0].name + "/" + w.sash.GetComponent<Renderer>().materials[0].name));

        // One frame brings each cloth back to its team colour, while the sash stays white.
        EngineHost.Step();
        Assert.Equal("红色/白色 蓝色/白色", Colours());
        foreach (var (cloth, _) in worn) cloth.GetComponent<Renderer>().materials[0] = white;
        // 4.9 s stays short of the five-second interval, so the repainted white remains; the next
        // 0.2 s crosses it and the team colours return.
        EngineHost.Run(4.9f);
        Assert.Equal("白色/白色 白色/白色", Colours());
        EngineHost.Run(0.2f);
        Assert.Equal("红色/白色 蓝色/白色", Colours());
    }
}
