using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns traffic on a timer while the player is inside this trigger, using the side directions
/// that are true.
/// </summary>
public class TrafficSpawnerRP : MonoBehaviour
{
    // Array of prefabs
    [SerializeField] private GameObject[] carPrefabs;

    private bool disableTrigger;

    // distance checked for obstructions around a spawnpoint
    [SerializeField] private float spawnDistancing = 20f;

    // spawn pos's and lanes
    [SerializeField] private List<SpawnPos> spawnPositionsRight = new List<SpawnPos>();
    [SerializeField] private List<SpawnPos> spawnPositionsLeft = new List<SpawnPos>();

    private void OnTriggerEnter(Collider other)
    {

        // detects the player
        if (other.gameObject.CompareTag("Player"))
        {
            // disable trigger
            if (disableTrigger)
            {
                // The second player entry stops spawning and re-arms, so entries alternate between
                // start and stop.
                CancelInvoke("Passive");
                disableTrigger = false;
                return;
            }

            disableTrigger = true;

            // Starts at once, then every 10 seconds.
            InvokeRepeating("Passive", 0f, 10f);
        }
    }

    private void Passive()
    {
        if (LevelController.rightLaneDirection)
        {
            spawnPositionsRight.Clear();

            // setup spawn position right from both right lanes
            Transform laneMarkers1 = transform.parent.Find("LaneMarkers1");
            GetSpawnPositions(laneMarkers1, spawnPositionsRight, 1);

            Transform laneMarkers2 = transform.parent.Find("LaneMarkers2");
            GetSpawnPositions(laneMarkers2, spawnPositionsRight, 2);

            // spawn all cars for this level
            for (int i = 0; i < TrafficSpawner.numberOfCarsToSpawn / 2; i++)
            {
                if (spawnPositionsRight.Count <= 0)
                    break;
                SpawnCar(spawnPositionsRight, LevelController.rightLaneDirection);
            }
        }

        if (LevelController.leftLaneDirection)
        {
            spawnPositionsLeft.Clear();
            
            Transform laneMarkers3 = transform.parent.Find("LaneMarkers3");
            GetSpawnPositions(laneMarkers3, spawnPositionsLeft, 3);

            Transform laneMarkers4 = transform.parent.Find("LaneMarkers4");
            GetSpawnPositions(laneMarkers4, spawnPositionsLeft, 4);

            // spawn all cars for this level
            for (int i = 0; i < TrafficSpawner.numberOfCarsToSpawn / 2; i++)
            {
                if (spawnPositionsLeft.Count <= 0)
                    return;
                SpawnCar(spawnPositionsLeft, LevelController.leftLaneDirection);
            }
        }
    }

    /// <summary>
    /// Unlike TrafficSpawner, this checks for obstruction while building the list, so points
    /// blocked now are left out.
    /// </summary>
    private void GetSpawnPositions(Transform laneMarkers, List<SpawnPos> spawnPositions, int lane)
    {
        // iterate over the spawnpoints in the lane out of 4 per road level
        for (int i=0; i < laneMarkers.childCount; i++)
        {
            bool positionObstructed = false;

            Transform spawnPosition = laneMarkers.GetChild(i);

            // check Raycast ahead
            RaycastHit hit;
            if (Physics.Raycast(spawnPosition.position, -spawnPosition.forward, out hit, spawnDistancing))
            {
                if (hit.collider.CompareTag("Traffic") || hit.collider.CompareTag("Player"))
                {
                    positionObstructed = true;
                }
            }
            // and backwards
            if (!positionObstructed && Physics.Raycast(spawnPosition.position, spawnPosition.forward, out hit, spawnDistancing))
            {
                if (hit.collider.CompareTag("Traffic") || hit.collider.CompareTag("Player"))
                {
                    positionObstructed = true;
                }
            }

            // fill spawnpositions with all acknowledged spawn positions
            if (!positionObstructed)
            {
                // fill spawnpositions
                spawnPositions.Add(new SpawnPos(spawnPosition, lane)); 
            }
        }
    }

    private void SpawnCar(List<SpawnPos> spawnPositions, bool direction)
    {
        if (spawnPositions.Count <= 0)
            return;
        // get random spawn location
        int index = Random.Range(0, spawnPositions.Count);

        // Instantiate the prefab
        GameObject newCar = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)], spawnPositions[index].transform.position, Quaternion.identity);
        
        // rotate traffic car head start pos
        if (!direction)
        {
            newCar.transform.Rotate(0f, 180f, 0f);
        }

        TrafficSpawner.carsSpawned++;
        newCar.name = newCar.name + " (" + TrafficSpawner.carsSpawned + ")";

        // Modify trafficcar scripts variables to reflect thier spawn properties 
        newCar.GetComponent<TrafficCarMovement>().forwardForce += Random.Range(-0.2f, 0.5f);
        newCar.GetComponent<TrafficCarMovement>().currentLane = spawnPositions[index].lane;
        // remove car from possible spawn positions of this level so no need in checking it again.
        spawnPositions.RemoveAt(index);
    }
}
