/*
 * When a unit starts, gives its melee and ranged weapons two hit effects: a ZombieInfection whose
 * poss is 25 per ZombieAttack on the unit, and the loaded E_PotionEffect. Ranged weapons get a
 * pooled copy of their projectile carrying both effects, stored under the weapon name plus -zo so
 * later units reuse it. ArmourLayer has no members, and AwakeningEffect spawns its prefab on the
 * unit's main rig.
 */
using BepInEx;
using static FhpSLib.OtherLibrary;
using HarmonyLib;
using Landfall.AI;
using Landfall.TABS;
using System;
using UnityEngine;

public class ZombieAttack : MonoBehaviour
{


    public void Start()
    {
        Unit unit = gameObject.GetComponentInParent<Unit>();
        int obj = unit.gameObject.GetComponentsInChildren<ZombieAttack>().Length;

        ZombieInfection obj4 = ZombieInfection.ConvenientInstance(3e+28f);

        // Example: a unit with 2 ZombieAttack components gets poss 2 × 25 = 50.
        obj4.poss = obj * 25;


        Weapon[] weapons = unit.gameObject.GetComponentsInChildren<Weapon>();
        foreach (Weapon weapon in weapons)
        {
            if (weapon is MeleeWeapon)
            {
                weapon.gameObject.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = obj4;

                // Two separate effect components are added, the ZombieInfection instance and the potion
                // effect, so each melee hit applies both.
                weapon.gameObject.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = ((GameObject)SLMALoader.SDic["effects"]["E_PotionEffect"]).GetComponent<UnitEffectBase>();

            }
            if (weapon is RangeWeapon)
            {
                // Only the first weapon with a given name creates the pooled projectile; later
                // units take the cached copy, which keeps the ZombieInfection and poss of the unit
                // that created it.
                if (!SLMA.UPool.MyPool.GetObject(weapon.name + "-zo"))
                {

                    GameObject gameObject = SLMA.UPool.MyPool.AddObject(weapon.name + "-zo", weapon.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn, true, HideFlags.DontSave, null, 0, false);
                    gameObject.AddComponent<ProjectileHitAddEffect>().EffectPrefab = obj4;
                    gameObject.AddComponent<ProjectileHitAddEffect>().EffectPrefab = ((GameObject)SLMALoader.SDic["effects"]["E_PotionEffect"]).GetComponent<UnitEffectBase>();

                    weapon.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn = gameObject;
                }
                else
                {
                    GameObject s = SLMA.UPool.MyPool.GetObject(weapon.name + "-zo");
                    weapon.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn = s;
                }
            }

        }

    }

}

public class ArmourLayer : MonoBehaviour
{
}
public class AwakeningEffect : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject effect;
    public void Start()
    {
        // Parenting the spawned effect to the main rig makes it follow the unit's body.
        Instantiate(effect, GetComponentInParent<Unit>().data.mainRig.position, GetComponentInParent<Unit>().data.mainRig.rotation, GetComponentInParent<Unit>().data.mainRig.transform);
    }
}
