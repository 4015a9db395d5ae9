using System.Collections;
using Landfall.TABS;
using UnityEngine;

/// <summary>
/// Spawns a copy of objecttospawn near its unit every CD seconds while the unit is alive and has a
/// target; also makes sure the unit carries one SpawnCore that triggers this object's DodgeMove on
/// the same period.
/// </summary>
public class Summoner : MonoBehaviour
{
    public GameObject objecttospawn;
    public float distance;
    public float CD;

    public float C;

    public Team team;

    public Unit unit;

    /// <summary>
    /// Added to the unit root so the dodge timer runs once per unit, however many Summoner
    /// children the unit has.
    /// </summary>
    public class SpawnCore : MonoBehaviour
    {
        public Unit unit;

        public float C;

        public float CD;

        public GameObject move;

        private void Update()
        {
            if (!unit.data.Dead && unit.data.targetMainRig != null)
            {
                // C counts up from zero, so the first move fires after CD seconds; with CD at zero
                // or below it fires every frame.
                if (C >= CD)
                {
                    DoMove();
                    C = 0;
                }

                // The timer only advances while alive and targeting, so a pause in targeting holds
                // the countdown rather than resetting it.
                C += Time.deltaTime;
            }
        }

        public void DoMove()
        {
            // Requires a DodgeMove on the object that created this core.
            move.GetComponent<DodgeMove>().DoMove();
        }
    }

    public void Start()
    {
        // Both lookups need a Unit above this object; without one, Start throws.
        team = GetComponentInParent<Unit>().data.team;
        unit = GetComponentInParent<Unit>();
        // Only the first Summoner on a unit creates the core, so its CD and its game object drive
        // the dodge for all of them.
        if (!unit.gameObject.GetComponent<SpawnCore>())
        {
            var s = unit.gameObject.AddComponent<SpawnCore>();
            s.C = 0;
            s.CD = CD;
            s.unit = unit;
            s.move = gameObject;
        }

        C = 0;
    }

    public void Update()
    {
        if (!unit.data.Dead && unit.data.targetMainRig != null)
        {
            if (C >= CD)
            {
                StartCoroutine("DoSpawn");
                C = 0;
            }

            C += Time.deltaTime;
        }
    }


    private IEnumerator DoSpawn()
    {
        {
            // Offsets x and z independently within plus or minus distance, so spawns fall in a
            // square, not a circle; for example distance 2 gives up to 2 on each axis. The spawn
            // is parented to the unit and set 0.3 below the main rig.
            var spawned = Instantiate(objecttospawn,
                    new Vector3(unit.data.mainRig.transform.position.x + Random.Range(-distance, distance),
                        unit.data.mainRig.transform.position.y - 0.3f,
                        unit.data.mainRig.transform.position.z + Random.Range(-distance, distance)),
                    unit.transform.rotation, unit.transform);
            spawned.GetComponentInChildren<UnitSpawner>().team = unit.data.team;
            // Each unit the spawner produces gets a FallDamageGrace with second set to 5 before Go
            // is called, so second must be set first.
            spawned.GetComponentInChildren<UnitSpawner>().spawnUnitAction = delegate(GameObject gameObjec)
            {
                gameObjec.AddComponent<FallDamageGrace>().second = 5f;
                gameObjec.GetComponent<FallDamageGrace>().Go();
            };
        }
        yield break;
    }
}
