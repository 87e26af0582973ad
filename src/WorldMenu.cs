/*
 * The world selection screen; its start button starts a run in the selected world.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMenu : MenuScreen
{
	public Button startButton;
}
