/*
 * Plays a sound each time this object starts a collision. It uses a sound player fetched once from
 * the service locator, and path data that a property setter keeps in step with a reference string.
 */
using Landfall.TABS;
using LandfallContent;
using UnityEngine;
using UnityEngine.Events;
using static Landfall.TABS.AI.Components.AIBuilding;
using static Landfall.TABS.AI.Components.AIBuildingUnit;
using static Landfall.TABS.SpawnedUnits;
using static LandfallContent.ContentExpansionMatches;
using TFBGames;

public class CollisionSound : MonoBehaviour
{
	private void Awake()
	{
		this.m_soundPlayer = ServiceLocator.GetService<SoundPlayer>();
	}

	private void Start()
	{
	}
	public string soundEffectRef = "";
	public AudioPathData soundEffectPathData;

	public string SoundEffectRef
	{
		get
		{
			return this.soundEffectRef;
		}
		set
		{
			this.soundEffectRef = value;
			// Path data is refreshed only here, so writing the public field directly leaves
			// soundEffectPathData unchanged.
			AudioPathData.ValidateAndAssignPathData(this.soundEffectRef, ref this.soundEffectPathData, base.gameObject);
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
		this.m_soundPlayer.PlaySoundEffectNonAlloc(this.soundEffectPathData, 0.7f, base.transform.position, SoundEffectVariations.GetMaterialType(collision.gameObject, collision.rigidbody), null, 1f);
	}
	private SoundPlayer m_soundPlayer;
}
