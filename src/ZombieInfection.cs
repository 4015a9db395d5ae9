/*
 * Turns units killed while carrying this effect into hostile copies of themselves. Update waits
 * for the host unit to die and starts OnDeathConvert once. After ten seconds a roll against poss
 * decides whether to clone the corpse's blueprint, spawn the clone for the other team, paint it
 * green and pose it like the body, then destroy the corpse. Start builds a shared grab weapon
 * once, under pool key "2", that spreads fresh instances of this effect on hit, and reads the
 * sound references that clones are given.
 */
using Landfall.TABS;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieInfection : UnitEffectBase
{
	/// <summary>
	/// Unit bases listed here never convert; it holds the "Stiffy" base loaded in the static
	/// constructor.
	/// </summary>
	private static readonly List<GameObject> blacklist;

	private Unit unit;

	private List<Tuple<Material, Color>> tuplist;

	private float infectionRate;

	private Color infectionColor;

	private GameObject grabWeapon;

	private float curLerpTime;

	private bool isLerping;

	/// <summary>
	/// Conversion threshold checked against a roll of 1 to 100.
	/// </summary>
	public int poss;

	private string DeathRef = "";

	private string VocalRef = "";

	private float maxLerpTime = 30f;

	/// <summary>
	/// Builds a hidden, unsaved carrier object holding a new instance, used as the effect template
	/// that the grab weapon applies on hit.
	/// </summary>
	public static ZombieInfection ConvenientInstance(float infectionPower = 3e+28f)
	{
		GameObject gameObject = new GameObject();
		gameObject.hideFlags = HideFlags.HideAndDontSave;
		return gameObject.AddComponent<ZombieInfection>();
	}

	public override void DoEffect()
	{
		this.isLerping = false;
		// Update looks the unit up again each frame, so this cached value is replaced as soon as
		// the component runs.
		this.unit = base.transform.root.GetComponent<Unit>();
	}

	public override void Ping()
	{
	}

	private void Update()
	{
		this.unit = base.transform.GetComponentInParent<Unit>();
		if (!(this.unit == null))
		{
			// isLerping keeps the coroutine from being started again on later frames while the
			// unit stays dead.
			if (this.unit.data.Dead && !isLerping)
			{
				if (!(unit.unitBlueprint.UnitBase == null))
				{
					if (!ZombieInfection.blacklist.Contains(unit.unitBlueprint.UnitBase))
					{
						this.isLerping = true;
						base.StartCoroutine(OnDeathConvert());
					}
				}
			}
		}
	}

	private void LerpColors(float lerp)
	{
	}

	/// <summary>
	/// Plays vocal sound 4, or the death sound when death is true, at the unit's main rig. A
	/// NullReferenceException from missing sound data is swallowed so the conversion still
	/// finishes.
	/// </summary>
	private void Scream(Unit unit, bool death = false)
	{
		try
		{
			UnitSounds componentInChildren = unit.GetComponentInChildren<UnitSounds>();
			if (componentInChildren != null)
			{
				if (death)
				{
					componentInChildren.PlayDeathSound(100f, unit.data.mainRig.position);
				}
				else
				{
					componentInChildren.PlayVocalSound(4, 100f, unit.data.mainRig.position);
				}
			}
		}
		catch (NullReferenceException)
		{
		}
	}

	private void Start()
	{
		// The weapon is built only by the first Start that finds pool key "2" empty, and every
		// later instance reuses it.
		if (!SLMA.UPool.MyPool.GetObject("2"))
		{
			GameObject gameObject = SLMA.UPool.MyPool.AddObject("2", (GameObject)SLMALoader.SDic["weapons"]["MinoTaurGrab"], true, HideFlags.DontSave, null, 5343220, false);
			gameObject.GetComponent<MeleeWeapon>().internalCooldown = 1f;
            gameObject.GetComponent<MeleeWeapon>().curveForce *= 0.8f;
            gameObject.GetComponent<MeleeWeapon>().canDealDamageOutSideOfSwing = true;
            gameObject.GetComponentInChildren<Holdable>().ignoreDissarm = false;
            // Each hit from this weapon applies a new ZombieInfection plus the "E_PotionEffect"
            // effect, which is how the infection spreads to the units it strikes.
            gameObject.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = ZombieInfection.ConvenientInstance(25f).GetComponent<UnitEffectBase>();
            gameObject.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = ((GameObject)SLMALoader.SDic["effects"]["E_PotionEffect"]).GetComponent<UnitEffectBase>();
            gameObject.GetComponent<CollisionWeapon>().ignoreTeamMates = true;
            gameObject.GetComponent<CollisionWeapon>().damage = 20f;
            gameObject.GetComponent<Holdable>().holdableData.forwardRotation = Vector3.right;
            gameObject.GetComponent<Holdable>().holdableData.relativePosition = Vector3.forward * 0.3f;
            gameObject.GetComponent<Holdable>().holdableData.lookAtTargetWhenWithin = 3f;
		}
		// These references are copied onto each cloned blueprint in OnDeathConvert so that
		// converted units use this blueprint's death and vocal sounds.
		this.DeathRef = (string)SLMA.s.GetField<UnitBlueprint>((UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_ANCIENT_MINOTAUR"], "deathRef");
		this.VocalRef = (string)SLMA.s.GetField<UnitBlueprint>((UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_ANCIENT_MINOTAUR"], "vocalRef");
	}

	private IEnumerator OnDeathConvert()
	{
		yield return new WaitForSeconds(10f);
        // Range on ints excludes the upper bound, so num is 1 to 100. With poss at 50, rolls 1 to
        // 49 pass, a 49% chance; poss of 1 or less never converts.
        int num = UnityEngine.Random.Range(1, 101);
        if (num < poss)
        {
            // Weapons are unparented so they stay in the scene when the corpse is destroyed below.
            if (this.unit.WeaponHandler.rightWeapon != null)
            {
                this.unit.WeaponHandler.rightWeapon.transform.SetParent(null);
            }
            if (this.unit.WeaponHandler.leftWeapon != null)
            {
                this.unit.WeaponHandler.leftWeapon.transform.SetParent(null);
            }
            // The blueprint is cloned so these edits leave the dead unit's blueprint untouched.
            // Clearing Mount and Riders makes Spawn produce a single unit.
            UnitBlueprint UNIT_ANCIENT_MINOTAUR = UnityEngine.Object.Instantiate<UnitBlueprint>(this.unit.unitBlueprint);
            UNIT_ANCIENT_MINOTAUR.Mount = null;
            SLMA.s.SetField<UnitBlueprint>(UNIT_ANCIENT_MINOTAUR, "Riders", new UnitBlueprint[0]);
            UNIT_ANCIENT_MINOTAUR.MovementComponents = new List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>
            {
                new Landfall.TABS.AI.Components.Modifiers.KeepPreferredDistance()
            };
            UNIT_ANCIENT_MINOTAUR.TargetingComponent = new Landfall.TABS.AI.Components.Tags.EnemyLeastWeightTargeting();
            SLMA.s.SetField<UnitBlueprint>(UNIT_ANCIENT_MINOTAUR, "deathRef", this.DeathRef);
            SLMA.s.SetField<UnitBlueprint>(UNIT_ANCIENT_MINOTAUR, "vocalRef", this.VocalRef);
            UNIT_ANCIENT_MINOTAUR.health = 100f;
            UNIT_ANCIENT_MINOTAUR.holdinigWithTwoHands = UNIT_ANCIENT_MINOTAUR.holdinigWithTwoHands;
            // Keeping the same base makes renderer names match in the loop below and gives the rig
            // arrays the same layout.
            UNIT_ANCIENT_MINOTAUR.UnitBase = this.unit.unitBlueprint.UnitBase;
            UNIT_ANCIENT_MINOTAUR.RightWeapon = SLMA.UPool.MyPool.GetObject("2");
            UNIT_ANCIENT_MINOTAUR.LeftWeapon = SLMA.UPool.MyPool.GetObject("2");
            UNIT_ANCIENT_MINOTAUR.damageMultiplier = 1f;
            UNIT_ANCIENT_MINOTAUR.m_props = this.unit.unitBlueprint.m_props;
            // The clone spawns 1000 units above the corpse, and the rig copy below then moves its
            // body onto the corpse.
            GameObject gameObject = UNIT_ANCIENT_MINOTAUR.Spawn(unit.data.mainRig.position + Vector3.up * 1000f, this.unit.data.mainRig.rotation, this.OppositeTeam(this.unit.Team), 1f, null)[0];
            Unit UNIT_ANCIENT_MINOTAUR2 = gameObject.GetComponent<Unit>();
            gameObject.AddComponent<DeadEyes>();
            foreach (SkinnedMeshRenderer r in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                foreach (SkinnedMeshRenderer r2 in unit.unitBlueprint.UnitBase.GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    List<Material> crp = new List<Material>();
                    // Renderers are paired by name. Every material slot of a matched renderer, and
                    // both team materials, become the green material, so SetTeamColor below leaves
                    // it green.
                    if (r.name == r2.name)
                    {
                        for (int i = 0; i < r.materials.Length; i++)
                        {
                            crp.Add((Material)SLMALoader.SDic["materials"]["pineapplegreen"]);
                        }
                        r.materials = crp.ToArray();
                        if (r.GetComponentInChildren<TeamColor>())
                        {
                            r.GetComponentInChildren<TeamColor>().blueMaterial = (Material)SLMALoader.SDic["materials"]["pineapplegreen"];
                            r.GetComponentInChildren<TeamColor>().redMaterial = (Material)SLMALoader.SDic["materials"]["pineapplegreen"];
                        }
                    }
                }
            }
            foreach (TeamColor teamColor in gameObject.GetComponentsInChildren<TeamColor>())
            {
                // Renderers that were not matched take the dead unit's team colours, even though
                // the clone fights for the other team.
                teamColor.SetTeamColor(this.unit.Team);
            }
            Rigidbody[] allRigs = this.unit.data.allRigs.AllRigs;
            Rigidbody[] allRigs2 = UNIT_ANCIENT_MINOTAUR2.data.allRigs.AllRigs;
            this.unit.GetComponentsInChildren<Rigidbody>();
            gameObject.transform.localScale = unit.transform.localScale;
            // Rigs are paired by index, so the corpse must have at least as many rigs as the
            // clone, in the same order.
            for (int j = 0; j < allRigs2.Length; j++)
            {
                allRigs2[j].transform.localScale = allRigs[j].transform.localScale;
                allRigs2[j].transform.position = allRigs[j].transform.position;
                allRigs2[j].transform.rotation = allRigs[j].transform.rotation;
                allRigs2[j].velocity = allRigs[j].velocity;
            }
            UNIT_ANCIENT_MINOTAUR2.data.fallTime = 0.3f;
            Scream(UNIT_ANCIENT_MINOTAUR2, false);
            UnityEngine.Object.Destroy(this.unit.gameObject);
        }
	}

	/// <summary>
	/// Blue maps to Red; every other team maps to Blue.
	/// </summary>
	public Team OppositeTeam(Team originalTeam)
	{
		Team i = Team.Blue;
		if (originalTeam == Team.Blue)
		{
			i = Team.Red;
		}
		return i;
	}

    static ZombieInfection()
    {
        ZombieInfection.blacklist = new List<GameObject>
        {
            ((GameObject)SLMALoader.SDic["bases"]["Stiffy"])
        };
    }

	public ZombieInfection()
	{
		this.infectionRate = 0.5f;
		this.tuplist = new List<Tuple<Material, Color>>();
	}
}
