namespace LANTEVEL
{
/// <summary>
/// Overwrites fields on the parent unit's blueprint when Start runs.
/// </summary>
public class DVDSVDB : UnityEngine.MonoBehaviour
{
  public float AAOMKS;
  public float MLSAD;
  public float XZCA;
  public float XZMOLA;
  public float MMLAS;

  public void Start()
  {
    // The step, turn and animation values are written even when zero.
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.stepMultiplier = this.AAOMKS;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.turnSpeed = this.MLSAD;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.animationMultiplier = this.XZCA;
    // Zero on either balance field means leave the blueprint value unchanged.
    if (this.XZMOLA != 0.0f)
      this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.balanceMultiplier = this.XZMOLA;
    if (this.MMLAS == 0.0f)
      return;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.balanceForceMultiplier = this.MMLAS;
  }
}
}
