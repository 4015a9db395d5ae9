/// <summary>
/// Every CD seconds while its unit has a target, finds an enemy unit within 8 distance and hits it
/// with a copy of the "E_Ghostscream_Effect" asset. Update counts time and starts the Throw
/// coroutine. Throw clones the effect with its dodge force halved and damage set to zero, then adds
/// it through UnitEffectBase.AddEffectToTarget. When that call returns null, it spawns a copy under
/// the target's root with its particle renderers removed. The effect is run and turned to face away
/// from this unit, and the clone is destroyed.
/// </summary>
public class GhostScream : Move
{
  public Landfall.TABS.Unit unit;
  private float timer;
  public float CD = 5f;

  public void Start()
  {
    // The unit is looked up on this object or a parent. Update reads unit.data, so the move needs
    // a Unit above it.
    this.unit = this.transform.GetComponentInParent<Landfall.TABS.Unit>();
    this.timer = 0.0f;
  }

  public override void DoMove(
    UnityEngine.Rigidbody enemyWeapon,
    UnityEngine.Rigidbody enemyTorso,
    DataHandler targetData)
  {
  }

  public void Update()
  {
    if (this.unit.data.targetData == null)
      return;
    this.timer += UnityEngine.Time.deltaTime;
    // The timer only grows while a target exists. With CD 5 at 60 frames per second, Throw starts
    // about every 300 frames.
    if (this.timer < this.CD)
      return;
    this.timer = 0.0f;
    this.StartCoroutine("Throw");
  }

  private System.Collections.IEnumerator Throw()
  {
    Landfall.TABS.Unit[] targets = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(UnityEngine.Object.FindObjectsOfType<Landfall.TABS.Unit>(), this.IsEnemyInRange));
    if (targets.Length == 0)
      yield break;
    // Takes the first match in FindObjectsOfType order, not the nearest enemy.
    Landfall.TABS.Unit target = targets[0];
    // The multiplier and colour changes below are made on this clone, which is destroyed at the
    // end of Throw.
    UnityEngine.GameObject effect = UnityEngine.Object.Instantiate((UnityEngine.GameObject) SLMALoader.SDic["effects"]["E_Ghostscream_Effect"], SLMA.UPool.MyPool.Pooler.transform);
    effect.GetComponentInChildren<DodgeMove>().forceMultiplier *= 0.5f;
    effect.GetComponentInChildren<DamageOverTimeEffect>().damageMultiplier = 0.0f;
    effect.GetComponentInChildren<DamageOverTimeEffect>().colorCurve = new UnityEngine.AnimationCurve(new UnityEngine.Keyframe(0.0f, 0.0f), new UnityEngine.Keyframe(1f, 0.0f));
    effect.GetComponentInChildren<DamageOverTimeEffect>().color = null;
    UnitEffectBase unitEffect = UnitEffectBase.AddEffectToTarget(target.transform.gameObject, effect.GetComponent<UnitEffectBase>());
    if (unitEffect == null)
    {
      UnityEngine.GameObject spawned = UnityEngine.Object.Instantiate(effect, target.data.hip.transform.root);
      spawned.transform.position = target.transform.position;
      spawned.transform.rotation = UnityEngine.Quaternion.LookRotation(target.data.mainRig.position - this.transform.position);
      foreach (UnityEngine.ParticleSystemRenderer particleRenderer in spawned.GetComponentsInChildren<UnityEngine.ParticleSystemRenderer>())
        UnityEngine.Object.Destroy(particleRenderer);
      unitEffect = spawned.GetComponent<UnitEffectBase>();
      TeamHolder.AddTeamHolder(spawned, target.gameObject);
    }
    unitEffect.DoEffect();
    unitEffect.transform.rotation = UnityEngine.Quaternion.LookRotation(target.data.mainRig.position - this.transform.position);
    unitEffect.Ping();
    UnityEngine.Object.Destroy(effect);
    yield break;
  }

  private bool IsEnemyInRange(Landfall.TABS.Unit units)
  {
    // A unit counts only if its main rig is within 8 of this object, it is on another team, and it
    // is not dead.
    return UnityEngine.Vector3.Distance(units.data.mainRig.transform.position, this.transform.position) <= 8.0f && this.unit.Team != units.Team && !units.dead;
  }
}
