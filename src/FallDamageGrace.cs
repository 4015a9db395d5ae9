/*
 * Turns off fall damage on the child Unit for second seconds after each Go call. Update copies the
 * cantake flag into takeFallDamage every frame. Until a Go call's timer has finished, fall damage
 * stays off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Landfall.TABS;

public class FallDamageGrace : MonoBehaviour
{
    public float second;
    private void Start()
    {
    }

    public void Go()
    {
        // Stopping first restarts the window, so calling Go again extends the grace period.
        StopCoroutine("DoDont");
        StartCoroutine("DoDont");
    }
    private IEnumerator DoDont()
    {
        this.cantake = false;
        yield return new WaitForSeconds(second);
        cantake=true;
    }

    private bool cantake;

    private void Update()
    {
        if(cantake)
        {
            this.GetComponentInChildren<Unit>().data.takeFallDamage = true;
            return;
        }
        this.GetComponentInChildren<Unit>().data.takeFallDamage = false;
    }
}
