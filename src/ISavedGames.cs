/// <summary>
/// Saves games as strings and loads them; the ConflictResolver gets the local and cloud snapshots
/// and returns the one to use.
/// </summary>
public delegate GP_Snapshot ConflictResolver(GP_Snapshot snapLocalData, GP_Snapshot snapCloudData);

public interface ISavedGames
{
	bool p_IsAuthenticated { get; }
	string p_loadedGamestate { get; set; }

	void StartLoadingSavedGames(ConflictResolver conflictResolveDelegate);
	void SaveGame(string data);
}
