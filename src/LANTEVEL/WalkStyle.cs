/*
 * Copies its gait values onto the blueprint of the unit above it when it starts. The two balance
 * values are written only when nonzero, so zero leaves the blueprint's own.
 */
namespace LANTEVEL
{
public class WalkStyle : UnityEngine.MonoBehaviour
{
  public float stepMultiplier;
  public float turnSpeed;
  public float animationMultiplier;
  public float balanceMultiplier;
  public float balanceForceMultiplier;

  /// <summary>
  /// Start runs once, so editing these fields later does not reach the blueprint.
  /// </summary>
  public void Start()
  {
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.stepMultiplier = this.stepMultiplier;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.turnSpeed = this.turnSpeed;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.animationMultiplier = this.animationMultiplier;
    if (this.balanceMultiplier != 0.0f)
      this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.balanceMultiplier = this.balanceMultiplier;
    if (this.balanceForceMultiplier == 0.0f)
      return;
    this.GetComponentInParent<Landfall.TABS.Unit>().unitBlueprint.balanceForceMultiplier = this.balanceForceMultiplier;
  }
}
}
