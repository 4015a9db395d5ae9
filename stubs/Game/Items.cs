// Stand-in for the game's items, weapons, moves and effects (Landfall.TABS, Landfall.TABS.UnitEditor
// and the global namespace). Not the game; each piece does the plain part of its work.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.Events;

public abstract class Move : MonoBehaviour
{
    public abstract void DoMove(Rigidbody enemyWeapon, Rigidbody enemyTorso, DataHandler targetData);
}

/// <summary>Pushes its unit's main rig along the unit's facing, scaled by forceMultiplier.</summary>
public class DodgeMove : Move
{
    public float forceMultiplier = 1f;

    public override void DoMove(Rigidbody enemyWeapon, Rigidbody enemyTorso, DataHandler targetData) => DoMove();

    public void DoMove()
    {
        Unit unit = GetComponentInParent<Unit>();
        if (unit) unit.data.mainRig.AddForce(unit.transform.forward * forceMultiplier, ForceMode.Impulse);
    }
}

public abstract class UnitEffectBase : MonoBehaviour
{
    public int effectID;

    public abstract void DoEffect();
    public abstract void Ping();

    /// <summary>The target's effect of the same kind as <paramref name="effect"/>, or null when it has none.</summary>
    public static UnitEffectBase AddEffectToTarget(GameObject target, UnitEffectBase effect) =>
        target.GetComponentsInChildren<UnitEffectBase>().FirstOrDefault(e => e.GetType() == effect.GetType() && e.effectID == effect.effectID);

    /// <summary>A hit: the unit's existing effect of this kind, else a copy of the prefab under it,
    /// then DoEffect and Ping.</summary>
    internal static void Hit(UnitEffectBase prefab, Unit target)
    {
        UnitEffectBase effect = AddEffectToTarget(target.gameObject, prefab)
            ?? Instantiate(prefab.gameObject, target.transform).GetComponent<UnitEffectBase>();
        effect.DoEffect();
        effect.Ping();
    }
}

/// <summary>Deals damagePerSecond times damageMultiplier to its unit for duration seconds once
/// started, and fires its dodge move (a push) when it starts.</summary>
public class DamageOverTimeEffect : UnitEffectBase
{
    public float damageMultiplier = 1f, damagePerSecond, duration = 3f;
    public AnimationCurve colorCurve;
    public Material color;
    [NonSerialized] public float remaining;
    [NonSerialized] public int pings;

    public override void DoEffect()
    {
        remaining = duration;
        GetComponentInChildren<DodgeMove>()?.DoMove();
    }

    public override void Ping() => pings++;

    private void Update()
    {
        if (remaining <= 0f) return;
        remaining -= Time.deltaTime;
        float damage = damagePerSecond * damageMultiplier * Time.deltaTime;
        if (damage > 0f) GetComponentInParent<Unit>()?.GetComponent<HealthHandler>().TakeDamage(damage);
    }
}

public class TeamHolder : MonoBehaviour
{
    public Team team;
    public static void AddTeamHolder(GameObject holder, GameObject owner) => holder.AddComponent<TeamHolder>().team = owner.GetComponentInParent<Unit>().Team;
}

namespace Landfall.TABS
{
    [Serializable]
    public struct DatabaseID
    {
        static int next;
        public int m_modID, m_ID;
        public DatabaseID(int modID, int id) { m_modID = modID; m_ID = id; }
        internal static DatabaseID NewID() => new DatabaseID(-1, ++next);
    }

    [Serializable]
    public class Entity
    {
        public string Name = "";
        public Sprite SpriteIcon;
        public DatabaseID GUID = DatabaseID.NewID();
        public string UnlockKey = "";
        public void SetUnlockKey(string key) => UnlockKey = key;
    }

    public class CharacterItem : MonoBehaviour
    {
        public enum TagType { Unknown }
        public enum UnitBaseRestrictions { None }

        [Serializable]
        public class Tag
        {
            public TagType tagType;
            public string value;
        }

        public Entity Entity = new Entity();
        public List<Tag> tags = new List<Tag>();
    }

    public class WeaponItem : CharacterItem { }

    public class PropItem : CharacterItem
    {
        private bool m_showInEditor = true;
    }

    public class ProjectileEntity : MonoBehaviour { }
    public class ProjectileHit : MonoBehaviour { }
    public class SecretUnlock : MonoBehaviour { }
    public class ScaleJiggleAnimation : MonoBehaviour { }

    public class Weapon : MonoBehaviour
    {
        public float internalCooldown;
    }

    public class MeleeWeapon : Weapon
    {
        public float curveForce = 1f;
        public bool canDealDamageOutSideOfSwing;
    }

    public class RangeWeapon : Weapon
    {
        public GameObject ObjectToSpawn;
    }

    public class CollisionWeapon : MonoBehaviour
    {
        public float damage;
        public bool staticDamageValue, ignoreTeamMates;
    }

    /// <summary>A move that hits with the collision weapon under it, its new weapon.</summary>
    public class MoveCollisionWeapon : MonoBehaviour
    {
        private CollisionWeapon newWeapon;
        private void Awake() => newWeapon = GetComponentInChildren<CollisionWeapon>();
    }

    public class MeleeWeaponAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
        public void Hit(Unit target) => UnitEffectBase.Hit(EffectPrefab, target);
    }

    public class ProjectileHitAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
        public void Hit(Unit target) => UnitEffectBase.Hit(EffectPrefab, target);
    }

    [Serializable]
    public class HoldableData
    {
        public Vector3 forwardRotation, relativePosition;
        public float lookAtTargetWhenWithin;
    }

    public class Holdable : MonoBehaviour
    {
        public bool ignoreDissarm = true;
        public HoldableData holdableData = new HoldableData();
    }

    public class Wings : MonoBehaviour
    {
        public float flightForce = 1f;
    }

    [Serializable]
    public class EventCondition
    {
        public enum ConditionType { Interval, Distance }
        public enum ValueType { Seconds, Meters }
        public ConditionType conditionType;
        public ValueType valueType;
        public float value;
    }

    [Serializable]
    public class ConditionalEventInstance
    {
        public EventCondition[] conditions = new EventCondition[0];
        public UnityEvent turnOnEvent = new UnityEvent();

        public ConditionalEventInstance() { }

        /// <summary>An event that turns on every <paramref name="interval"/> seconds (placeholder data).</summary>
        public ConditionalEventInstance(string interval) =>
            conditions = new[] { new EventCondition { conditionType = EventCondition.ConditionType.Interval, value = float.Parse(interval, System.Globalization.CultureInfo.InvariantCulture) } };
    }

    /// <summary>Turns each event on every time its interval condition elapses.</summary>
    public class ConditionalEvent : MonoBehaviour
    {
        public ConditionalEventInstance[] events = new ConditionalEventInstance[0];
        [NonSerialized] float[] timers;

        private void Update()
        {
            if (timers?.Length != events.Length) timers = new float[events.Length];
            for (int i = 0; i < events.Length; i++)
            {
                EventCondition interval = events[i].conditions.FirstOrDefault(c => c.conditionType == EventCondition.ConditionType.Interval);
                if (interval == null || (timers[i] += Time.deltaTime) < interval.value) continue;
                timers[i] = 0f;
                events[i].turnOnEvent?.Invoke();
            }
        }
    }

    public static class SpawnedUnits { }
}

namespace Landfall.TABS.UnitEditor
{
    public class SpecialAbility : CharacterItem { }
}
