/*
 * Battle tests for units taken from one faction's roster and from host blueprints. They cover
 * infection and conversion of killed units, a death twitch on limbs, a shell hit sound, a crest
 * tilt after death, and the removal of eyes a unit did not spawn. Each test spawns through the
 * shared host and runs engine time. Kill switches the game state to battle only around the hits
 * and deaths. Convert seeds Unity's random generator just before the conversion draws. Each test
 * ends with Clear, because Living counts every unit in the scene.
 */
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.AI.Components.Modifiers;
using Landfall.TABS.AI.Components.Tags;
using Landfall.TABS.GameState;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 and 19 to 22 in battle: zombie conversion, death twitch, shell hit sound,
/// lizard tilt and eye cleanup.</summary>
[Collection("host")]
public class ZombieTests
{
    /// <summary>
    /// xUnit supplies the collection fixture; the body is empty because the tests reach the host
    /// through static members.
    /// </summary>
    public ZombieTests(HostFixture host) { }

    /// <summary>
    /// Looks up the named unit in the faction with the matching name; First throws if either is
    /// missing, which fails the test.
    /// </summary>
    static UnitBlueprint Roster(string name) =>
        Resources.FindObjectsOfTypeAll<Faction>().First(f => f.name == "星怒帝国").Units.First(u => u.name == name);

    /// <summary>
    /// Spawns a host blueprint at the given x and a height of 5.
    /// </summary>
    static Unit Game(string name, Team team, float x) => Host.Spawn(Host.Blueprint(name), team, x, 5f);

    /// <summary>Each victim is hit with the weapon in battle, then dies.</summary>
    static void Kill(GameObject weapon, Unit attacker, params Unit[] victims)
    {
        // The current state is saved so that it can be restored after the deaths.
        GameState state = Host.State.GameState;
        Host.State.GameState = GameState.BattleState;
        foreach (Unit victim in victims)
        {
            // The hit comes before Die so that the weapon's effects are already on the victim when
            // it dies.
            Host.Hit(weapon, victim, attacker);
            victim.GetComponent<HealthHandler>().Die();
        }
        Host.State.GameState = state;
    }

    /// <summary>Ten seconds pass; the seed is set just before the conversions draw.</summary>
    static void Convert(int seed)
    {
        // 9.9 s plus 0.2 s spans the ten-second wait, and seeding in between keeps earlier frames
        // from consuming the seeded draws.
        EngineHost.Run(9.9f);
        Random.InitState(seed);
        EngineHost.Run(0.2f);
    }

    static void Clear(params Object[] objects)
    {
        // A live component is swapped for its game object so that the whole unit or weapon goes;
        // the bool test is Unity's null check, and other objects, such as blueprint copies, are
        // destroyed directly.
        foreach (Object o in objects) Object.Destroy(o is Component c && c ? c.gameObject : o);
        // Destroy takes effect at the end of a frame, so one step finishes the removal.
        EngineHost.Step();
    }

    /// <summary>
    /// Unity's overloaded bool on a destroyed unit is false, and tests use this to tell a converted
    /// unit from one that stayed.
    /// </summary>
    static Unit[] Living() => Object.FindObjectsOfType<Unit>().Where(u => !u.dead).ToArray();

    [Fact]
    public void ZombieShotsInfectAndTheDeadRiseForTheOtherTeam()
    {
        Unit nurse = Host.Spawn(Roster("护士女仆"), Team.Red, 0f);
        Unit turns = Game("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 0f), stays = Game("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 2f);
        EngineHost.Run(0.4f);
        // Both of the nurse's hands must throw this same pooled projectile.
        GameObject shot = SLMA.UPool.MyPool.GetObject("Throw_Knife(Clone)-zo");
        Assert.All(new[] { nurse.WeaponHandler.rightWeapon, nurse.WeaponHandler.leftWeapon }, w => Assert.Same(shot, ((RangeWeapon)w).ObjectToSpawn));
        UnitEffectBase[] effects = shot.GetComponents<ProjectileHitAddEffect>().Select(e => e.EffectPrefab).ToArray();
        Assert.Equal(2, effects.Length);
        // The first effect infects with a poss of 75; the second is the potion effect.
        Assert.Equal(75, Assert.IsType<ZombieInfection>(effects[0]).poss);
        Assert.Equal("E_PotionEffect", effects[1].name);

        // Both squires die from the projectile, and with seed 7 only turns converts.
        Kill(shot, nurse, turns, stays);
        // Removing the nurse leaves the risen unit as the only living one.
        Clear(nurse);
        // The sword, hip position, hand velocity and scale are captured now, to check that the
        // risen unit inherits them and that the sword is dropped.
        Weapon sword = turns.WeaponHandler.rightWeapon;
        Vector3 hip = turns.data.mainRig.position;
        turns.data.leftHand.velocity = new Vector3(1f, 2f, 3f);
        turns.transform.localScale = Vector3.one * 1.3f;
        int sounds = Host.Sound.played.Count;
        Convert(7);

        // The converted unit is destroyed, while the spared one stays dead.
        Assert.False(turns);
        Assert.True(stays && stays.dead);
        Assert.True(sword && sword.transform.parent == null);
        Unit risen = Assert.Single(Living());
        UnitBlueprint blueprint = risen.unitBlueprint;
        // The risen unit joins the shooter's team, red, with 100 health, a damage multiplier of 1
        // and a fall time of 0.3.
        Assert.Equal((Team.Red, 100f, 1f, 0.3f), (risen.Team, risen.data.health, blueprint.damageMultiplier, risen.data.fallTime));
        Assert.Null(blueprint.Mount);
        Assert.Empty((UnitBlueprint[])SLMA.s.GetField(blueprint, "Riders"));
        Assert.IsType<KeepPreferredDistance>(Assert.Single(blueprint.MovementComponents));
        Assert.IsType<EnemyLeastWeightTargeting>(blueprint.TargetingComponent);
        Assert.Equal("Minotaur/Death", SLMA.s.GetField(blueprint, "deathRef"));
        Assert.Equal("Minotaur/Vocal", SLMA.s.GetField(blueprint, "vocalRef"));
        // Both hands hold clones of the pooled grab weapon.
        Assert.Equal(new[] { "Boom:2(Clone)", "Boom:2(Clone)" }, new[] { risen.WeaponHandler.rightWeapon.name, risen.WeaponHandler.leftWeapon.name });
        Renderer body = risen.GetComponentInChildren<SkinnedMeshRenderer>();
        TeamColor color = body.GetComponent<TeamColor>();
        // Every body material and both team materials are the same green one.
        Assert.All(body.materials.Append(color.redMaterial).Append(color.blueMaterial), m => Assert.Equal("pineapplegreen", m.name));
        Assert.Equal((hip, new Vector3(1f, 2f, 3f), Vector3.one * 1.3f), (risen.data.mainRig.position, risen.data.leftHand.velocity, risen.transform.localScale));
        // The first sound after the conversion is the vocal at volume 100.
        Assert.StartsWith("sound Minotaur/Vocal volume 100", Host.Sound.played[sounds]);
        GooglyEye eye = risen.GetComponentInChildren<EyeSpawner>().spawnedEyes[0];
        // An eye forced open is set back to dead within one step.
        eye.SetState(GooglyEye.EyeState.Open);
        EngineHost.Step();
        Assert.Equal(GooglyEye.EyeState.Dead, eye.state);

        GameObject grab = SLMA.UPool.MyPool.GetObject("2");
        // After the conversion and this fetch, the pooler still holds only one Boom:2 template.
        Assert.Single(SLMA.UPool.MyPool.Pooler.GetComponentsInChildren<Transform>(), t => t.name == "Boom:2");
        MeleeWeapon melee = grab.GetComponent<MeleeWeapon>();
        CollisionWeapon hit = grab.GetComponent<CollisionWeapon>();
        Holdable hold = grab.GetComponent<Holdable>();
        Assert.Equal((1f, 0.8f, true, 20f, true, false), (melee.internalCooldown, melee.curveForce, melee.canDealDamageOutSideOfSwing, hit.damage, hit.ignoreTeamMates, hold.ignoreDissarm));
        Assert.Equal((Vector3.right, Vector3.forward * 0.3f, 3f), (hold.holdableData.forwardRotation, hold.holdableData.relativePosition, hold.holdableData.lookAtTargetWhenWithin));
        Assert.Equal(new[] { "ZombieInfection", "E_PotionEffect" }, grab.GetComponents<MeleeWeaponAddEffect>().Select(e => e.EffectPrefab is ZombieInfection ? "ZombieInfection" : e.EffectPrefab.name));
        Clear(stays, risen, sword);
    }

    [Fact]
    public void ConversionSparesStiffyNeedsADrawBelowPossAndFlipsTheTeam()
    {
        // A copy of the blueprint, so that adding children does not change the shared one; it is
        // destroyed at the end.
        UnitBlueprint twice = Object.Instantiate(Host.Blueprint("UNIT_MEDIEVAL_SQUIRE"));
        GameObject ability = SLMA.UPool.MyPool.GetObject("丧尸攻击");
        // Giving the same ability twice doubles the effects on the melee weapon.
        twice.objectsToSpawnAsChildren = new[] { ability, ability };
        Unit zombie = Host.Spawn(twice, Team.Blue, 0f);
        Unit stays = Game("UNIT_MEDIEVAL_SQUIRE", Team.Red, 0f), turns = Game("UNIT_MEDIEVAL_SQUIRE", Team.Red, 2f);
        Unit stiffy = Game("UNIT_LEGACY_STIFFY", Team.Red, 4f);
        EngineHost.Run(0.4f);
        GameObject sword = zombie.WeaponHandler.rightWeapon.gameObject;
        // Two copies of the ability: poss 50, and two effects on the melee weapon from each.
        Assert.Equal(new[] { 50, -1, 50, -1 }, sword.GetComponents<MeleeWeaponAddEffect>().Select(e => (e.EffectPrefab as ZombieInfection)?.poss ?? -1));

        // Stays draws 50, which is not below a poss of 50, so it is spared; turns draws 49 and
        // converts; Stiffy is skipped.
        Kill(sword, zombie, stays, turns, stiffy);
        Weapon dropped = turns.WeaponHandler.rightWeapon;
        Convert(4092); // draws 50, then 49; Stiffy draws none
        Assert.True(stays && stiffy);
        Assert.False(turns);
        Unit risen = Assert.Single(Living(), u => u != zombie);
        // The risen unit flips from red to the killer's team.
        Assert.Equal(Team.Blue, risen.Team);

        // The grab weapon's infection has poss 0: even the lowest draw spares its victim.
        Unit last = Game("UNIT_MEDIEVAL_SQUIRE", Team.Red, 6f);
        EngineHost.Run(0.4f);
        // The risen unit's grab weapon kills a fresh red squire.
        Kill(risen.WeaponHandler.rightWeapon.gameObject, risen, last);
        Assert.Equal(0, last.GetComponentInChildren<ZombieInfection>().poss);
        // A draw of 1 is not below a poss of 0, so last stays dead.
        Convert(146); // draws 1
        Assert.True(last);
        // Only the zombie and the risen unit are alive.
        Assert.Equal(2, Living().Length);
        Clear(zombie, stays, stiffy, risen, last, dropped, twice);
    }

    [Fact]
    public void DeathTwitchPushesEveryLimbEachFrameForEightSecondsPerTurnOn()
    {
        Unit lizard = Host.Spawn(Roster("吧友"), Team.Red, 0f);
        DataHandler d = lizard.data;
        Rigidbody[] limbs = { d.leftArm, d.rightArm, d.leftHand, d.rightHand, d.legLeft, d.legRight, d.footLeft, d.footRight };
        // The conditional event on the twitch's object fires the twitch's turn-on.
        ConditionalEvent move = lizard.GetComponentInChildren<DeathTwitch>().GetComponent<ConditionalEvent>();
        // Per frame: 0 when no limb moved, -1 when only some did, else the largest change on an axis.
        float Frame()
        {
            Vector3[] before = limbs.Select(l => l.velocity).ToArray();
            EngineHost.Step();
            Vector3[] push = limbs.Select((l, i) => l.velocity - before[i]).ToArray();
            if (push.All(p => p == Vector3.zero)) return 0f;
            return push.Any(p => p == Vector3.zero) ? -1f : push.Max(p => new[] { p.x, p.y, p.z }.Max(System.Math.Abs));
        }
        float[] Frames(int n) => Enumerable.Range(0, n).Select(_ => Frame()).ToArray();

        // Frames are counted until the first push arrives, at most 200; at 50 frames a second, 3 s
        // is about 150 frames.
        int quiet = 0;
        float first;
        while ((first = Frame()) == 0f && quiet < 200) quiet++;
        Assert.InRange(quiet, 148, 151); // the move's interval: 3 s
        // Disabling the event stops further automatic turn-ons, so only the manual one below adds
        // to the running twitch.
        move.enabled = false;
        float[] one = Frames(49);
        // A second turn-on at about frame 50 overlaps the first, so pushes can exceed 10 until the
        // first ends near frame 400.
        move.events[0].turnOnEvent.Invoke();
        float[] two = Frames(345), rest = Frames(58), after = Frames(50);
        // After the overlap, eight frames are skipped and the next 40 frames carry only the second
        // turn-on's pushes, in the single range.
        Assert.All(one.Append(first).Concat(rest.Skip(8).Take(40)), f => Assert.InRange(f, 0.01f, 10f));
        Assert.All(two, f => Assert.InRange(f, 0.01f, 20f));
        Assert.Contains(two, f => f > 10f);
        // The second turn-on ends near frame 450; past eight slack frames, no limb moves.
        Assert.All(after.Skip(8), f => Assert.Equal(0f, f));
        Clear(lizard);
    }

    [Fact]
    public void ShellPlaysTheShieldSoundWhereItIsHit()
    {
        // The blueprint spawns several objects, and the shells are under the second one.
        GameObject[] bike = Roster("摩托骑手").Spawn(new Vector3(3f, 0f, 0f), Quaternion.identity, Team.Red);
        Unit squire = Game("UNIT_MEDIEVAL_SQUIRE", Team.Blue, 3f);
        EngineHost.Step();
        CollisionSound[] shells = bike[1].GetComponentsInChildren<CollisionSound>();
        Assert.Equal(new[] { "壳", "壳边" }, shells.Select(s => s.name));
        // A capsule collider gives the sword a shape to collide with the edge shell.
        Collider sword = squire.WeaponHandler.rightWeapon.gameObject.AddComponent<CapsuleCollider>();
        int sounds = Host.Sound.played.Count;
        EngineHost.Collide(shells[1].GetComponent<Collider>(), sword);
        // Exactly one sound plays: the shield hit at 0.7 volume, at the collision point, on flesh.
        Assert.Equal("sound Ancient Hits/Shield volume 0.7 at (3.00, 1.00, 0.00) on Flesh", Assert.Single(Host.Sound.played.Skip(sounds)));
        Clear(bike[0], bike[1], squire);
    }

    [Fact]
    public void LizardCrestTiltsTowardHundredThirtyFiveOnlyAfterDeath()
    {
        Unit lizard = Host.Spawn(Roster("吧友"), Team.Red, 0f);
        Transform crest = lizard.GetComponentInChildren<CrestTilt>().transform;
        // The yaw of 30 must survive both phases; only the x angle tilts.
        crest.localRotation = Quaternion.Euler(0f, 30f, 0f);
        EngineHost.Run(1f);
        // While the lizard is alive, one second leaves the crest where it was set.
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0f, 30f, 0f), crest.localRotation), 0f, 0.5f);
        lizard.GetComponent<HealthHandler>().Die();
        EngineHost.Run(0.5f); // 25 physics steps of 2 degrees
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(50f, 30f, 0f), crest.localRotation), 0f, 0.5f);
        // 50 more steps would reach 150 degrees, but the tilt stops at 135.
        EngineHost.Run(1f); // past 90 degrees, on to 135
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(135f, 30f, 0f), crest.localRotation), 0f, 0.5f);
        Clear(lizard);
    }

    [Fact]
    public void EyePropRemovesTheEyesItDidNotSpawn()
    {
        Unit bunny = Host.Spawn(Roster("小白兔"), Team.Red, 0f);
        EngineHost.Step();
        // The object two levels down holds the eye spawner, and its first two children are the eye
        // points.
        Transform eyes = bunny.GetComponentInChildren<ForeignEyeCleanup>().transform.GetChild(0).GetChild(0);
        EyeSpawner own = eyes.GetComponent<EyeSpawner>();
        // A foreign eye is added under each eye point, next to the spawned one.
        Object.Instantiate(own.eyeObject, eyes.GetChild(0));
        Object.Instantiate(own.eyeObject, eyes.GetChild(1));
        EngineHost.Step();
        // After one step, each point keeps a single eye, the one its spawner made.
        foreach (int i in new[] { 0, 1 })
            Assert.Equal((1, own.spawnedEyes[i]), (eyes.GetChild(i).childCount, eyes.GetChild(i).GetChild(0).GetComponent<GooglyEye>()));
        Clear(bunny);
    }
}
