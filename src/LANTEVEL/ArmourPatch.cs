/*
 * Replaces HealthHandler.TakeDamage for units carrying ArmourLayer components, reducing the
 * incoming damage by the layer count before running the damage steps itself. Harmony injects the
 * handler's private fields through the triple-underscore parameters. The reduced damage goes
 * through battle-state, invulnerability, immunity, lifetime and WasDamaged guards. It then fires
 * the take-damage action, records the damage on both units, lowers health, and either kills the
 * unit or triggers DamageFeedback.
 */
using FhpSLib;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.GameState;
using System;
using System.Diagnostics;
using System.Reflection.Emit;
using UnityEngine;
namespace LANTEVEL
{
    [HarmonyPatch(typeof(HealthHandler), nameof(HealthHandler.TakeDamage))]
    class ArmourPatch
    {
        /// <summary>
        /// Returning false skips the original TakeDamage; units without ArmourLayer, or non-positive
        /// damage, return true and take the normal path.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(HealthHandler __instance, Unit ___unit, float damage, GameStateManager ___m_gameStateManager, bool ___isInvulnerable, DataHandler ___data, Action ___takeDamageAction, Unit damager, bool ___isRestrictedInGameMode, SettingsInstance ___m_bugUnitsDying)
        {
            if (___unit.gameObject.GetComponentInChildren<ArmourLayer>()&&damage>0)
            {
                UnityEngine.Debug.Log("受到伤害:"+damage);
                UnityEngine.Debug.Log("甲层:" + ___unit.gameObject.GetComponentsInChildren<ArmourLayer>().Length);
                // Each ArmourLayer removes 10, floored at 0: 35 damage with two layers becomes
                // 15, with four becomes 0.
                damage = damage - ___unit.gameObject.GetComponentsInChildren<ArmourLayer>().Length*10;
                if(damage<0)
                {
                    damage = 0;
                }
                UnityEngine.Debug.Log("实际伤害:" + damage);
                Mathf.Clamp(damage, 0f, float.MaxValue);

                // The injected manager can be null, so the service locator supplies one for this
                // call.
                if (___m_gameStateManager == null)
                {
                    ___m_gameStateManager = ServiceLocator.GetService<GameStateManager>();
                }
                if (___m_gameStateManager != null && ___m_gameStateManager.GameState != GameState.BattleState)
                {
                    return false;
                }
                if (___isInvulnerable)
                {
                    return false;
                }
                // Armour can bring damage to 0, and 0 passes this check, so immunity does not stop
                // a fully absorbed hit from reaching the steps below.
                if (___data.immunityForSeconds > 0f && damage > 0f)
                {
                    return false;
                }
                if (___data.lifeTime < 0.3f)
                {
                    return false;
                }
                if (___unit.WasDamaged(null, null))
                {
                    return false;
                }
                if (___takeDamageAction != null)
                {
                    ___takeDamageAction.Invoke();
                }
                ___unit.WasDamaged(damage);
                if (damager)
                {
                    damager.DealDamage(damage);
                }
                // Health is normally lowered; with the DLC active and the bug-units-dying setting
                // at 1, it is lowered only for units restricted in the game mode.
                bool flag = true;
                if (Bugs._DLC_ACTIVATED && ___m_bugUnitsDying.currentValue == 1)
                {
                    flag = ___isRestrictedInGameMode;
                }
                if (flag)
                {
                    ___data.health -= damage;
                    ___data.health = Mathf.Clamp(___data.health, float.NegativeInfinity, ___data.maxHealth);
                }
                if (___data.health <= 0f)
                {
                    __instance.Die(damager);
                    return false;
                }

                // DamageFeedback is called by name through OtherLibrary and receives the reduced
                // damage.
                OtherLibrary.InvokeMethod(__instance, "DamageFeedback", new object[]
                {
                    damage
                });
                return false;
            }
            return true;
        }
    }
}
