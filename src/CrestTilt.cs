using Landfall.TABS;
using Landfall.TABS.AI.Components;
using SLMA.Units;
using UnityEngine;

/// <summary>
/// Once the unit dies, turns this part's local x rotation toward 135 degrees and keeps the y and z it
/// had at death.
/// </summary>
public class CrestTilt : MonoBehaviour
{
    private bool dead;
    private Quaternion tilt;

    private void Start()
    {
        dead = false;
        // Expects a DeathEvent on the grandparent; any other hierarchy throws here.
        transform.parent.parent.GetComponent<DeathEvent>().onDeathEvents.AddListener(
            delegate { dead = true; tilt = Quaternion.Euler(135, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z); });
    }

    private void FixedUpdate()
    {
        if (dead)
        {
            // Turns at most 100 degrees per second of physics time, so the tilt is smooth and
            // framerate independent.
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, tilt,
                Time.fixedDeltaTime * 100);
        }
    }
}
