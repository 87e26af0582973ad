/*
 * Developer panel actions: toggling god mode, flipping credits and every world record between 0
 * and 10001, wiping saved prefs, and exposing the level-section label. Destroying the panel also
 * destroys its canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyDebug : MonoBehaviour {

    public GameObject MyDebugCanvas;
    public GameObject levelSectionNameHandler;
    public Text GodModeButtonText;

    public static bool GodMode = false;
    private static Text levelSectionNames;


    void Awake()
    {
        levelSectionNames = levelSectionNameHandler.transform.FindChild("levelSectionNames").GetComponent<Text>();
        // GodMode is static and flips on each Awake, so the first load turns it on and a second
        // instance turns it back off.
        SwitchGodMode();
    }

    void Update()
    {

    }

    public static Text GetLevelSectionNamesHandler()
    {
        return levelSectionNames;
    }

    public void SwitchGodMode()
    {
        GodMode = !GodMode;
        GodModeButtonText.text = GodMode.ToString();
    }

    public void SwichMoneyAmount()
    {
        // Values above 10000 reset to 0 and anything else jumps to 10001, so repeated presses
        // alternate.
        if (GameManager.TotalCredits > 10000)
            GameManager.TotalCredits = 0;
        else
            GameManager.TotalCredits = 10001;
    }

    public void SetWorldRecords()
    {
        for (int i = 0; i < GameManager.WorldsInfo.worldItemInfoList.Count; i++)
        {
            WorldItemInfo woridItemInfo = GameManager.WorldsInfo.GetWorldItemInfo(i + 1);
            if (woridItemInfo.record > 10000)
                woridItemInfo.record = 0;
            else
                woridItemInfo.record = 10001;
        }
    }

    public void ResetPrefs()
    {
        PlayerPrefs.DeleteAll();
        GameManager.WorldsInfo = new WorldsInfo(2);
    }

    private void OnDestroy()
    {
        Destroy(MyDebugCanvas);
    }
}
