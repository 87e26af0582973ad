using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class JobScratch1 : PlayerTest
{
	readonly ITestOutputHelper log;
	public JobScratch1(ITestOutputHelper log) { this.log = log; }

	[Fact]
	public void Drags()
	{
		Run("seconds 3", "click MainMenuPlayButton", "seconds 1");
		foreach (string d in new[] { "drag 640 360 600 360", "drag 640 360 680 360", "drag 640 360 560 360", "drag 640 360 720 360", "drag 640 360 500 360", "drag 640 360 780 360", "drag 640 360 540 360", "drag 640 360 740 360" })
			log.WriteLine(d + " -> " + Run(d, "release", "seconds 1", "show").Split('\n').First(l => l.Contains("ShipName")));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) if (t.name == "UpgradePrice") log.WriteLine(t.transform.parent.name + " " + t.text + " " + t.transform.parent.parent.parent.name + " " + t.gameObject.activeInHierarchy);
	}

	[Fact]
	public void Multi()
	{
		Scene.Build(Path.Combine(dir, "PlayerPrefs.txt"), 1, true);
		Run("seconds 3", "click MainMenuPlayButton", "seconds 1", "drag 640 360 900 360", "release", "seconds 1", "click ShipStoreStartButton", "seconds 1", "click WorldSelectionStartButton");
		for (int i = 0; i < 60 * 200 && PowerupManager.GetCreditMultiplier() == 1f; i++) PlayerLoop.Frame();
		int c = GameManager.TotalCredits; string info = "";
		for (int i = 0; i < 60 * 20; i++) { PlayerLoop.Frame(); string ni = GameObject.Find("HUDInfoText")?.GetComponent<Text>().text; if (c != GameManager.TotalCredits || ni != info) log.WriteLine($"{i} {GameManager.TotalCredits - c} {ni} x{PowerupManager.GetCreditMultiplier()}"); c = GameManager.TotalCredits; info = ni; }
	}
}
