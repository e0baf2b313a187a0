/*
 * On start, places a random sidewalk obstacle at the right and left points and, with probability
 * levelObstacleChance, a random level obstacle at the middle point; every spawned object is
 * tracked and destroyed along with this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class SidewalkObstacleSpawner : MonoBehaviour
{
    // positions where obstacles spawn
    [SerializeField] private Transform posRight;
    [SerializeField] private Transform posLeft;
    [SerializeField] private Transform posMiddle;

    // Array of prefabs
    [SerializeField] private GameObject[] SidewalkObstaclePrefabs;
    [SerializeField] private GameObject[] LevelObstaclePrefabs;

    [SerializeField] private float levelObstacleChance = 0.2f;

    private List<GameObject> destroyOnDestroy;

    void Start()
    {
        // Created before spawning, since both spawn methods add to it.
        destroyOnDestroy = new List<GameObject>();
        SpawnObstacle(posRight);
        SpawnObstacle(posLeft);

        // A float Random.Range includes both ends, so 0.2 gives about a 20% chance.
        if (Random.Range(0f, 1f) < levelObstacleChance)
            SpawnLevelObstacle(posMiddle);
    }

    void SpawnObstacle(Transform spawnPosition)
    {
        // An empty prefab array or a missing point skips that spot with a warning instead of
        // throwing.
        if (SidewalkObstaclePrefabs.Length == 0 || spawnPosition == null)
        {
            Debug.LogWarning("No obstacles");
            return;
        }
        // Instantiate the obstacle prefab randomly
        GameObject newObstacle = Instantiate(SidewalkObstaclePrefabs[Random.Range(0, SidewalkObstaclePrefabs.Length)], spawnPosition.position, spawnPosition.rotation);
        destroyOnDestroy.Add(newObstacle);
    }
    void SpawnLevelObstacle(Transform spawnPosition)
    {
        if (LevelObstaclePrefabs.Length == 0 || spawnPosition == null)
        {
            Debug.LogWarning("No obstacles");
            return;
        }
        // Instantiate the obstacle prefab randomly
        GameObject newObstacle = Instantiate(LevelObstaclePrefabs[Random.Range(0, LevelObstaclePrefabs.Length)], spawnPosition.position, spawnPosition.rotation);
        destroyOnDestroy.Add(newObstacle);
    }

    /// <summary>
    /// Destroying the obstacles here ties their lifetime to this object, so they vanish with it.
    /// </summary>
    private void OnDestroy()
    {
        for (int i=0; i<destroyOnDestroy.Count; i++)
        {
            Destroy(destroyOnDestroy[i]);
        }
    }
}
