using UnityEngine;

/// <summary>
/// On the GameController object. Once show_ad is set the game pauses and the unlock nag comes up,
/// once. UnlockAd.Hide puts timeScale back and calls Resume, so the next level's ad can show.
/// </summary>
public class AdsManager : MonoBehaviour {

	public bool show_ad;
	public GameObject unlockAd;
	private bool showing;

	void Update() {
		if (show_ad && !showing) {
			showing = true;
			Time.timeScale = 0;
			Instantiate(unlockAd);
		}
	}

	public void Resume() {
		show_ad = false;
		showing = false;
	}
}
