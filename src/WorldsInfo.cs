/*
 * Keeps per-world save data (an ID, a bought flag and a best record) in a list searched by ID.
 * Looking up an unknown ID adds a default entry instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldItemInfo
{
    AntiHackInt _worldID = new AntiHackInt();
    public int worldID { get { return _worldID.p_value; } set { _worldID.p_value = value; } }

    public bool isBought;

    AntiHackInt _record = new AntiHackInt();
    public int record { get { return _record.p_value; } set { _record.p_value = value; } }
}
public class WorldsInfo
{
    public List<WorldItemInfo> worldItemInfoList;

    /// <summary>
    /// Leaves the list null, so it must be assigned before GetWorldItemInfo is used.
    /// </summary>
    public WorldsInfo()
    {

    }

    public WorldsInfo(int quantity)
    {
        worldItemInfoList = new List<WorldItemInfo>();
        for (int i = 0; i < quantity; i++)
        {
            // IDs run from 1, so quantity 3 gives worlds 1, 2 and 3, all unbought with record 0.
            WorldItemInfo worldItemInfo = GetDefaultWorldItemInfo(i + 1);

            worldItemInfoList.Add(worldItemInfo);
        }
    }

    public WorldItemInfo GetWorldItemInfo(int id)
    {
        WorldItemInfo wi = worldItemInfoList.Find(x => x.worldID == id);
        if (wi == null)
        {
            wi = GetDefaultWorldItemInfo(id);
            worldItemInfoList.Add(wi);
        }
        return wi;

    }

    public WorldItemInfo GetDefaultWorldItemInfo(int id)
    {
        WorldItemInfo newWorldItemInfo = new WorldItemInfo();
        newWorldItemInfo.worldID = id;
        newWorldItemInfo.isBought = false;
        newWorldItemInfo.record = 0;

        return newWorldItemInfo;
    }

}
