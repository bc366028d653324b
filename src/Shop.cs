/*
 * Shows the end-of-level screen. After one second a reward label counts up from 0 to GM.mscore,
 * then slides onto the money label. On arrival the reward is added to GM.money and UI01 is
 * revealed. Buying an arrow costs 2 money, adds one to controlbow1.slArrow and flies an icon to
 * ImArr, revealing UI02. The next-level button loads scene 1 asynchronously, and activation waits
 * until the loading slider is full.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Shop : MonoBehaviour 
{
	public Text textNextLV , textArrow ,textScore , textMoney , textAddMoney;
	public Image ImEffectArrow;
	public RectTransform ImArr;
	private Vector3 startposAr;
	public GameObject UI01 , UI02;
	private float M;
	public Image ImLoading;
	public Slider slider;
	public Text textLoading;
	private AsyncOperation async;
	IEnumerator DelayStart() {
		yield return new WaitForSeconds (1f);
		textAddMoney.gameObject.SetActive (true);
	}
	IEnumerator LoadLV(int ID) {
		yield return new WaitForSeconds (0.2f);
		async = Application.LoadLevelAsync (ID);
		// Activation is held back so the scene does not switch before Update has filled the
		// slider.
		async.allowSceneActivation = false;
		yield return async;
	}
	void Awake ()
	{
	}
	// Use this for initialization
	void Start () 
	{
		Sound.instance.AuSo.Stop();
		// Reuses the banner id that UMPlugin created, showing it only if it is not already on
		// screen.
		if(!SA_Singleton<UM_AdManager>.Instance.IsBannerOnScreen(UMPlugin.bannerId1))
		{
			SA_Singleton<UM_AdManager>.Instance.ShowBanner(UMPlugin.bannerId1);
		}
		// Saved so Update can put the arrow icon back while it is hidden, ready for the next
		// purchase.
		startposAr = ImEffectArrow.GetComponent<RectTransform> ().position;
		M = 0;
		ImLoading.gameObject.SetActive (false);
		ImEffectArrow.gameObject.SetActive (false);
		slider.value = 0;
		UI01.SetActive (false);
		UI02.SetActive (false);
		textAddMoney.gameObject.SetActive (false);
		textAddMoney.text = GM.mscore.ToString ();
		textNextLV.text = GM.level.ToString ();
		textScore.text = GM.score.ToString ();
		StartCoroutine (DelayStart ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		textMoney.text = GM.money.ToString ("  0");
		textArrow.text = controlbow1.slArrow.ToString ();
		if (textAddMoney.gameObject.activeSelf) 
		{
			MovePos (textAddMoney ,textMoney .GetComponent<RectTransform> ()); 
		}
		if (ImEffectArrow.gameObject.activeSelf) {
			MovePosAr (ImEffectArrow ,ImArr); 
		} else {
			ImEffectArrow.GetComponent<RectTransform> ().position = startposAr; 
		}
		if (async!=null) {
			// While activation is held, progress stops at 0.9, so adding 0.1 lets the target reach
			// 100; the slider climbs at most 1 per frame until it reaches 99.9.
			slider.value = Mathf.MoveTowards (slider.value ,(async.progress+0.1f)*100 ,1);
			textLoading.text = "Loading...       " + slider.value.ToString ("  0") + "%";
			if (slider.value>=99.9f) {
				async.allowSceneActivation = true;
			}
		}
	}
	void MovePos (Text text , RectTransform pos)
	{
		// Counts at 30 per second; a reward of 90 takes three seconds before the label starts
		// sliding.
		M= Mathf.MoveTowards (M ,GM.mscore ,30* Time.deltaTime);
		text.text = M.ToString ("  0");
		if (Mathf.Abs(M- GM.mscore)<=0.5f) {
			text.GetComponent<RectTransform> ().position = Vector3.Lerp (text .GetComponent<RectTransform> ().position ,pos.position ,1.95f*Time.deltaTime);
			if (Vector3.Distance (text.GetComponent<RectTransform> ().position ,pos.position)<=1.5f) {
				// Hiding the label stops Update from calling this again, so the reward is credited
				// once.
				text.gameObject.SetActive (false);
				GM.money += GM.mscore;
				UI01.SetActive (true);
			}
		}
	}
	void MovePosAr (Image text , RectTransform pos)
	{
		text .GetComponent<RectTransform> ().position = Vector3.Lerp (text .GetComponent<RectTransform> ().position ,pos.position ,20*Time.deltaTime);
		if (Vector3.Distance (text .GetComponent<RectTransform> ().position ,pos.position)<=1.5f) {
			text.gameObject.SetActive (false);
			UI02.SetActive (true);	
		}
	}
	public void BtBuyArrow ()
	{
		Sound.instance.SButton ();
		// A purchase whose icon is still flying blocks another buy.
		if (ImEffectArrow.gameObject.activeSelf) {
			return;
		}
		if (GM.money>=2) {
			ImEffectArrow.gameObject.SetActive (true);
			controlbow1.slArrow ++;
			GM.money -= 2;
		} else {
			return;
		}
	}
	public void BtNextLevel ()
	{
		Sound.instance.SButton ();
		ImLoading.gameObject.SetActive (true);
		StartCoroutine (LoadLV (1));
	}
}
