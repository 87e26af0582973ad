/*
 * Writes a display name for a world ID into the Text on the same object; IDs 1 to 3 get names, and
 * any other ID shows UNKNOWN.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldNamer : MonoBehaviour
{
    Text text;
    void Awake()
    {
        text = GetComponent<Text>();
    }
    public void SetString(int worldID)
    {
        string value = "UNKNOWN";
        switch (worldID)
        {
            case 1:
                value = "CUBUS";
                break;
            case 2:
                value = "DESERTUM";
                break;
            case 3:
                value = "SPHAERA";
                break;
            default: break;
        }

        text.text = value;
    }
}
