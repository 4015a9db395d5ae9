/*
 * Every frame, the googly eyes spawned by the first child EyeSpawner are forced into their dead
 * state.
 */
using Landfall.TABS;
using UnityEngine;

public class DeadEyes : MonoBehaviour

{
    public void Update()
    {
        base.GetComponentInChildren<Unit>();
        foreach (GooglyEye googlyEye in this.GetComponentInChildren<EyeSpawner>().spawnedEyes)
        {
            googlyEye.SetState(GooglyEye.EyeState.Dead);
        }
    }
}
