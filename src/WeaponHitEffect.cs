/*
 * Gives each weapon under the owning unit the configured hit effect when this component starts.
 * Melee weapons get a MeleeWeaponAddEffect that holds the effect. For a ranged weapon, its
 * projectile prefab is swapped for a pooled copy that carries a ProjectileHitAddEffect.
 */
using BepInEx.Logging;
using GameMode;
using HarmonyLib;
using Inventory;
using Landfall.TABS;
using UnityEngine;

public class WeaponHitEffect : MonoBehaviour
{
    public UnitEffectBase unitEffect;

    public void Start()
    {
        foreach (var VARIABLE in GetComponentInParent<Unit>().gameObject.GetComponentsInChildren<Weapon>())
        {
            if (VARIABLE is MeleeWeapon)
            {
                VARIABLE.gameObject.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = unitEffect;
            }

            if (VARIABLE is RangeWeapon)
            {
                // The key is weapon name plus effect name, e.g. 'Bow-Burn', so weapons with the
                // same name and effect reuse one modified projectile instead of making another
                // copy.
                var s = SLMA.UPool.MyPool.GetObject(VARIABLE.name + "-" + unitEffect.name);
                if (!s)
                {
                    var w2 = SLMA.UPool.MyPool.AddObject(VARIABLE.name + "-" + unitEffect.name, VARIABLE.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn,
                        true);
                    w2.AddComponent<ProjectileHitAddEffect>().EffectPrefab = unitEffect;
                    VARIABLE.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn = w2;
                }
                else
                {
                    var w2 = SLMA.UPool.MyPool.GetObject(VARIABLE.name + "-" + unitEffect.name);
                    VARIABLE.gameObject.GetComponentInChildren<RangeWeapon>().ObjectToSpawn = w2;
                }
            }
        }
    }
}
