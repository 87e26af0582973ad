/*
 * On Awake, finds the scene's LevelManager and the LevelInfo components under this object.
 * SelectWorld turns a 1-based world ID into the 0-based index that ChooseLevel takes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelChanger : MonoBehaviour
{
    private List<LevelInfo> levelInfoList;
    private LevelManager levelManager;

    private void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();

        LevelInfo[] levelInfoArray = GetComponentsInChildren<LevelInfo>();
        levelInfoList = new List<LevelInfo>();
        for (int i = 0; i < levelInfoArray.Length; i++)
        {
            levelInfoList.Add(levelInfoArray[i]);
        }
    }

    public void SelectWorld(int worldID)
    {
        // World ID 1 becomes index 0. FindObjectOfType returns null when no LevelManager exists.
        levelManager.ChooseLevel(worldID - 1);
    }
}
