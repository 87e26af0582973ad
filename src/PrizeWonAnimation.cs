/*
 * Runs after a win. StartAnimation brings the centred card to the front and starts coin particles
 * or a "Ship"/"World" reward banner, chosen by prize type. Three seconds later it asks the menu
 * system to go back. OnDisable resets the card's scale and rotation and clears the working flag.
 */
using UnityEngine;

public class PrizeWonAnimation : MonoBehaviour {

	[SerializeField] private float scaleFrequency;
	[SerializeField] private AnimationCurve scaleCurve;
	[SerializeField] private Vector3 maxScale;
	[SerializeField] private Vector3 minScale;

	private RectTransform item;
	private Prize prize;
	private bool working;
	private float scaleTimer; 
	private bool preScale;

	private RewardInfo rewardInfo;

	private void Awake() {
		rewardInfo = FindObjectOfType<RewardInfo>();
	}

	private void Update() {
		if(working) {
		}
	}

	private void OnDisable() {
		if(item != null) {
			item.localScale = new Vector3(1, 1, 1);
			item.localRotation = Quaternion.identity;
		}

		working = false;

	}

	public void StartAnimation(RectTransform itemToAnimate, Prize prizeOfItem) {
		working = true;
		preScale = true;

		item = itemToAnimate;
		// Last sibling draws the card above its neighbours in UI order.
		item.transform.SetAsLastSibling();

		prize = prizeOfItem;

		RunParticles();
		// Invoke finds the method by its name string, so renaming ExitPrizeMachine breaks the exit
		// without a compile error.
		Invoke("ExitPrizeMachine", 3.0f);
	}

	private void ExitPrizeMachine() {
		GameManager.MenuSystem.GoBack(0.5f, null);
	}

	private void RunParticles() {
		switch (prize.GetPrizeTypeEnum()) {
			case Prize.PrizeTypeEnum.coin:
				// Looked up on every coin win, so a MyParticles component has to be present in the
				// scene.
				MyParticles myParticles = FindObjectOfType<MyParticles>();
				myParticles.StartParticles(MyParticles.particleEnum.coin, 50);
				break;
			case Prize.PrizeTypeEnum.ship:
				rewardInfo.StartRewardInfo("Ship");
				break;
			case Prize.PrizeTypeEnum.world:
				rewardInfo.StartRewardInfo("World");
				break;
			default:
				break;
		}
	}

	private void Scaling() {
		if(preScale) {
			item.localScale = Vector3.Lerp(item.localScale, maxScale, 1f / scaleFrequency * 10f * Time.deltaTime);
			if(Vector3.Distance(item.localScale, maxScale) < 0.001f) {
				preScale = false;
			}
		} else {
			scaleTimer += Time.deltaTime / scaleFrequency;
			item.localScale = Vector3.Lerp(minScale, maxScale, scaleCurve.Evaluate(scaleTimer));
		}
	}
}
