// Stand-in for the game's units (Landfall.TABS and the global namespace): blueprints, spawning,
// unit data, health and targeting. Not the game; the rules the plug-in builds on, kept plain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Landfall.TABS;
using Landfall.TABS.AI.Components.Modifiers;
using UnityEngine;
using Object = UnityEngine.Object;

public class DataHandler : MonoBehaviour
{
    public Team team;
    public bool Dead;
    public float health, maxHealth, immunityForSeconds, lifeTime, fallTime;
    public bool takeFallDamage = true;
    public Rigidbody mainRig, hip, leftArm, rightArm, leftHand, rightHand, legLeft, legRight, footLeft, footRight;
    public RigidbodyHolder allRigs;
    public DataHandler targetData;
    public Rigidbody targetMainRig;

    private void Update()
    {
        lifeTime += Time.deltaTime;
        immunityForSeconds = Math.Max(0f, immunityForSeconds - Time.deltaTime);
    }
}

public class RigidbodyHolder
{
    public Rigidbody[] AllRigs;
}

namespace Landfall.TABS
{
    public enum Team { Red, Blue }

    public class Unit : CharacterItem
    {
        public DataHandler data;
        public UnitBlueprint unitBlueprint;
        public WeaponHandler WeaponHandler;
        [NonSerialized] public float damageTaken, damageDealt;

        public Team Team => data.team;
        public bool dead => data.Dead;

        /// <summary>Whether a hit is refused before it lands: a dead unit takes no more damage.</summary>
        public bool WasDamaged(Unit damager, Weapon weapon) => data.Dead;
        public void WasDamaged(float damage) => damageTaken += damage;
        public void DealDamage(float damage) => damageDealt += damage;

        /// <summary>Each frame a living unit targets the nearest living enemy, else none.</summary>
        private void Update()
        {
            Unit target = data.Dead ? null : FindObjectsOfType<Unit>()
                .Where(u => u.data != null && !u.data.Dead && u.Team != Team)
                .OrderBy(u => Vector3.Distance(u.transform.position, transform.position)).FirstOrDefault();
            data.targetData = target?.data;
            data.targetMainRig = target?.data.mainRig;
        }
    }

    public class WeaponHandler : MonoBehaviour
    {
        public Weapon rightWeapon, leftWeapon;
    }

    public class SettingsInstance
    {
        public int currentValue;
    }

    public static class Bugs
    {
        public static bool _DLC_ACTIVATED;
    }

    public class HealthHandler : MonoBehaviour
    {
        private Unit unit;
        private DataHandler data;
        private Landfall.TABS.GameState.GameStateManager m_gameStateManager;
        private bool isInvulnerable;
        private bool isRestrictedInGameMode;
        private Action takeDamageAction;
        private SettingsInstance m_bugUnitsDying = new SettingsInstance();
        [NonSerialized] public float lastDamageFeedback;
        [NonSerialized] public Unit killer;

        private void Awake()
        {
            unit = GetComponent<Unit>();
            data = unit.data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TakeDamage(float damage, Unit damager = null)
        {
            if (m_gameStateManager == null)
                m_gameStateManager = ServiceLocator.GetService<Landfall.TABS.GameState.GameStateManager>();
            if (m_gameStateManager != null && m_gameStateManager.GameState != Landfall.TABS.GameState.GameState.BattleState) return;
            if (isInvulnerable || (data.immunityForSeconds > 0f && damage > 0f) || data.lifeTime < 0.3f || unit.WasDamaged(null, null)) return;
            takeDamageAction?.Invoke();
            unit.WasDamaged(damage);
            if (damager) damager.DealDamage(damage);
            if (!Bugs._DLC_ACTIVATED || m_bugUnitsDying.currentValue != 1 || isRestrictedInGameMode)
                data.health = Mathf.Clamp(data.health - damage, float.NegativeInfinity, data.maxHealth);
            if (data.health <= 0f)
            {
                Die(damager);
                return;
            }
            DamageFeedback(damage);
        }

        private void DamageFeedback(float damage) => lastDamageFeedback = damage;

        public void Die(Unit damager = null)
        {
            if (data.Dead) return;
            data.Dead = true;
            killer = damager;
            GetComponent<DeathEvent>().onDeathEvents.Invoke();
        }
    }

    public class DeathEvent : MonoBehaviour
    {
        public UnityEngine.Events.UnityEvent onDeathEvents = new UnityEngine.Events.UnityEvent();
    }

    public class UnitSounds : MonoBehaviour
    {
        public void PlayDeathSound(float volume, Vector3 position) => Play(GetComponent<Unit>().unitBlueprint.DeathRef, volume, position);
        public void PlayVocalSound(int index, float volume, Vector3 position) => Play(GetComponent<Unit>().unitBlueprint.VocalRef, volume, position);

        void Play(string reference, float volume, Vector3 position)
        {
            AudioPathData path = null;
            AudioPathData.ValidateAndAssignPathData(reference, ref path, gameObject);
            ServiceLocator.GetService<SoundPlayer>().PlaySoundEffectNonAlloc(path, volume, position, SoundEffectVariations.MaterialType.Default, null, 1f);
        }
    }

    [Serializable]
    public class PropItemData
    {
        public int[] m_colors;
        public bool[] m_isTeamColor;
        public Vector3 m_positionOffset, m_scale;
    }

    public class VoiceBundle : ScriptableObject { }

    public class Faction : ScriptableObject
    {
        public Entity Entity = new Entity();
        public UnitBlueprint[] Units = new UnitBlueprint[0];
    }

    public class UnitBlueprint : ScriptableObject
    {
        public Entity Entity = new Entity();
        public float health = 100f;
        public uint forceCost;
        public float sizeMultiplier = 1f, damageMultiplier = 1f, attackSpeedMultiplier = 1f, massMultiplier = 1f, movementSpeedMuiltiplier = 1f;
        public float targetingPriorityMultiplier = 1f, stepMultiplier = 1f, turnSpeed = 1f, animationMultiplier = 1f, balanceMultiplier = 1f, balanceForceMultiplier = 1f;
        public bool holdinigWithTwoHands;
        public VoiceBundle voiceBundle;
        public float VoicePitch = 1f;
        public AudioPathData VocalPathData = new AudioPathData();
        public GameObject UnitBase, LeftWeapon, RightWeapon;
        public ProjectileEntity leftProjectile, rightProjectile;
        public PropItemData LeftWeaponData, RightWeaponData;
        public GameObject[] objectsToSpawnAsChildren = new GameObject[0];
        public GameObject[] m_props = new GameObject[0];
        public PropItemData[] m_propData = new PropItemData[0];
        public List<IMovementComponent> MovementComponents = new List<IMovementComponent>();
        public object TargetingComponent;
        public UnitBlueprint Mount;
        private UnitBlueprint[] Riders = new UnitBlueprint[0];
        private string deathRef = "", vocalRef = "";

        internal string DeathRef => deathRef;
        internal string VocalRef => vocalRef;

        /// <summary>Builds the unit from its base with its rigs, data, weapons, props and moves, then
        /// its riders; returns the unit followed by the riders.</summary>
        public GameObject[] Spawn(Vector3 position, Quaternion rotation, Team team, float scale = 1f, Transform parent = null)
        {
            GameObject go = Object.Instantiate(UnitBase, position, rotation, parent);
            go.name = name;
            go.transform.localScale = Vector3.one * (sizeMultiplier * scale);
            Unit unit = go.GetComponent<Unit>() ?? go.AddComponent<Unit>();
            unit.unitBlueprint = this;
            DataHandler data = unit.data = go.AddComponent<DataHandler>();
            data.team = team;
            data.health = data.maxHealth = health;
            Rigidbody[] rigs = new[] { "Hip", "Arm_Left", "Arm_Right", "Hand_Left", "Hand_Right", "Leg_Left", "Leg_Right", "Foot_Left", "Foot_Right" }.Select(n => Rig(go, n)).ToArray();
            data.mainRig = data.hip = rigs[0];
            data.leftArm = rigs[1]; data.rightArm = rigs[2]; data.leftHand = rigs[3]; data.rightHand = rigs[4];
            data.legLeft = rigs[5]; data.legRight = rigs[6]; data.footLeft = rigs[7]; data.footRight = rigs[8];
            data.allRigs = new RigidbodyHolder { AllRigs = rigs };
            go.AddComponent<HealthHandler>();
            go.AddComponent<UnitSounds>();
            if (!go.GetComponent<DeathEvent>()) go.AddComponent<DeathEvent>();
            unit.WeaponHandler = go.AddComponent<WeaponHandler>();
            unit.WeaponHandler.rightWeapon = Hold(RightWeapon, data.rightHand, rightProjectile);
            unit.WeaponHandler.leftWeapon = Hold(LeftWeapon, data.leftHand, leftProjectile);
            foreach (GameObject prop in m_props.Concat(objectsToSpawnAsChildren).Where(p => p != null)) Object.Instantiate(prop, go.transform);
            foreach (TeamColor color in go.GetComponentsInChildren<TeamColor>()) color.SetTeamColor(team);
            return new[] { go }.Concat(Riders.SelectMany(r => r.Spawn(position + Vector3.up, rotation, team, scale, parent))).ToArray();
        }

        static Rigidbody Rig(GameObject unit, string rigName)
        {
            GameObject part = unit.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == rigName)?.gameObject;
            if (part == null)
            {
                part = new GameObject(rigName);
                part.transform.SetParent(unit.transform);
                part.transform.localPosition = Vector3.zero;
            }
            return part.GetComponent<Rigidbody>() ?? part.AddComponent<Rigidbody>();
        }

        static Weapon Hold(GameObject prefab, Rigidbody hand, ProjectileEntity projectile)
        {
            if (prefab == null) return null;
            GameObject weapon = Object.Instantiate(prefab, hand.transform);
            RangeWeapon range = weapon.GetComponentInChildren<RangeWeapon>();
            if (range != null && projectile != null) range.ObjectToSpawn = projectile.gameObject;
            return weapon.GetComponentInChildren<Weapon>();
        }
    }

    public class UnitSpawner : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
        public Team team;
        public Action<GameObject> spawnUnitAction;

        private void Start()
        {
            foreach (GameObject spawned in unitBlueprint.Spawn(transform.position, transform.rotation, team)) spawnUnitAction?.Invoke(spawned);
        }
    }

    public class TeamColor : MonoBehaviour
    {
        public Material blueMaterial, redMaterial;
        public int materialID;
        private Renderer m_renderMaterialWrapper;

        private void Awake() => RegisterRenderersMaterialWrapper(null);

        public void RegisterRenderersMaterialWrapper(Renderer renderer) => m_renderMaterialWrapper = renderer ?? GetComponent<Renderer>();

        public void SetTeamColor(Team team)
        {
            Renderer renderer = m_renderMaterialWrapper ?? GetComponent<Renderer>();
            Material material = team == Team.Red ? redMaterial : blueMaterial;
            if (renderer && material && materialID < renderer.materials.Length) renderer.materials[materialID] = material;
        }
    }

    public class EyeSpawner : MonoBehaviour
    {
        public GameObject eyeObject;
        public List<GooglyEye> spawnedEyes = new List<GooglyEye>();

        /// <summary>Puts one eye into each holder under this object.</summary>
        private void Start()
        {
            foreach (Transform holder in GetComponentsInChildren<Transform>().Where(t => t.parent == transform))
                spawnedEyes.Add(Instantiate(eyeObject, holder).GetComponentInChildren<GooglyEye>());
        }
    }

    public class GooglyEye : MonoBehaviour
    {
        public enum EyeState { Open, Dead }
        public EyeState state;
        public void SetState(EyeState newState) => state = newState;
    }
}
