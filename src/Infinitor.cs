/*
 * On the player's first trigger entry, spawns the next road at roadPosition, raises the shared
 * level counter and, every eighth level, adds two cars to the traffic count.
 */
using UnityEngine;

public class Infinitor : MonoBehaviour
{
    [SerializeField] private Transform roadPosition;
    [SerializeField] private GameObject road;
    private bool disableTrigger;
    private static int moreTrafficEvery = 8;
    private static int maxTraffic = 10;

    private void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("Player"))
            return;
        
        // disable trigger
        if (disableTrigger) return;
        disableTrigger = true;

        LevelController.level++;

        // create the next level
        GameObject newLevel = Instantiate(road, roadPosition.position, Quaternion.identity);
        
        newLevel.name = "Level" + LevelController.level;

        // Level 8 raises 2 cars to 4; growth stops once the count reaches 10.
        if (LevelController.level % moreTrafficEvery == 0 && TrafficSpawner.numberOfCarsToSpawn < maxTraffic) 
        {
            TrafficSpawner.numberOfCarsToSpawn += 2;
        }
    
    }
}
