/*
 * Loads and saves a single game-state string as a Google Play saved game. Loading is a chain of
 * events: StartLoadingSavedGames asks for the list of saves, the list handler loads the first
 * entry by its title, and the load handler stores the string in p_loadedGamestate and raises
 * OnSaveSuccessfullyLoaded. A sync conflict is settled by the resolver passed to the most recent
 * StartLoadingSavedGames call.
 */
using UnityEngine;
using System;

public class GoogleSaveGame : MonoBehaviour, ISavedGames
{
	/// <summary>
	/// Both callbacks start as empty delegates, so they can be invoked even with no subscriber.
	/// </summary>
	public Action OnSaveSuccessfullyLoaded = delegate {};
	public Action OnSaveLoadFailed = delegate {};
	
	private ConflictResolver m_conflictResolver = null;
	
	private static string m_currentSaveName = "SaveGame";
	
	public bool p_IsAuthenticated
	{
		get{ return Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated; }
	}
	
	public string p_loadedGamestate
	{
		get; set;
	}

	void OnEnable()
	{
		p_loadedGamestate = null;

		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
	}
	
	void OnDisable()
	{
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	}
	
	public void StartLoadingSavedGames(ConflictResolver conflictResolveDelegate)
	{
		// Clears any earlier state first, so p_loadedGamestate stays null until this load
		// succeeds.
		m_conflictResolver = conflictResolveDelegate;
		p_loadedGamestate = null;
		
		SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadAvailableSavedGames();
	}
	
	public void SaveGame(string data)
	{
		long playedTime = 20000;
		
		string description = "Modified data at: " + DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		
		// Every save writes a snapshot under the same name, with the local time in its
		// description.
		SA_Singleton<GooglePlaySavedGamesManager>.instance.CreateNewSnapshot(m_currentSaveName, description, Texture2D.blackTexture, data, playedTime);
	}

	private void ActionAvailableGameSavesLoaded(GooglePlayResult res)
	{
		// With no saves the load fails at once; otherwise only the first listed save is loaded.
		if (SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves.Count > 0)
		{
			GP_SnapshotMeta meta = SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves[0];

			SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadSpanshotByName(meta.Title);
		}
		else
		{
			OnSaveLoadFailed.Invoke();
		}
	}

	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
	{
		// A failed load raises OnSaveLoadFailed and leaves p_loadedGamestate null.
		if (result.isSuccess)
		{
			p_loadedGamestate = result.Snapshot.stringData;
			OnSaveSuccessfullyLoaded.Invoke();
		}
		else
		{
			OnSaveLoadFailed.Invoke();
		}
	}
	
	private void ActionGameSaveResult(GP_SpanshotLoadResult result)
	{
		if (result.isSuccess)
		{
		}
	}
	
	private void ActionConflict(GP_SnapshotConflict result)
	{
		GP_Snapshot local = result.Snapshot;
		GP_Snapshot remote = result.ConflictingSnapshot;
		
		// Without a resolver the local snapshot wins.
		GP_Snapshot resolved = local;
		
		if(m_conflictResolver != null)
		{
			resolved = m_conflictResolver(local, remote);
		}
		
		result.Resolve(resolved);
	}
}
