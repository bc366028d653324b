/*
 * Runs the main menu. On start it resets the shared game values, hides the help, high-score and
 * level panels, and reads the high-score list once. Buttons play a click sound and then switch the
 * visible panel, quit, or start loading scene 1 in the background. Update shows loading progress
 * on the slider and label, and lets the new scene activate once the bar reaches its end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Menu : MonoBehaviour {
	List<Scores> highscore;
	public static string[] NameSave = new string[8];
	public Canvas MainCanvas;
	public Slider slider;
	public Text textLoading;
	public Image ImHelp,ImHighscore,ImLoadLevel;
	public RawImage ImLoading;
	AsyncOperation async;
	public Text TextName, TextScore;
	string display = string.Empty;
	string display2 = string.Empty;

	IEnumerator LoadLV(int ID){
		yield return new WaitForSeconds (0.2f);
		// Activation is held back so the scene does not appear until Update sees the bar at its
		// end. While activation waits, Unity reports progress only up to 0.9.
		async = Application.LoadLevelAsync (ID);
		async.allowSceneActivation = false;
		yield return async;
	}
	// Use this for initialization
	void Start () {
		Sound.instance.AuSo.Stop ();
		slider.value = 0;
		GM.level = 1;
		GM.money =0;
		GM.score = 0;
		controlbow1.slArrow = 120;
		ImLoading.gameObject.SetActive (false);
		ImHelp.gameObject.SetActive (false);
		ImHighscore.gameObject.SetActive (false);
		ImLoadLevel.gameObject.SetActive (false);
		// Eleven placeholder entries with a score of zero are saved before the list is read.
		for (int i = 0; i < 11; i++) {
			HighScoreManager.instance.SaveHighScore("unname",0);
		}
		highscore = new List<Scores>();
		highscore = HighScoreManager.instance.GetHighScore();
		GM.score = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (async != null) {
			// Adding 0.1 maps the held progress of 0.9 to 100. The bar moves at most one unit per
			// frame, so from 0 it needs at least 100 frames to reach that value.
			slider.value = Mathf.MoveTowards(slider.value, (async.progress + 0.1f)*100, 1);
			textLoading.text = "Loading..."+"       "+ slider.value.ToString("  0" )+ "%";
			if (slider.value >= 99.9f){
				async.allowSceneActivation = true;
			}
		}
	}
	public void BtPlay(){
		Sound.instance.SButton();
		GM.level = 1;
		ImLoading.gameObject.SetActive (true);
		MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
		StartCoroutine (LoadLV (1));
	}
	public void BtHelp(){
		Sound.instance.SButton();
		ImHelp.gameObject.SetActive (true);
		ImHighscore.gameObject.SetActive (false);
		ImLoadLevel.gameObject.SetActive (false);
	}
	public void BtHighscore(){
		Sound.instance.SButton();
		ImHelp.gameObject.SetActive (false);
		ImHighscore.gameObject.SetActive (true);
		ImLoadLevel.gameObject.SetActive (false);
		ShowHighScore ();
	}
	public void BtLoadLV(){
		Sound.instance.SButton();
		ImHelp.gameObject.SetActive (false);
		ImHighscore.gameObject.SetActive (false);
		ImLoadLevel.gameObject.SetActive (true);
	}
	public void BtExit(){
		Sound.instance.SButton();
		Application.Quit ();
	}
	public void ShowHighScore(){
		display = string.Empty;
		display2 = string.Empty;
		// Builds two parallel strings with one line per entry, so row n of TextName lines up with
		// row n of TextScore. The list shown is the one read in Start.
		foreach (Scores s in highscore) {
			display = ""+ display.ToString() + s.name.ToString() +"\n";
			display2 = ""+ display2.ToString() + s.score.ToString() +"\n";
		}
		TextName.text = display;
		TextScore.text = display2;
	}

}
