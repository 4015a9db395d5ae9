// The start: the host loads the plug-in, then a user's session: the 星怒帝国 roster, the unit
// creator, a secret scene and its lock on weapon cells, a short battle, then each battle behaviour
// of the plug-in shown on its own.
using System;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.GameState;
using Landfall.TABS.UnitEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

// Runs a scripted session against the game. It starts the host so the plug-in loads, stops unless
// the plug-in reported success, then works through one section after another and prints what it
// finds in each. Sections share state: the faction found first supplies every red unit, and
// Host.Save's unlocked keys and Host.State's game state carry over. Later sections reload the
// Battle scene or destroy every unit before spawning new ones. Seeds are set before the sections
// that draw random numbers, so those draws start from a known point.
Host.Start();
Host.AddServices();
// AddServices steps at most 100 frames while waiting for the success line in the log; without it
// the session ends here.
if (!Host.Loaded) throw new Exception("the plug-in did not load");

Console.WriteLine("\n== 星怒帝国");
// First throws when no faction has this name, so the session also fails here if the faction was
// never added.
Faction faction = Resources.FindObjectsOfTypeAll<Faction>().First(f => f.name == "星怒帝国");
foreach (UnitBlueprint unit in faction.Units) Console.WriteLine($"{unit.name,-12} cost {unit.forceCost}");

Console.WriteLine("\n== Unit creator");
SceneManager.LoadScene("UnitCreator_GamepadUI");
// One frame lets the editor's Start run, which builds one weapon cell per database weapon;
// counting cells before this step would miss them.
EngineHost.Step();
foreach (UnitEditorManager.UnitBaseWrapper b in UnityEngine.Object.FindObjectOfType<UnitEditorManager>().UnitBases)
    Console.WriteLine($"base {b.BaseDisplayName} ({b.UnitBaseBlueprint?.name})");
Console.WriteLine("weapon cells: " + Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>().Length);

Console.WriteLine("\n== Secret scene");
SceneManager.LoadScene("Secret_Pirate");
// The parent test keeps only direct children of Core, leaving out Core itself and any deeper
// descendants.
foreach (Transform secret in GameObject.Find("Core").GetComponentsInChildren<Transform>().Where(t => t.parent?.name == "Core"))
    Console.WriteLine("secret " + secret.name + " wears " + secret.GetComponent<MeshRenderer>().materials[0].name);

Console.WriteLine("\n== Secret lock");
// The in-memory text stands in for a bundle file: a header line, then one line per scene object,
// each naming a component, all handed to LoadAssets before the editor scene loads.
LANTEVEL.ModAssets.SceneFirstSecrets.LoadAssets(AssetBundle.LoadFromStream(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(
    "AssetBundle secrets\nGameObject Secret_Pirate#锁着的炮 | SecretUnlock\nGameObject Secret_Pirate#开着的炮 | SecretUnlock\n"))));
// Only one of the two keys is unlocked at first, so the two cells tagged below start in different
// states.
Host.Save.unlockedKeys.Add("开着的炮");
SceneManager.LoadScene("UnitCreator_GamepadUI");
EngineHost.Step();
UnitEditorWeaponCell[] cells = Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>();
cells[0].Item.Entity.UnlockKey = "锁着的炮";
cells[1].Item.Entity.UnlockKey = "开着的炮";
// cells[0] gets the locked key and cells[1] the unlocked one; cells[2] keeps its own key and
// serves as a baseline in the printout. The frame lets per-frame code see the new keys before
// printing.
EngineHost.Step();
foreach (UnitEditorWeaponCell c in cells.Take(3))
    Console.WriteLine($"{c.name} key '{c.Item.Entity.UnlockKey}': icon {c.weaponTypeIcon.sprite?.name}, button {c.GetComponent<UnityEngine.UI.Button>().enabled}, cell {c.enabled}");
Host.Save.unlockedKeys.Add("锁着的炮");
// The chained assignment turns both the cell and its button back on by hand. The step that follows
// shows whether they stay on now that the key is in the save.
cells[0].enabled = cells[0].GetComponent<UnityEngine.UI.Button>().enabled = true;
EngineHost.Step();
Console.WriteLine($"after unlocking: {cells[0].name} button {cells[0].GetComponent<UnityEngine.UI.Button>().enabled}, cell {cells[0].enabled}");

Console.WriteLine("\n== Battle");
SceneManager.LoadScene("Battle");
UnityEngine.Random.InitState(7);
// The game state stays BattleState through the later sections until the zombie section switches it
// to placement.
Host.State.GameState = GameState.BattleState;
// Red takes the first four roster units at x 0, 2, 4 and 6; blue's three game units stand at x 0,
// 2 and 4, five units forward on z.
Unit[] red = faction.Units.Take(4).Select((u, i) => Host.Spawn(u, Team.Red, 2f * i)).ToArray();
Unit[] blue = new[] { "UNIT_MEDIEVAL_SQUIRE", "UNIT_WESTERN_GUNSLINGER", "UNIT_LEGACY_STIFFY" }.Select((n, i) => Host.Spawn(Host.Blueprint(n), Team.Blue, 2f * i, 5f)).ToArray();
// Twelve one-second rounds. In each, every living red unit hits the first living blue unit, then
// blue answers. Because red strikes first, a blue unit killed in red's half does not strike back
// that second.
for (int second = 1; second <= 12; second++)
{
    EngineHost.Run(1f);
    foreach (Unit attacker in red.Where(u => u && !u.dead))
    {
        Unit target = blue.Where(u => u && !u.dead).FirstOrDefault();
        Weapon weapon = attacker.WeaponHandler.rightWeapon ?? attacker.WeaponHandler.leftWeapon;
        if (target == null || weapon == null) continue;
        // For a ranged weapon, the projectile prefab is used, since Host.Hit reads the collision
        // damage and hit effects from the object it is given. For example, damage 50 with a
        // blueprint damage multiplier of 1.5 deals 75, unless staticDamageValue is set.
        GameObject hit = weapon is RangeWeapon range ? range.ObjectToSpawn : weapon.gameObject;
        Host.Hit(hit, target, attacker);
    }
    foreach (Unit attacker in blue.Where(u => u && !u.dead))
    {
        Unit target = red.Where(u => u && !u.dead).FirstOrDefault();
        if (target != null) Host.Hit(attacker.WeaponHandler.rightWeapon.gameObject, target, attacker);
    }
    // A destroyed unit tests false, so it prints as "(gone)" instead of throwing.
    Console.WriteLine($"{second,2}s " + string.Join("  ", red.Concat(blue).Select(u => u ? $"{u.name} {u.data.health:0}" : "(gone)")));
}
// FindObjectsOfType lists every unit in the scene, so units created during the fight appear beside
// the spawned seven.
Console.WriteLine("units on the field: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Unit>().Select(u => $"{u.name}/{u.Team}{(u.dead ? " dead" : "")}")));

Console.WriteLine("\n== Armour, taunt, walk styles, clumsy kick, team colours");
SceneManager.LoadScene("Battle");
UnitBlueprint Roster(string n) => faction.Units.First(u => u.name == n);
Unit bayou = Host.Spawn(Roster("吧友"), Team.Red, 0f, 10f), mecha = Host.Spawn(Roster("巨型机娘"), Team.Red, 2f, 10f), rabbit = Host.Spawn(Roster("杂鱼兔"), Team.Red, 4f, 10f);
Unit cat = Host.Spawn(Roster("猫娘杂鱼"), Team.Blue, 0f, 14f), squire = Host.Spawn(Host.Blueprint("UNIT_MEDIEVAL_SQUIRE"), Team.Blue, 2f, 14f);
// Starting components such as WalkStyle run during these 0.4 s; only after that does the printout
// below read their blueprint values.
EngineHost.Run(0.4f);
foreach (Unit u in new[] { bayou, mecha, squire })
{
    float h = u.data.health;
    // The damage taken is health before minus health after. The game's squire gives the same 35
    // hit a point of comparison.
    u.GetComponent<HealthHandler>().TakeDamage(35f, cat);
    Console.WriteLine($"{u.name}: {u.GetComponentsInChildren<ArmourLayer>().Length} armour layers, a 35 hit takes {h - u.data.health:0}");
}
foreach (UnitBlueprint b in new[] { bayou, mecha, cat }.Select(u => u.unitBlueprint))
    Console.WriteLine($"{b.name}: taunt {b.targetingPriorityMultiplier:0.##}, step {b.stepMultiplier} turn {b.turnSpeed} anim {b.animationMultiplier} balance {b.balanceMultiplier}/{b.balanceForceMultiplier}");
LANTEVEL.MoveDamageScaler kick = rabbit.GetComponentInChildren<LANTEVEL.MoveDamageScaler>();
float before = squire.data.health;
// The hit goes through the MoveCollisionWeapon's object so that Host.Hit finds the CollisionWeapon
// beneath it. The interval printed is the first condition of the kick's first conditional event.
Host.Hit(kick.GetComponentInChildren<MoveCollisionWeapon>().gameObject, squire, rabbit);
Console.WriteLine($"{rabbit.name}'s clumsy kick (damage x{rabbit.unitBlueprint.damageMultiplier}) hits for {before - squire.data.health:0}, every {kick.GetComponent<ConditionalEvent>().events[0].conditions[0].value} s");
Renderer cloth = cat.GetComponentsInChildren<TeamColor>().First(t => t.name == "布料").GetComponent<Renderer>();
cloth.materials[0] = mecha.GetComponentsInChildren<TeamColor>().First(t => t.name == "布料").GetComponent<Renderer>().materials[0];
Console.WriteLine($"{cat.name}'s 服装2 cloth repainted {cloth.materials[0].name}");
// Waiting 5.1 s, then printing the cloth's material again, shows whether the repaint survives five
// seconds.
EngineHost.Run(5.1f);
Console.WriteLine($"five seconds later: {cloth.materials[0].name}");

Console.WriteLine("\n== Summons, ghost scream, stun attack, awakening");
// Object.Destroy takes effect at the end of the frame, so the step below clears the field before
// the new spawns and the skeleton count.
foreach (Unit old in UnityEngine.Object.FindObjectsOfType<Unit>()) UnityEngine.Object.Destroy(old.gameObject);
EngineHost.Step();
UnityEngine.Random.InitState(14);
Unit necro = Host.Spawn(Roster("邪灵术士"), Team.Red, 0f);            // four 骷髅召唤, one 丢人, 兵种觉醒
Unit mech = Host.Spawn(Roster("巨型机娘"), Team.Red, 0f, -4f);        // two 丢人, 眩晕攻击 on two throwers
Unit brawler = Host.Spawn(Roster("吧友"), Team.Red, 3f, -4f);         // 眩晕攻击 on sword and shield
Unit artist = Host.Spawn(Roster("“艺术既是暴炸”"), Team.Red, -3f);   // three 兵种觉醒
Unit near = Host.Spawn(Host.Blueprint("UNIT_MEDIEVAL_SQUIRE"), Team.Blue, 5f);
// One squire is within five units of the necromancer and one thirty away. This is how the scream
// lines compare near and far.
Unit far = Host.Spawn(Host.Blueprint("UNIT_MEDIEVAL_SQUIRE"), Team.Blue, 30f);
EngineHost.Run(0.4f);
Transform hip = artist.data.mainRig.transform;
Console.WriteLine($"awakening: {Enumerable.Range(0, hip.childCount).Count(i => hip.GetChild(i).name == "觉醒特效(Clone)")} glows on {artist.name}'s hip");
GameObject shot = ((RangeWeapon)mech.WeaponHandler.rightWeapon).ObjectToSpawn;
Console.WriteLine($"stun: {mech.name} throws {shot.name} (both hands the same: {shot == ((RangeWeapon)mech.WeaponHandler.leftWeapon).ObjectToSpawn}), {brawler.name}'s sword has {brawler.WeaponHandler.rightWeapon.gameObject.GetComponents<MeleeWeaponAddEffect>().Length} stun hit effect");
// Each stun source is tried once: the mech's projectile on the near squire and the brawler's sword
// on the far one.
Host.Hit(shot, near, mech);
Host.Hit(brawler.WeaponHandler.rightWeapon.gameObject, far, brawler);
foreach (Unit hurt in new[] { near, far })
    Console.WriteLine($"stun: {hurt.name} at x {hurt.transform.position.x} has {hurt.GetComponentsInChildren<DamageOverTimeEffect>().Count(e => e.effectID == 10)} stun, health {hurt.data.health:0}");
for (int tick = 1; tick <= 16; tick++)
{
    EngineHost.Run(1f);
    Unit[] skeletons = UnityEngine.Object.FindObjectsOfType<Unit>().Where(u => u.name == "UNIT_HALLOWEEN_SKELETONWARRIOR").ToArray();
    // Effect ID 2 picks out the scream effects. Each one found prints its ping count and the push
    // strength of its dodge move.
    string Scream(Unit u) => string.Join(",", u.GetComponentsInChildren<DamageOverTimeEffect>().Where(e => e.effectID == 2).Select(e => $"pings {e.pings} push {e.GetComponentInChildren<DodgeMove>().forceMultiplier}"));
    Console.WriteLine($"{tick,2}s skeletons {skeletons.Length} (fall damage on {skeletons.Count(s => s.data.takeFallDamage)}), {necro.name} dodge {necro.data.mainRig.velocity}, scream near [{Scream(near)}] far [{Scream(far)}]");
}

Console.WriteLine("\n== Zombies, death twitch, shell sound, lizard tilt, eye cleanup");
foreach (Unit u in UnityEngine.Object.FindObjectsOfType<Unit>()) UnityEngine.Object.Destroy(u.gameObject);
EngineHost.Step();
Unit nurse = Host.Spawn(Roster("护士女仆"), Team.Red, 0f);
Unit[] bitten = new[] { "UNIT_MEDIEVAL_SQUIRE", "UNIT_MEDIEVAL_SQUIRE", "UNIT_LEGACY_STIFFY" }.Select((n, i) => Host.Spawn(Host.Blueprint(n), Team.Blue, 2f * i, 5f)).ToArray();
EngineHost.Run(0.4f);
GameObject knife = ((RangeWeapon)nurse.WeaponHandler.rightWeapon).ObjectToSpawn;
Console.WriteLine($"护士女仆 throws {knife.name}, infection chance {knife.GetComponent<ProjectileHitAddEffect>().EffectPrefab.GetComponent<ZombieInfection>().poss}");
// Each bitten unit is killed right after the hit, so whatever the hit left on it now sits on a
// corpse.
foreach (Unit u in bitten) { Host.Hit(knife, u, nurse); u.GetComponent<HealthHandler>().Die(); }
Host.State.GameState = GameState.PlacementState;
UnityEngine.Object.Destroy(nurse.gameObject);
// The wait is split so the reseed below falls at 9.9 s, after any draws made earlier in the wait
// and before those of the last 0.2 s.
EngineHost.Run(9.9f);
UnityEngine.Random.InitState(7); // the two squires draw 7's first two numbers: one below 75, one not
EngineHost.Run(0.2f);
// Destroyed corpses test false and drop out; only corpses still in the scene are named.
Console.WriteLine("corpses left: " + string.Join(", ", bitten.Where(u => u).Select(u => u.name)));
foreach (Unit risen in UnityEngine.Object.FindObjectsOfType<Unit>().Where(u => !u.dead))
    Console.WriteLine($"risen {risen.name}/{risen.Team} health {risen.data.health} holding {risen.WeaponHandler.rightWeapon.name} skin {risen.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].name} eyes {risen.GetComponentInChildren<EyeSpawner>().spawnedEyes[0].state}");

Unit lizard = Host.Spawn(Roster("吧友"), Team.Red, 10f);
// Starting 3.1 s after the spawn, the left hand's velocity shows whether the living unit moves by
// itself.
EngineHost.Run(3.1f);
Console.WriteLine($"吧友 twitches after 3 s: left hand velocity {lizard.data.leftHand.velocity}");
Transform crest = lizard.GetComponentInChildren<CrestTilt>().transform;
lizard.GetComponent<HealthHandler>().Die();
EngineHost.Run(0.5f);
// The angle from identity is the crest's whole local rotation in degrees, measured 0.5 s after
// death.
Console.WriteLine($"吧友 died: crest tilted {Quaternion.Angle(Quaternion.identity, crest.localRotation):0} degrees in 0.5 s");

GameObject[] bike = Roster("摩托骑手").Spawn(new Vector3(20f, 0f, 0f), Quaternion.identity, Team.Red);
GameObject stone = new GameObject("Stone");
// The step lets the new objects start before the collision. The stone is a bare object outside any
// unit.
EngineHost.Step();
EngineHost.Collide(bike[1].GetComponentInChildren<CollisionSound>().GetComponent<Collider>(), stone.AddComponent<CapsuleCollider>());

Unit bunny = Host.Spawn(Roster("小白兔"), Team.Red, 30f);
EngineHost.Step();
Transform eyes = bunny.GetComponentInChildren<ForeignEyeCleanup>().transform.GetChild(0).GetChild(0);
// An extra eye is placed under the left eye holder. Its count is printed before and after one
// frame.
UnityEngine.Object.Instantiate(eyes.GetComponent<EyeSpawner>().eyeObject, eyes.GetChild(0));
Console.WriteLine($"小白兔 left eye holder: {eyes.GetChild(0).childCount} eyes");
EngineHost.Step();
Console.WriteLine($"小白兔 left eye holder a frame later: {eyes.GetChild(0).childCount} eye");
