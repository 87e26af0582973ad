/*
 * Keeps local progress (world purchases, ships and coins) in step with a cloud snapshot. Sign-in
 * starts a load, the save service calls ConflictResolver when snapshots conflict and LoadGame on
 * success, and a crash queues an upload one frame later. One save counts as better only if it is
 * no worse in any compared field. When neither save wins, the cloud copy is held in
 * cloudConflictedSaveData and uploads are blocked until ExtortLocalSaveData or ExtortCloudSaveData
 * settles it.
 */
using System;
using System.Collections;
using UnityEngine;

public class SaveLoadManager : Singleton<SaveLoadManager>
{
	[Serializable]
	public class SaveData
	{
		public WorldsInfo worldsInfo;
		public ShipsInfo shipsInfo;
		public int coins;
		public string date;
		public string time;
	}

	/// <summary>
	/// A non-null value marks an unresolved conflict, and PrepareDataAndSave refuses to upload
	/// while it is set.
	/// </summary>
	private SaveData cloudConflictedSaveData;
	/// <summary>
	/// True from the start of a load until LoadGame finishes or the failure callback runs.
	/// </summary>
	private bool isLoading;

	private void Start()
	{
		// No reference to this anonymous handler is kept, so it stays subscribed to the static
		// event.
		RankingCloudAdapter.OnAuthenticationChanged += (bool isAuthenticated) =>
		{
			if (isAuthenticated)
			{
				StartLoadingGameSave();
			}
		};

		GameManager.OnCrash += ActionLoadGameOnCrash;

		// The cast requires p_saveGameInstance to be a GoogleSaveGame. RankingCloudAdapter sets it
		// in Awake, and Unity runs the Awake of active scene objects before any Start.
		GoogleSaveGame gss = (GoogleSaveGame)Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance;
		gss.OnSaveSuccessfullyLoaded += LoadGame;
		gss.OnSaveLoadFailed += ActionSaveLoadFailed;
	}

	private void ActionSaveLoadFailed()
	{
		isLoading = false;
	}

	private void ActionLoadGameOnCrash()
	{
		StartCoroutine(SaveGameInNextFrame());
	}

	private IEnumerator SaveGameInNextFrame()
	{
		// Yielding null resumes on the next frame, so the upload runs after the rest of this
		// frame's OnCrash handling.
		yield return null;
		PrepareDataAndSave();
	}

	public void StartLoadingGameSave()
	{
		ISavedGames ss = Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance;
		if (ss.p_IsAuthenticated)
		{
			// If the player is not authenticated, nothing starts and isLoading stays unchanged.
			ss.StartLoadingSavedGames(ConflictResolver);
			isLoading = true;
		}
	}

	public void PrepareDataAndSave()
	{
		// Blocking uploads during a conflict keeps the cloud copy that the player has yet to
		// choose about.
		if (IsConflict())
		{
			return;
		}

		SaveData saveData = GetLocalSaveData();

		string saveXml = Serializer.SaveToString(saveData);

		Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.SaveGame(saveXml);
	}

	/// <summary>
	/// If no game state has been loaded, the method returns without clearing isLoading. If the
	/// local save wins, nothing is applied and local data stays as it is.
	/// </summary>
	public void LoadGame()
	{
		ISavedGames ss = Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance;
		if (ss.p_loadedGamestate == null)
		{
			return;
		}

		cloudConflictedSaveData = null;

		SaveData cloudSaveData = Serializer.LoadFromString<SaveData>(ss.p_loadedGamestate);
		SaveData localSaveData = GetLocalSaveData();

		SaveData bestSave = GetBestSave(cloudSaveData, localSaveData);
		// This compares references, which works because GetBestSave returns one of its own
		// arguments or null.
		if (bestSave == cloudSaveData)
		{
			ApplySaveData(cloudSaveData);
		}
		if (bestSave == null)
		{
			//player needs to decide
			cloudConflictedSaveData = cloudSaveData;
		}

		ss.p_loadedGamestate = null;
		isLoading = false;
	}

	/// <summary>
	/// The cloud snapshot is returned both when the cloud wins and when neither save wins; the
	/// local snapshot is returned only when the local save wins.
	/// </summary>
	public GP_Snapshot ConflictResolver(GP_Snapshot snapCloudData, GP_Snapshot snapLocalData)
	{
		SaveData cloudData = Serializer.LoadFromString<SaveData>(snapCloudData.stringData);
		SaveData localData = Serializer.LoadFromString<SaveData>(snapLocalData.stringData);

		//early return, let the player choose
		SaveData bestSave = GetBestSave(cloudData, localData);
		if (bestSave == null)
		{
			return snapCloudData;
		}

		if (bestSave == cloudData)
		{
			return snapCloudData;
		}
		else
		{
			return snapLocalData;
		}
	}

	/// <summary>
	/// For each world only isBought is copied, and worlds not found locally are skipped. Ships and
	/// coins are replaced in full, and then both are persisted.
	/// </summary>
	private void ApplySaveData(SaveData save)
	{
		foreach (var world in save.worldsInfo.worldItemInfoList)
		{
			WorldItemInfo currentWorld = GameManager.WorldsInfo.worldItemInfoList.Find(x => x.worldID == world.worldID);
			if (currentWorld != null)
			{
				currentWorld.isBought = world.isBought;
			}
		}

		GameManager.ShipsInfo = save.shipsInfo;
		GameManager.TotalCredits = save.coins;

		GameManager.SaveWorldsInfo();
		GameManager.SaveShipsInfo();
	}

	/// <summary>
	/// If the two saves are equal in every compared field, both checks are true and the first save
	/// is returned. Example: cloud 500 coins and local 300 with the same purchases returns the
	/// cloud save; if the local save also owns an extra ship, the method returns null.
	/// </summary>
	private SaveData GetBestSave(SaveData firstSave, SaveData secondSave)
	{
		bool isFirstBetter = IsBetterSave(firstSave, secondSave);
		bool isSecondBetter = IsBetterSave(secondSave, firstSave);

		if (isFirstBetter)
		{
			return firstSave;
		}
		if (isSecondBetter)
		{
			return secondSave;
		}
		return null;
	}

	/// <summary>
	/// Returns false as soon as the analyzed save has fewer coins, lacks a world or ship the
	/// reference owns, or has a lower upgrade level on a ship both own. Entries missing from the
	/// reference are ignored.
	/// </summary>
	private bool IsBetterSave(SaveData analyzed, SaveData reference)
	{
		if (analyzed.coins < reference.coins)
		{
			return false;
		}

		foreach (var world in analyzed.worldsInfo.worldItemInfoList)
		{
			WorldItemInfo refWorld = reference.worldsInfo.worldItemInfoList.Find(x => x.worldID == world.worldID);
			if (refWorld != null)
			{
				// the analyzed save is worse if the reference save has bought an item that it has not
				if (!world.isBought && refWorld.isBought)
				{
					return false;
				}
			}
		}

		foreach (var ship in analyzed.shipsInfo.shipItemInfoList)
		{
			ShipItemInfo refShip = reference.shipsInfo.shipItemInfoList.Find(x => x.type == ship.type);
			if (refShip != null)
			{
				//same as above
				if (!ship.isBought && refShip.isBought)
				{
					return false;
				}

				if (ship.isBought && refShip.isBought)
				{
					foreach (var upgrade in ship.upgradeInfoList)
					{
						UpgradeInfo refUpgrade = refShip.upgradeInfoList.Find(x => x.type == upgrade.type);
						if (refUpgrade != null)
						{
							if (upgrade.GetCurrentLevel() < refUpgrade.GetCurrentLevel())
							{
								return false;
							}
						}
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// The date and time come from the device clock and play no part in choosing the better save.
	/// </summary>
	public SaveData GetLocalSaveData()
	{
		return new SaveData()
		{
			worldsInfo = GameManager.WorldsInfo,
			shipsInfo = GameManager.ShipsInfo,
			coins = GameManager.TotalCredits,
			date = DateTime.Now.ToShortDateString(),
			time = DateTime.Now.ToLongTimeString(),
		};
	}

	public SaveData GetCloudConflictedSaveData()
	{
		return cloudConflictedSaveData;
	}

	/// <summary>
	/// Clearing the conflict first lets PrepareDataAndSave upload, so the local data replaces the
	/// cloud copy.
	/// </summary>
	public void ExtortLocalSaveData()
	{
		cloudConflictedSaveData = null;
		PrepareDataAndSave();
	}

	/// <summary>
	/// This requires a pending conflict, because ApplySaveData reads from cloudConflictedSaveData.
	/// </summary>
	public void ExtortCloudSaveData()
	{
		ApplySaveData(cloudConflictedSaveData);
		cloudConflictedSaveData = null;
		PrepareDataAndSave();
	}

	public bool IsLoading()
	{
		return isLoading;
	}

	public bool IsConflict()
	{
		return cloudConflictedSaveData != null;
	}
}
