using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawn point paired with its lane number from 1 to 4.
/// </summary>
public class SpawnPos
{
    public Transform transform;
    public int lane;

    public SpawnPos(Transform transform, int lane)
    {
        this.transform = transform;
        this.lane = lane;
    }
}

/// <summary>
/// Fills one road section with traffic, obstacles and a collectible when the player first enters
/// it, then keeps topping up oncoming lanes.
/// </summary>
public class TrafficSpawner : MonoBehaviour
{
    // spawn pos's and lanes
    [SerializeField] private List<SpawnPos> spawnPositionsRight = new List<SpawnPos>();
    [SerializeField] private List<SpawnPos> spawnPositionsLeft = new List<SpawnPos>();

    // distance checked for obstructions around a spawnpoint
    [SerializeField] private float spawnDistancing = 20f;

    // Array of prefabs
    [SerializeField] private GameObject[] carPrefabs;
    [SerializeField] private GameObject[] obstaclePrefabs;
    [SerializeField] private GameObject[] collectiblePrefabs;


    // when number of cars a round instantiates
    public static int numberOfCarsToSpawn = 2;
    public static int numberOfObstaclesToSpawn = 1;
    public static float chanceOfCollectible = 0.4f;
    

    // Unique Names
    public static int carsSpawned = 0;
    public static int obstaclesSpawned = 0;
    public static int collectiblesSpawned = 0;
    
    // each number corresponds to a lane
    public static float[] laneXpos;

    private bool disableTrigger;
    private Transform player;

    private List<GameObject> destroyOnDestroy;

    void Start()
    {
        // fill lane xpos 
        laneXpos = new float[4];
        for (int i = 1; i < 5; i++)
        {
            // Expects children named LaneMarkers1 to LaneMarkers4 on the parent; Find returns null
            // otherwise and this throws.
            laneXpos[i - 1] = transform.parent.Find("LaneMarkers" + i).position.x;
        }

        destroyOnDestroy = new List<GameObject>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // detects the player
        if (other.gameObject.CompareTag("Player"))
        {
            // disable trigger
            if (disableTrigger) return;
            // Spawning twice would double the section's contents, so only the first entry counts.
            disableTrigger = true;
            // Kept so Update can stop the repeating spawn once the player is far ahead.
            player = other.gameObject.transform;
            
            // setup spawn position right from both right lanes
            Transform laneMarkers1 = transform.parent.Find("LaneMarkers1");
            // Lanes 1 and 2 share the right list and 3 and 4 the left, so a pick from one list can
            // land in either lane of that side.
            GetSpawnPositions(laneMarkers1, spawnPositionsRight, 1);

            Transform laneMarkers2 = transform.parent.Find("LaneMarkers2");
            GetSpawnPositions(laneMarkers2, spawnPositionsRight, 2);

            Transform laneMarkers3 = transform.parent.Find("LaneMarkers3");
            GetSpawnPositions(laneMarkers3, spawnPositionsLeft, 3);

            Transform laneMarkers4 = transform.parent.Find("LaneMarkers4");
            GetSpawnPositions(laneMarkers4, spawnPositionsLeft, 4);

            // Runs first so the collectible takes a free point before obstacles and cars; it skips
            // the obstruction check.
            if (Random.Range(0f, 1f) < chanceOfCollectible)
            {
                // A coin flip picks the right or left side, and the other side is used if the
                // first one has no points left.
                if (Random.Range(0, 2) == 1 && spawnPositionsRight.Count > 0)
                {
                    SpawnCollectible(spawnPositionsRight);
                }
                else if (spawnPositionsLeft.Count > 0)
                {
                    SpawnCollectible(spawnPositionsLeft);
                }
                else if (spawnPositionsRight.Count > 0)
                {
                    SpawnCollectible(spawnPositionsRight);
                }
            }

            for (int i = 0; i < numberOfObstaclesToSpawn; i++)
            {
                if (Random.Range(0,2) == 1 && spawnPositionsRight.Count > 0)
                {
                    SpawnObstacle(spawnPositionsRight, LevelController.rightLaneDirection);
                }
                else if (spawnPositionsLeft.Count > 0)
                {
                    SpawnObstacle(spawnPositionsLeft, LevelController.leftLaneDirection);
                }
                else
                {
                    // Both lists empty means nothing more can be placed, so the loop ends early.
                    if (spawnPositionsRight.Count <= 0) break;
                    SpawnObstacle(spawnPositionsRight, LevelController.rightLaneDirection);
                }
            }

            // spawn all cars for this level
            for (int i = 0; i < numberOfCarsToSpawn; i++)
            {
                // spawn from right lanes to maintain a line of sight as soon as player enters the level
                if (i % 2 == 0 && spawnPositionsRight.Count > 0)
                {
                    // An obstructed pick still uses up a point and a loop pass, so fewer cars than
                    // asked can appear.
                    SpawnCar(spawnPositionsRight, LevelController.rightLaneDirection);
                }
                else if (spawnPositionsLeft.Count > 0)
                {
                    SpawnCar(spawnPositionsLeft, LevelController.leftLaneDirection);
                }
                else // stop spawning if no more spawn positions away
                {
                    if (spawnPositionsRight.Count <= 0) break;
                    SpawnCar(spawnPositionsRight, LevelController.rightLaneDirection);
                }
            }

            // From 10 s after entry, keeps spawning every 10 s until Update cancels it.
            InvokeRepeating("OppositePassive", 10f, 10f);

        }
    }

    private void Update()
    {
        // Stops once the player is 200 units past this spawner, about one section length.
        if (player != null && player.position.z > this.transform.position.z + 200f)
        {
            player = null;
            CancelInvoke("OppositePassive");
        }
    }

    private void GetSpawnPositions(Transform laneMarkers, List<SpawnPos> spawnPositions, int lane)
    {
        // iterate over the spawnpoints in the lane out of 4 per road level
        for (int i = 0; i < laneMarkers.childCount; i++)
        {
            Transform spawnPosition = laneMarkers.GetChild(i);
            // fill spawnpositions with all acknowledged spawn positions
            spawnPositions.Add(new SpawnPos( spawnPosition, lane ));
        }
    }

    // Detect if spawnpoint is obstructed by another object
    private bool SpawnPositionObstructed(Transform spawnPosition)
    {
        bool positionObstructed = false;

        // check Raycast ahead
        RaycastHit hit;
        // Looks 20 units each way along the point's forward axis; only Traffic or Player hits
        // count, other colliders do not block.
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

        return positionObstructed;
    }

    private void SpawnCar(List<SpawnPos> spawnPositions, bool direction)
    {
        if (spawnPositions.Count <= 0)
            return;
        // get random spawn location
        int index = Random.Range(0, spawnPositions.Count);

        // make sure car is not obstructed
        if (SpawnPositionObstructed(spawnPositions[index].transform))
        {
            // A blocked point is dropped for good, so the same section never retries it.
            spawnPositions.RemoveAt(index);
            return;
        }

        // Instantiate the prefab
        GameObject newCar = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)], spawnPositions[index].transform.position, Quaternion.identity);
        //Give every trafficcar a unique name
        carsSpawned++;
        newCar.name = newCar.name + " (" + carsSpawned + ")";

        // rotate start position and heading
        if (!direction)
        {
            // Cars on a side whose direction is false are turned 180 degrees to face the other
            // way.
            newCar.transform.Rotate(0f, 180f, 0f);
        }

        // Modify trafficcar scripts variables to reflect thier spawn properties 
        newCar.GetComponent<TrafficCarMovement>().forwardForce += Random.Range(-0.2f, 0.5f);
        // The car needs its lane number so lane logic starts from where it was placed.
        newCar.GetComponent<TrafficCarMovement>().currentLane = spawnPositions[index].lane;

        // remove car from possible spawn positions of this level so no need in checking it again.
        spawnPositions.RemoveAt(index);
    }

    private void SpawnObstacle(List<SpawnPos> spawnPositions, bool direction)
    {
        if (spawnPositions.Count <= 0)
            return;
        // get random spawn location
        int index = Random.Range(0, spawnPositions.Count);

        // make sure obstacle is not obstructed
        if (SpawnPositionObstructed(spawnPositions[index].transform))
        {
            spawnPositions.RemoveAt(index);
            return;
        }

        // Instantiate the prefab
        GameObject newObstacle = Instantiate(obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)], spawnPositions[index].transform.position, Quaternion.identity);
        // Obstacles are tracked for cleanup; cars are not and leave on their own.
        destroyOnDestroy.Add(newObstacle);
        //Give every obstacle a unique name
        obstaclesSpawned++;
        newObstacle.name = newObstacle.name + " (" + obstaclesSpawned + ")";

        // rotate start position and heading
        if (!direction)
        {
            newObstacle.transform.Rotate(0f, 180f, 0f);
        }

        // remove obstacle from possible spawn positions of this level so no need in checking it again.
        spawnPositions.RemoveAt(index);
    }

    private void SpawnCollectible(List<SpawnPos> spawnPositions)
    {
        if (spawnPositions.Count <= 0)
            return;
        // get random spawn location
        int index = Random.Range(0, spawnPositions.Count);

        // Instantiate the prefab
        GameObject newGolden = Instantiate(collectiblePrefabs[Random.Range(0, collectiblePrefabs.Length)], spawnPositions[index].transform.position, Quaternion.identity);
        destroyOnDestroy.Add(newGolden);
        //Give every collectible a unique name
        collectiblesSpawned++;
        newGolden.name = newGolden.name + " (" + collectiblesSpawned + ")";

        // remove pos from possible spawn positions of this level so no need in checking it again.
        spawnPositions.RemoveAt(index);
    }

    // keep a line of sight in no traffic lanes
    void OppositePassive()
    {
        // spawns cars in opposite lanes
        if (!LevelController.rightLaneDirection)
        {
            // Cleared because spent points were removed and stale ones may be kept, then rebuilt
            // from the markers.
            spawnPositionsRight.Clear();

            Transform laneMarkers1 = transform.parent.Find("LaneMarkers1");
            GetSpawnPositions(laneMarkers1, spawnPositionsRight, 1);
            Transform laneMarkers2 = transform.parent.Find("LaneMarkers2");
            GetSpawnPositions(laneMarkers2, spawnPositionsRight, 2);

            for (int i = 0; i < numberOfCarsToSpawn / 2; i++)
            {
                if (spawnPositionsRight.Count <= 0) 
                    break;
                SpawnCar(spawnPositionsRight, LevelController.rightLaneDirection);
            }
        }

        if (!LevelController.leftLaneDirection)
        {
            spawnPositionsLeft.Clear();

            Transform laneMarkers3 = transform.parent.Find("LaneMarkers3");
            GetSpawnPositions(laneMarkers3, spawnPositionsLeft, 3);
            Transform laneMarkers4 = transform.parent.Find("LaneMarkers4");
            GetSpawnPositions(laneMarkers4, spawnPositionsLeft, 4);

            for (int i = 0; i < numberOfCarsToSpawn / 2; i++)
            {
                if (spawnPositionsLeft.Count <= 0) 
                    return;
                SpawnCar(spawnPositionsLeft, LevelController.leftLaneDirection);
            }
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < destroyOnDestroy.Count; i++)
        {
            Destroy(destroyOnDestroy[i]);
        }
    }
}
