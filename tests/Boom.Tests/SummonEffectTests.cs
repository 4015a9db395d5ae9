/*
 * Runs battle scenarios on the shared host to check the roster's abilities in action. It covers
 * summoners that call skeletons or squires on a timer, the ghost scream that puts a harmless copy
 * of the game effect on an enemy in range, stun attacks on melee weapons and shared projectile
 * copies, and an awakening effect under the main rig. Each test spawns units, advances engine time
 * in set amounts and checks state just before and just after a timer should fire. The fields
 * record the units and game state at construction, so Dispose destroys only what the test created
 * and restores the state.
 */
using System;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.GameState;
using LANTEVEL;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 14, 15, 16 and 18 in battle: summons, ghost scream, stun attack, awakening effect.</summary>
[Collection("host")]
public class SummonEffectTests : IDisposable
{
    const string Squire = "UNIT_MEDIEVAL_SQUIRE", Skeleton = "UNIT_HALLOWEEN_SKELETONWARRIOR";
    /// <summary>
    /// xUnit constructs the class for each test, so this snapshot is taken fresh per test.
    /// </summary>
    readonly Unit[] before = Object.FindObjectsOfType<Unit>();
    readonly GameState state = Host.State.GameState;

    public SummonEffectTests(HostFixture host) { }

    static UnitBlueprint Roster(string name) => Resources.FindObjectsOfTypeAll<Faction>().First(f => f.name == "星怒帝国").Units.First(u => u.name == name);
    static Unit Foe(float x) => Host.Spawn(Host.Blueprint(Squire), Team.Blue, x);
    static Unit[] Units(string name, Team team = Team.Red) => Object.FindObjectsOfType<Unit>().Where(u => u.name == name && u.Team == team).ToArray();
    static DamageOverTimeEffect[] Effects(Unit unit, int id) => unit.GetComponentsInChildren<DamageOverTimeEffect>().Where(e => e.effectID == id).ToArray();

    public void Dispose()
    {
        // Destroy takes effect at the end of the frame, so a step runs before the game state is
        // put back.
        foreach (Unit unit in Object.FindObjectsOfType<Unit>().Except(before)) Object.Destroy(unit.gameObject);
        EngineHost.Step();
        Host.State.GameState = state;
    }

    [Fact]
    public void SummonersCallSkeletonsEveryTenSecondsAndOneCoreDodges()
    {
        // A fixed seed makes the random skeleton placements repeat from run to run.
        UnityEngine.Random.InitState(14);
        Unit caster = Host.Spawn(Roster("邪灵术士"), Team.Red, 0);
        Foe(30);
        // Nothing has spawned at 9.9 s. By 10.1 s the ten-second cooldown has fired once, bringing
        // four skeletons.
        EngineHost.Run(9.9f);
        Assert.Empty(Units(Skeleton));
        EngineHost.Run(0.2f);

        Unit[] skeletons = Units(Skeleton);
        Assert.Equal(4, skeletons.Length);
        // Each skeleton lands within 3 of the caster's main rig on x and z, at a distinct spot 0.3
        // below the rig, with a five-second fall-damage grace.
        Vector3 rig = caster.data.mainRig.position;
        Assert.Equal(4, Enumerable.Range(0, caster.transform.childCount).Count(i => caster.transform.GetChild(i).name == "骷髅召唤(Clone)"));
        Assert.Equal(4, skeletons.Select(s => s.transform.position).Distinct().Count());
        Assert.All(skeletons, s =>
        {
            Vector3 p = s.transform.position;
            Assert.True(Math.Abs(p.x - rig.x) <= 3f && Math.Abs(p.z - rig.z) <= 3f);
            Assert.Equal(rig.y - 0.3f, p.y, 4);
            Assert.Equal(5f, s.GetComponent<FallDamageGrace>().second);
            Assert.False(s.data.takeFallDamage);
        });
        // The caster gets one SpawnCore tied to its first Summoner child. Its rig is pushed
        // forward at 3, the force multiplier of the summon's DodgeMove checked in StartTests.
        Summoner.SpawnCore core = Assert.Single(caster.gameObject.GetComponents<Summoner.SpawnCore>());
        Assert.Same(caster.GetComponentsInChildren<Summoner>()[0].gameObject, core.move);
        Assert.Equal(caster.transform.forward * 3f, caster.data.mainRig.velocity);

        // Fall damage is still off at 4.8 s after the spawn and is on for every skeleton by 5.2 s.
        EngineHost.Run(4.8f);
        Assert.All(skeletons, s => Assert.False(s.data.takeFallDamage));
        EngineHost.Run(0.4f);
        Assert.All(skeletons, s => Assert.True(s.data.takeFallDamage));
    }

    [Fact]
    public void SummonTimerHoldsWithoutTargetAndStopsOnDeath()
    {
        Unit knight = Host.Spawn(Roster("咕杀骑士"), Team.Red, 0);
        EngineHost.Run(12f, 0.1f);
        Unit foe = Foe(20);
        // The cooldown counts only while a target exists. The 12 s before any foe do not count;
        // the 6 s with the first foe do; the 10 s after its removal do not. With the new foe, 6 s
        // plus about 4 s reaches the 10 s cooldown between 3.8 s and 4.2 s.
        EngineHost.Run(6f, 0.1f);
        Object.Destroy(foe.gameObject);
        EngineHost.Run(10f, 0.1f);
        Assert.Empty(Units(Squire));
        Assert.Equal(Vector3.zero, knight.data.mainRig.velocity);

        Foe(20);
        EngineHost.Run(3.8f);
        Assert.Empty(Units(Squire));
        EngineHost.Run(0.4f);
        Assert.Single(Units(Squire));
        Assert.Equal(knight.transform.forward * 3f, knight.data.mainRig.velocity);

        // After the knight dies, 12 more seconds bring no new squire, and the rig velocity from
        // the last summon is unchanged.
        knight.GetComponent<HealthHandler>().Die();
        EngineHost.Run(12f, 0.1f);
        Assert.Single(Units(Squire));
        Assert.Equal(knight.transform.forward * 3f, knight.data.mainRig.velocity);
    }

    [Fact]
    public void GhostScreamPutsAHarmlessCopyOnTheEnemyInRange()
    {
        Host.State.GameState = GameState.BattleState;
        Host.Spawn(Roster("巨型机娘"), Team.Red, 0);
        Unit far = Foe(12), near = Foe(6);
        // The scream's 5 s cooldown has not fired at 4.9 s and has fired by 5.1 s. Only the foe at
        // 6 receives it; the foe at 12 does not.
        EngineHost.Run(4.9f);
        Assert.Empty(Effects(near, 2));
        EngineHost.Run(0.2f);

        DamageOverTimeEffect scream = Assert.Single(Effects(near, 2));
        Assert.Same(near.transform, scream.transform.parent);
        // The copy deals no damage, has no colour, a flat zero colour curve and no particles, and
        // pushes with 2. It belongs to the victim's team and has two pings, and the victim's rig
        // moves forward at 4.
        Assert.Equal(0f, scream.damageMultiplier);
        Assert.Null(scream.color);
        Assert.All(scream.colorCurve.keys, k => Assert.Equal(0f, k.value));
        Assert.Equal(2f, scream.GetComponentInChildren<DodgeMove>().forceMultiplier);
        Assert.Empty(scream.GetComponentsInChildren<ParticleSystemRenderer>());
        Assert.Equal(Team.Blue, scream.GetComponent<TeamHolder>().team);
        Assert.True(scream.remaining > 0f);
        Assert.Equal(2, scream.pings);
        Assert.Equal(near.transform.forward * 4f, near.data.mainRig.velocity);
        Assert.Empty(Effects(far, 2));
        GameObject game = (GameObject)SLMALoader.SDic["effects"]["E_Ghostscream_Effect"];
        // The game's own effect keeps damage 1, push 4, its colour and its particles, so all
        // changes sit on the copy.
        Assert.Equal((1f, 4f), (game.GetComponent<DamageOverTimeEffect>().damageMultiplier, game.GetComponentInChildren<DodgeMove>().forceMultiplier));
        Assert.NotNull(game.GetComponent<DamageOverTimeEffect>().color);
        Assert.NotNull(game.GetComponentInChildren<ParticleSystemRenderer>());
        EngineHost.Run(1f);
        Assert.Equal(80f, near.data.health);
    }

    [Fact]
    public void GhostScreamWaitsForATargetSkipsTheDeadAndRestartsWhenNoneIsInRange()
    {
        Host.Spawn(Roster("巨型机娘"), Team.Red, 0);
        EngineHost.Run(6f, 0.1f);
        // Six seconds with no enemy pass first. Then four foes arrive, and the one at 3 dies at
        // once. The scream lands between 4.7 s and 5.1 s later, on the foe at 6 only, not on the
        // dead foe or the foes at 12 and 2.
        Unit far = Foe(12), fallen = Foe(3), near = Foe(6), closer = Foe(2);
        EngineHost.Step();
        fallen.GetComponent<HealthHandler>().Die();
        EngineHost.Run(4.7f);
        Assert.Empty(Effects(near, 2));
        EngineHost.Run(0.4f);
        DamageOverTimeEffect scream = Assert.Single(Effects(near, 2));
        Assert.All(new[] { far, fallen, closer }, u => Assert.Empty(Effects(u, 2)));

        // Both foes in range move out to 20. A firing that finds nobody restarts the 5 s count, so
        // the next scream comes about 10 s after the first, roughly 4 s after the foe returns, and
        // it raises the same effect's pings from 2 to 4.
        near.transform.position = closer.transform.position = new Vector3(20f, 0f, 0f);
        EngineHost.Run(6f, 0.1f);
        near.transform.position = new Vector3(6f, 0f, 0f);
        EngineHost.Run(3.7f);
        Assert.Equal(2, scream.pings);
        EngineHost.Run(0.4f);
        Assert.Equal(4, scream.pings);
    }

    [Fact]
    public void StunAttackArmsMeleeWeaponsAndSharedProjectileCopies()
    {
        Host.State.GameState = GameState.BattleState;
        Unit mech = Host.Spawn(Roster("巨型机娘"), Team.Red, 0), mech2 = Host.Spawn(Roster("巨型机娘"), Team.Red, 1), brawler = Host.Spawn(Roster("吧友"), Team.Red, 2);
        Unit shotFoe = Foe(20), cutFoe = Foe(22);
        EngineHost.Run(0.4f);

        UnitEffectBase stun = ModAssets.GetAssetBundle("base").LoadAsset<GameObject>("E_眩晕").GetComponent<UnitEffectBase>();
        Weapon gun = mech.WeaponHandler.rightWeapon;
        GameObject shot = ((RangeWeapon)gun).ObjectToSpawn;
        // All four mech guns share one pooled projectile copy named after the gun plus "-E_眩晕".
        // That copy carries exactly one stun add-effect and 30 damage, while the game's P_Leg_Tank
        // and the gun itself get no add-effect.
        Assert.Same(SLMA.UPool.MyPool.GetObject(gun.name + "-E_眩晕"), shot);
        Assert.All(new[] { mech.WeaponHandler.leftWeapon, mech2.WeaponHandler.rightWeapon, mech2.WeaponHandler.leftWeapon }, w => Assert.Same(shot, ((RangeWeapon)w).ObjectToSpawn));
        Assert.Same(stun, Assert.Single(shot.GetComponents<ProjectileHitAddEffect>()).EffectPrefab);
        Assert.Equal(30f, shot.GetComponent<CollisionWeapon>().damage);
        Assert.Null(Resources.FindObjectsOfTypeAll<ProjectileEntity>().First(p => p.name == "P_Leg_Tank").GetComponent<ProjectileHitAddEffect>());
        Assert.Null(gun.GetComponent<MeleeWeaponAddEffect>());
        Assert.All(new[] { brawler.WeaponHandler.rightWeapon, brawler.WeaponHandler.leftWeapon }, w => Assert.Same(stun, Assert.Single(w.gameObject.GetComponents<MeleeWeaponAddEffect>()).EffectPrefab));

        // Two hits with the shared projectile stack on one stun effect (id 10) with two pings. One
        // melee hit gives one ping, and the attacker gets no stun.
        Host.Hit(shot, shotFoe, mech);
        Host.Hit(shot, shotFoe, mech2);
        Host.Hit(brawler.WeaponHandler.rightWeapon.gameObject, cutFoe, brawler);
        DamageOverTimeEffect shotStun = Assert.Single(Effects(shotFoe, 10)), cutStun = Assert.Single(Effects(cutFoe, 10));
        Assert.Equal((2, 1), (shotStun.pings, cutStun.pings));
        Assert.True(shotStun.remaining > 0f && cutStun.remaining > 0f);
        Assert.Empty(Effects(mech, 10));
    }

    [Fact]
    public void AwakeningEffectFollowsTheMainRig()
    {
        Unit artist = Host.Spawn(Roster("“艺术既是暴炸”"), Team.Red, 3, 2);
        // The unit is turned 90° and stepped once, so the check covers a rotated rig and not only
        // the default orientation.
        artist.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        EngineHost.Step();

        Transform hip = artist.data.mainRig.transform;
        Transform[] glows = Enumerable.Range(0, hip.childCount).Select(hip.GetChild).Where(t => t.name == "觉醒特效(Clone)").ToArray();
        // Three copies of the awakening glow sit under the main rig, each at the rig's position,
        // within 0.1° of its rotation, and with a particle renderer.
        Assert.Equal(3, glows.Length);
        Assert.All(glows, g =>
        {
            Assert.Equal(hip.position, g.position);
            Assert.True(Quaternion.Angle(hip.rotation, g.rotation) < 0.1f);
            Assert.NotNull(g.GetComponent<ParticleSystemRenderer>());
        });
    }
}
