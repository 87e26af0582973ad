using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class JobScratch1 : PlayerTest
{
	readonly ITestOutputHelper log;
	public JobScratch1(ITestOutputHelper log) { this.log = log; }

	[Fact]
	public void Autopilot()
	{
		Run("seconds 3", "click MainMenuPlayButton", "seconds 1", "drag 640 360 900 360", "release", "seconds 1", "click ShipStoreStartButton", "click WorldSelectionStartButton");
		for (int i = 0; i < 600 && GameManager.CurrentState != GameManager.GameState.Playing; i++) PlayerLoop.Frame();
		PlayerControl p = GameManager.Player;
		int key = 0;
		float lastE = 1f;
		for (int f = 0; f < 60 * 900 && GameManager.CurrentState == GameManager.GameState.Playing; f++)
		{
			Vector3 pos = p.transform.position;
			var obst = UnityEngine.Object.FindObjectsOfType<BoxCollider>().Where(c => c.gameObject.activeInHierarchy && c.tag == "Obstackle" && c.transform.position.z > pos.z - 8 && c.transform.position.z < pos.z + 150).Select(c => c.transform.position).ToList();
			var energy = UnityEngine.Object.FindObjectsOfType<EnergyPowerUp>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.transform.position).ToList();
			float vx = p.GetVelocityX() / Time.fixedDeltaTime;
			float baseLane = Mathf.Round(pos.x / 10f) * 10f;
			float best = float.NaN; float bestCost = float.MaxValue;
			foreach (float lane in new[] { baseLane, baseLane - 10f, baseLane + 10f, baseLane - 20f, baseLane + 20f })
			{
				float cost = Math.Abs(lane - pos.x);
				if (obst.Any(o => Math.Abs(o.x - lane) < 7f)) cost += 1000f;
				if (energy.Any(e => e.z > pos.z - 3 && e.z < pos.z + 150 && Math.Abs(e.x - lane) < 8f)) cost += 100f;
				if (cost < bestCost) { bestCost = cost; best = lane; }
			}
			float diff = best - (pos.x + vx / 4f);
			int want = diff > 1f ? 1 : diff < -1f ? -1 : 0;
			if (f % 10 == 0) log.WriteLine($"t {f/60f:0.00} x {pos.x:0.0} vx {vx:0.0} z {pos.z:0} best {best} cost {bestCost:0} e {p.GetComponent<PlayerEnergy>().GetEnergyAmount():0.00} obst " + string.Join(" ", obst.Select(o => $"({o.x:0},{o.z:0})")));
			if (want != key) { Input.SetAxis("Horizontal", want); key = want; }
			PlayerLoop.Frame();
			float en = p.GetComponent<PlayerEnergy>().GetEnergyAmount();
			if (en > lastE + 0.01f) log.WriteLine($"t {f/60f:0.0} z {pos.z:0} refill");
			lastE = en;
		}
		log.WriteLine(Run("show"));
		log.WriteLine(output.ToString().Split('\n').Where(l => l.Contains("Crash")).Aggregate("", (a, b) => a + b + "\n"));
	}
}
