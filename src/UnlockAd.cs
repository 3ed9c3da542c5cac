/*
 * Draws a full-screen modal window every frame with Skip and Unlock buttons. Start picks the store
 * link from the GameController's platform flag. Skip restores the time scale, destroys this object
 * and calls AdsManager.Resume. Unlock only opens the link and leaves the window up. This needs an
 * object named GameController that carries both components.
 */
using UnityEngine;

public class UnlockAd : MonoBehaviour {
	
	bool showing = false;
	public string app_url;
	
	void windowFunc(int id) {
		GUI.Label(new Rect(20, 100, Screen.width - 40, Screen.height/2 ),
		"I hope you're enjoying Bricktastic\n\nPlease consider supporting Independant Game Developers.\n\nIf you would like to support the development of more games like this please UNLOCK this game which will remove all Ads/Nags and help fund future work.\n\nI got 5 mouths to feed man", "TextArea");
		
		if (GUI.Button(new Rect(Screen.width/2 + 100, Screen.height/2 + 120, 250, 100), "Skip"))  {
			Hide();
		}
		
		if (GUI.Button(new Rect(Screen.width/2 - 250, Screen.height/2 + 120, 250, 100), "Unlock")) {
			Unlock();
		}
	}
	
	public void OnGUI() {
		Color old = GUI.color;
		GUI.skin.textArea.fontSize = 40;
		GUI.skin.textArea.alignment = TextAnchor.UpperCenter;
		GUI.skin.button.fontSize = 70;
		// The zero-alpha tint is set just around the window call and then restored, so later GUI
		// drawing keeps its earlier colour.
		GUI.color = new Color(1.0f,1.0f,1.0f,0f);
		GUI.ModalWindow(0, new Rect(0, 0, Screen.width, Screen.height), windowFunc, string.Empty );
		GUI.color = old;
	}
	
	public void Start() {
		if( GameObject.Find("GameController").GetComponent<GameController>().Blackberry ) {
			app_url = "http://appworld.blackberry.com/webstore/content/49075889/";
		} else {
			app_url = "https://play.google.com/store/apps/details?id=com.Galnotra.BricktasticFOVmed&hl=en";
		}
	}
	
	public void Unlock() {
		Application.OpenURL(app_url);
	}
	
	public void Hide() {
		// The time scale is reset to normal speed before the object is destroyed and play resumes.
		Time.timeScale = 1f;
		Destroy(gameObject);
		GameObject.Find("GameController").GetComponent<AdsManager>().Resume();
	}
}
