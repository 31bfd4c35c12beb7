/*
 * Back, feedback email and web page buttons for the about screen: back loads the main menu, the
 * other two hand a URL to the platform.
 */
using UnityEngine;

[System.Serializable]
public class AboutManager : MonoBehaviour {
	public virtual void BackButtonAction () {
		SceneLoadHelper.LoadMainMenu();
	}
	
	public virtual void EmailAction () {
		Debug.Log("Sending email");
		Application.OpenURL("mailto:mobile@skydash-studio.example?subject=Sky%20Dash%20Android%20Feedback");
	}
	
	public virtual void WebsiteAction () {
		Debug.Log("Opening skydash-studio");
		Application.OpenURL("http://skydash-studio.example");
	}
}
