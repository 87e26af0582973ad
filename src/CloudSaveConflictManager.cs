/*
 * Shows a local save and a conflicting cloud save side by side so the player can keep one. On
 * enable, both panels are filled from the save manager. Choosing a side tells the manager which
 * data to keep, then fires the back button's click handlers to leave the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveConflictManager : MonoBehaviour {

	[System.Serializable]
	public class SaveConflictInfo
	{
		public Text shipCountText;
		public Text upgradeCountText;
		public Text worldCountText;
		public Text coinCountText;
		public Text dateText;
		public Text timeText;

	}
	public Button backButton;

	public SaveConflictInfo localInfo;
	public SaveConflictInfo cloudInfo;

	public void ChooseCloudSave()
	{
		Singleton<SaveLoadManager>.Instance.ExtortCloudSaveData();
		backButton.onClick.Invoke();
	}

	public void ChooseLocalSave()
	{
		Singleton<SaveLoadManager>.Instance.ExtortLocalSaveData();
		backButton.onClick.Invoke();
	
	}

	void OnEnable()
	{
		FillSaveInfo(localInfo, Singleton<SaveLoadManager>.Instance.GetLocalSaveData(), true);
		FillSaveInfo(cloudInfo, Singleton<SaveLoadManager>.Instance.GetCloudConflictedSaveData(), false);
	}

	/// <summary>
	/// Summarises one save as bought ships, total upgrade levels across bought ships only, bought
	/// worlds and coins. For example, two bought ships with upgrades at levels 2 and 3 give ships 2
	/// and upgrades 5. A null save leaves the panel's texts as they were.
	/// </summary>
	void FillSaveInfo(SaveConflictInfo saveInfo, SaveLoadManager.SaveData saveData, bool isLocal)
	{
		int shipCount = 0;
		int upgradeCount = 0;
		int worldCount = 0;

		if(saveData == null)
			return;

		foreach( ShipItemInfo itemInfo in saveData.shipsInfo.shipItemInfoList)
		{
			if(itemInfo.isBought)
			{
				shipCount++;
				foreach(UpgradeInfo upgradeInfo in itemInfo.upgradeInfoList)
				{
					upgradeCount += upgradeInfo.GetCurrentLevel();
				}
			}
		}
		foreach(WorldItemInfo itemInfo in saveData.worldsInfo.worldItemInfoList)
		{
			if(itemInfo.isBought)
			{
				worldCount++;
			}
		}
		saveInfo.shipCountText.text = shipCount.ToString();
		saveInfo.upgradeCountText.text = upgradeCount.ToString();
		saveInfo.worldCountText.text = worldCount.ToString();
		saveInfo.coinCountText.text = saveData.coins.ToString();
		if(!isLocal)
		{
		saveInfo.dateText.text = saveData.date;
		saveInfo.timeText.text = saveData.time;
		}
		else
		{
		saveInfo.dateText.text = "ACTUAL";
		saveInfo.timeText.text = string.Empty;
		}
	}
}
