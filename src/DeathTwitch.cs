/*
 * Shakes a unit's limbs once the first conditional event turns on. A coroutine then applies a
 * fresh random impulse to each of eight limb rigidbodies every frame for eight seconds of game
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using Landfall.TABS;
using LandfallContent;
using UnityEngine;
using UnityEngine.Events;
using static Landfall.TABS.AI.Components.AIBuilding;
using static Landfall.TABS.AI.Components.AIBuildingUnit;
using static Landfall.TABS.SpawnedUnits;

public class DeathTwitch : MonoBehaviour
{
    public UnityEngine.Rigidbody[] rigidbodies;
    private void Awake()
	{
		
	}
	private void Start()
	{
		GetComponent<ConditionalEvent>().events[0].turnOnEvent.AddListener(delegate
		{
			TriggerTwitch();
		});
		// Arms, hands, legs and feet come from the parent Unit's data, and the coroutine pushes
		// every entry.
		rigidbodies = new Rigidbody[8]
		{
			GetComponentInParent<Unit>().data.leftArm.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.rightArm.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.leftHand.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.rightHand.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.legLeft.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.legRight.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.footLeft.GetComponent<Rigidbody>(),
			GetComponentInParent<Unit>().data.footRight.GetComponent<Rigidbody>()
		};
	}
	public void TriggerTwitch()
	{
		// Each call starts a separate coroutine, so repeated triggers overlap and their impulses
		// add together.
		StartCoroutine(TwitchCoroutine());
	}

	public Vector3 maxTwitchForce = new Vector3(10f, 10f, 10f);

	private IEnumerator TwitchCoroutine()
	{
		float twitchDuration = 8f;
		float timer = 0f;
		while (timer < twitchDuration)
		{
			for (int i = 0; i < rigidbodies.Length; i++)
			{
				Vector3 force = new Vector3(Random.Range(-maxTwitchForce.x, maxTwitchForce.x), Random.Range(-maxTwitchForce.y, maxTwitchForce.y), Random.Range(-maxTwitchForce.z, maxTwitchForce.z));
				rigidbodies[i].AddForce(force, ForceMode.Impulse);
			}
			// Impulses are applied per frame, so at 60 fps each body gets about 480 over the eight
			// seconds, with each axis between -10 and 10 by default.
			timer += Time.deltaTime;
			yield return null;
		}
	}
}
