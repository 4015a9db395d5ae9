/*
 * Waits until either of two containers under the first child's first child holds more than one
 * child. It then destroys each child of those containers whose GooglyEye is not listed in the
 * EyeSpawner's spawnedEyes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Landfall.TABS;
using static Landfall.TABS.SpawnedUnits;
using static LandfallContent.ContentExpansion;
using static LandfallContent.ContentExpansionMatches;
using static UnityEngine.Random;
using static Landfall.TABS.AI.Components.AIBuilding;
using static Landfall.TABS.AI.Components.AIBuildingUnit;
using LandfallContent;
using TABS.Misc;
using TFBGames;

public class ForeignEyeCleanup : MonoBehaviour
{
	public void Start()
	{
		Debug.Log("Yes Yes");
		StartCoroutine("RemoveForeignEyes");
	}
	IEnumerator RemoveForeignEyes() {
		// The condition is polled each frame, and the cleanup after it runs only once.
		yield return new WaitUntil(() => transform.GetChild(0).GetChild(0).GetChild(0).childCount > 1 || transform.GetChild(0).GetChild(0).GetChild(1).childCount > 1);
		// A container with one child or none is skipped, even if the other container ended the
		// wait.
		if (transform.GetChild(0).GetChild(0).GetChild(0).childCount > 1) {
			for (int i = 0; i < transform.GetChild(0).GetChild(0).GetChild(0).childCount; i++) {
				if (!GetComponentInChildren<EyeSpawner>().spawnedEyes.Contains(transform.GetChild(0).GetChild(0).GetChild(0).GetChild(i).gameObject.GetComponentInChildren<GooglyEye>())) {
					// Destroy is deferred to the end of the frame, so childCount and the indices
					// hold during the loop. A child without a GooglyEye gives null and is removed.
					Destroy(transform.GetChild(0).GetChild(0).GetChild(0).GetChild(i).gameObject);
				}
			}
		}
		if (transform.GetChild(0).GetChild(0).GetChild(1).childCount > 1) {
			for (int i = 0; i < transform.GetChild(0).GetChild(0).GetChild(1).childCount; i++) {
				if (!GetComponentInChildren<EyeSpawner>().spawnedEyes.Contains(transform.GetChild(0).GetChild(0).GetChild(1).GetChild(i).gameObject.GetComponentInChildren<GooglyEye>())) {
					Destroy(transform.GetChild(0).GetChild(0).GetChild(1).GetChild(i).gameObject);
				}
			}
		}
	}
}
