using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns powerups on each level section thats assigned as a child. For every spawn point in
/// the section it rolls the pickups taken from the PowerupManager and places the first one that
/// succeeds, energy pickups only on energy spawn points.
/// </summary>
public class PowerupSpawner : MonoBehaviour
{
    int coinCounter;
    
    private bool selected;
    private bool spawned;
    private List<Pickup> pickups;

    //Spawn Points in the level section
    private int spawnPointsNumber;
    private int energySpawnPointsNumber;
    private int maxCoinCounter = 4;

    //power ups spawning rates
    private float chancesForDoublePickUp = 0.1f;
    private float chancesForCredit1 = 0.75f;
    private float chancesForEnergy = 0.8f;

    // Use this for initialization
    void Start()
    {
        pickups = PowerupManager.GetPickUpList();
    }

    /// <summary>
    /// Spawns a random quantity of powerups in a block
    /// </summary>
    /// <param name="levelSection"> The level section to consider adding powerups to</param>
    public void SpawnPowerUp(GameObject levelSection, PowerUpsBank powerUpBank)
    {
        PowerupSpawnPoint[] spawnPoints = levelSection.GetComponentsInChildren<PowerupSpawnPoint>();

        //If there are no spawn points in the section, throw a warning, but don't error
        if (spawnPoints.Length == 0)
        {
            Debug.LogWarning("Attempting to spawn powerup, but no spawn points found in block " + levelSection.name);
            return;
        }

        //Which spawnpoints are energy: (total which been spawned)
        CountPickUpsNumber(spawnPoints);

        //Loop thro each spawnpoint on the chunk
        foreach (PowerupSpawnPoint spawnPoint in spawnPoints)
        {
            GameObject powerUp = null;
            spawned = false;

            foreach (Pickup pickup in pickups)
            {
                if (spawnPoint.spawnEnergy && pickup.Type == UpgradeEnum.Energy)
                {
                    powerUp = spawn(pickup, powerUpBank, energySpawnPointsNumber);
                }
                else if (!spawnPoint.spawnEnergy && pickup.Type != UpgradeEnum.Energy)
                {
                    powerUp = spawn(pickup, powerUpBank, spawnPointsNumber);
                }

                if (powerUp != null)
                {
                    powerUp.transform.parent = spawnPoint.transform;
                    powerUp.transform.localPosition = Vector3.zero;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns an object from powerUpBank by chance. The probability is the pickup's
    /// AmountPerSection divided by the number of points; a dice is rolled
    /// (number between [0,1]) and checked if it fits in that range.
    /// </summary>
    /// <returns>GameObject object taken from group powerUpBank. Else returns null</returns>
    private GameObject spawn(Pickup pickup, PowerUpsBank powerUpBank, int pointsNumber)
    {
        GameObject powerUp = null;
        float pickUpProbability = pickup.AmountPerSection / pointsNumber;
        float diceRoll = Random.Range(0f, 1f);
        if (diceRoll < pickUpProbability)
        {
            powerUp = powerUpBank.GetPowerUp(pickup.Type);
            spawned = true;
        }

        return powerUp;
    }

    /// <summary>
    /// Counts all Spawn Points assigned on every single chunk, if the spawn Point
    /// could be used to spawn Energy.
    /// </summary>
    /// <param name="spawnPoints"> List of every single spawn points in the chunk </param>
    private void CountPickUpsNumber(PowerupSpawnPoint[] spawnPoints)
    {
        spawnPointsNumber = 0;
        energySpawnPointsNumber = 0;

        foreach (PowerupSpawnPoint spawnPoint in spawnPoints)
        {
            if (spawnPoint.spawnEnergy)
                energySpawnPointsNumber++;
            else
                spawnPointsNumber++;
        }
    }

    /// <summary>
    /// This function should be called before initializing another game play (when new objects are collected)
    /// </summary>
    /// <param name="block">Which chunk should be  initialized (here all PowerupCollecteble objects will be returned to the PowerUpBank list) </param>
    public static void Reset(GameObject block, PowerUpsBank powerUpBank)
    {
        PowerupCollectable[] powerups = block.GetComponentsInChildren<PowerupCollectable>();

        if (powerups.Length == 0)
            return;

        //returning all PowerupCollectables to list of free objects
        foreach (PowerupCollectable powerup in powerups)
        {
            powerUpBank.ReturnPowerUp(powerup.gameObject);
        }
    }
}
