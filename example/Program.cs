// The start: the host loads the plug-in, then a user's session: the 星怒帝国 roster, the unit
// creator, a secret scene and a short battle.
using System;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.GameState;
using Landfall.TABS.UnitEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.Start();
Host.AddServices();
if (!Host.Loaded) throw new Exception("the plug-in did not load");

Console.WriteLine("\n== 星怒帝国");
Faction faction = Resources.FindObjectsOfTypeAll<Faction>().First(f => f.name == "星怒帝国");
foreach (UnitBlueprint unit in faction.Units) Console.WriteLine($"{unit.name,-12} cost {unit.forceCost}");

Console.WriteLine("\n== Unit creator");
SceneManager.LoadScene("UnitCreator_GamepadUI");
EngineHost.Step();
foreach (UnitEditorManager.UnitBaseWrapper b in UnityEngine.Object.FindObjectOfType<UnitEditorManager>().UnitBases)
    Console.WriteLine($"base {b.BaseDisplayName} ({b.UnitBaseBlueprint?.name})");
Console.WriteLine("weapon cells: " + Resources.FindObjectsOfTypeAll<UnitEditorWeaponCell>().Length);

Console.WriteLine("\n== Secret scene");
SceneManager.LoadScene("Secret_Pirate");
foreach (Transform secret in GameObject.Find("Core").GetComponentsInChildren<Transform>().Where(t => t.parent?.name == "Core"))
    Console.WriteLine("secret " + secret.name + " wears " + secret.GetComponent<MeshRenderer>().materials[0].name);

Console.WriteLine("\n== Battle");
SceneManager.LoadScene("Battle");
UnityEngine.Random.InitState(7);
Host.State.GameState = GameState.BattleState;
Unit[] red = faction.Units.Take(4).Select((u, i) => Host.Spawn(u, Team.Red, 2f * i)).ToArray();
Unit[] blue = new[] { "UNIT_MEDIEVAL_SQUIRE", "UNIT_WESTERN_GUNSLINGER", "UNIT_LEGACY_STIFFY" }.Select((n, i) => Host.Spawn(Host.Blueprint(n), Team.Blue, 2f * i, 5f)).ToArray();
for (int second = 1; second <= 12; second++)
{
    EngineHost.Run(1f);
    foreach (Unit attacker in red.Where(u => u && !u.dead))
    {
        Unit target = blue.Where(u => u && !u.dead).FirstOrDefault();
        Weapon weapon = attacker.WeaponHandler.rightWeapon ?? attacker.WeaponHandler.leftWeapon;
        if (target == null || weapon == null) continue;
        GameObject hit = weapon is RangeWeapon range ? range.ObjectToSpawn : weapon.gameObject;
        Host.Hit(hit, target, attacker);
    }
    foreach (Unit attacker in blue.Where(u => u && !u.dead))
    {
        Unit target = red.Where(u => u && !u.dead).FirstOrDefault();
        if (target != null) Host.Hit(attacker.WeaponHandler.rightWeapon.gameObject, target, attacker);
    }
    Console.WriteLine($"{second,2}s " + string.Join("  ", red.Concat(blue).Select(u => u ? $"{u.name} {u.data.health:0}" : "(gone)")));
}
Console.WriteLine("units on the field: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Unit>().Select(u => $"{u.name}/{u.Team}{(u.dead ? " dead" : "")}")));
