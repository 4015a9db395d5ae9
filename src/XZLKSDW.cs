using Landfall.TABS;
using Landfall.TABS.AI.Components;
using SLMA.Units;
using UnityEngine;

/// <summary>
/// Once the unit dies, turns this part's local x rotation toward 135 degrees and keeps y and z.
/// </summary>
public class XZLKSDW : MonoBehaviour
{
    private bool dead;

    private void Start()
    {
        dead = false;
        // Expects a DeathEvent on the grandparent; any other hierarchy throws here.
        transform.parent.parent.GetComponent<DeathEvent>().onDeathEvents.AddListener(
            delegate { dead = true; });
    }

    private void FixedUpdate()
    {
        if (dead)
        {
            // Turns at most 100 degrees per second of physics time, so the tilt is smooth and
            // framerate independent.
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation,
                Quaternion.Euler(135, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z),
                Time.fixedDeltaTime * 100);
        }
    }
}
