/*
 * Counts the sections spawned for one level against the total of its child LevelSection lengths,
 * which Start computes. Callers call NextSection for each spawn and poll IsComplete.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
    public int worldID;
    public Color skyboxColor;

    public GameObject[] prefabsUsedInLevel;
    private LevelSection[] levelSections;
    private int levelSectionsAmount;
    private int spawnedSections;

    private void Start()
    {
        levelSections = GetComponentsInChildren<LevelSection>();
        levelSectionsAmount = amountOfRowsInLevel(levelSections);
    }

    private void Update()
    {

    }

    public bool IsComplete()
    {
        // With a total of 10, this returns true once spawnedSections reaches 9. Before Start runs,
        // the total is 0, so it returns true.
        return spawnedSections >= levelSectionsAmount - 1;
    }

    public void NextSection()
    {
        spawnedSections++;
    }

    private int amountOfRowsInLevel(LevelSection[] sectionsInLevel)
    {
        int amount = 0;

        for (int i = 0; i < sectionsInLevel.Length; i++)
        {
            amount += sectionsInLevel[i].Length;
        }

        return amount;
    }
}
