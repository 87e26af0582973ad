/*
 * Shows this section's message through GameManager one second after OnSectionStarted is called.
 */
using UnityEngine;

public class SectionMessage : MonoBehaviour
{
    [Tooltip("The message to display when this section is approaching")]
    public string message;

    public void OnSectionStarted()
    {
        Invoke("ShowMessage", 1);
    }

    private void ShowMessage()
    {
        GameManager.ShowInfo(message, 2.0f, 0.3f);
    }
}
