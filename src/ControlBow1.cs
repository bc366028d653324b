/*
 * Drives a bow and its arrow supply. While the left mouse button is held and no arrow is in
 * flight, it bends two sets of limb bones away from their rest angles by an amount scaled from
 * Drag.distanDrag. On release it restores the rest angles and fires if the pull passed a
 * threshold. Firing frees the loaded arrow from the string and pushes it; a coroutine then cycles
 * the arrow kind, spends one arrow and reloads after a delay. The statics slArrow and KindArrow
 * are shared with other scripts, and game over is flagged when the count reaches zero without a
 * win.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class controlbow1 : MonoBehaviour 
{
	public Transform[] elBow;
	public Transform[] elBow1;
	/// <summary>
	/// Rest local Euler angles for each bone, filled in Start and restored on release; the loops
	/// index elBow1 by elBow.Length, so elBow1 needs at least as many entries.
	/// </summary>
	public Vector3[] StartElBow = new Vector3[10];
	public Vector3[] StartElBow1 = new Vector3[10];
	private float FDrag;
	public Transform String;
	public static bool isFire;
	private bool AsFire;
	private bool mFire;
	public string[] stArrow;
	/// <summary>
	/// Loaded arrow for each kind; its five slots match KindArrow wrapping through 0..4.
	/// </summary>
	private GameObject[] mArrow = new GameObject[5];
	// control arrow
	public Text TextslArrow;
	public static int slArrow , KindArrow;
	private bool isGameOverSoundPlayed;
	IEnumerator ReplayArrowToBow()
	{
		// Kinds cycle 0 to 4: from 4 the increment gives 5, which resets to 0.
		KindArrow++;
		if (KindArrow>4) {
			KindArrow =0;
		}
		// The last shot drops slArrow to 0, which triggers game over. CallArrowID loads nothing
		// once the count is zero or less.
		slArrow--;
		yield return new WaitForSeconds (1.5f);
		CallArrowID (KindArrow);
	}
	
	void Awake ()
	{
		KindArrow = 0;
	}
	// Use this for initialization
	void Start () 
	{
		isFire = false;
		AsFire = false;
		isGameOverSoundPlayed = false;
		mFire = isFire;
		for (int i = 0; i < elBow.Length; i++) {
			StartElBow [i] = elBow [i].localEulerAngles;
			StartElBow1 [i] = elBow1 [i].localEulerAngles;
		}
		CallArrowID (KindArrow);
	}
	void LateUpdate () 
	{
		TextslArrow.text = slArrow.ToString();

		// A won level never turns into game over; the flag makes the game-over sound play only
		// once per instance.
		if (slArrow<=0 && !GM.isWinLevel) {
			GM.isGameOver = true;
			if (!isGameOverSoundPlayed) {
				Sound.instance.SGameOver ();
				isGameOverSoundPlayed = true;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			FDrag = 0f;
			for (int i = 0; i < elBow.Length; i++) {
				elBow [i].localRotation = Quaternion.Euler (StartElBow [i]);
				elBow1 [i].localRotation = Quaternion.Euler (StartElBow1 [i]);
			}
			// AsFire is set only by a pull over the threshold, so a short click restores the bow
			// without shooting.
			if (AsFire) {
				Shot ();
				AsFire = false;
			}

		}
		if (Input.GetMouseButton (0)) {
			if (isFire) {
				return;
			} 
			// Example: distanDrag 0.2 gives FDrag 0.42, above 0.25, so release will shoot;
			// distanDrag 0.1 gives 0.21 and no shot.
			FDrag = 2.1f * Drag.distanDrag;
			if (FDrag>0.25f) {
				AsFire = true;
			}
			for (int i = 0; i < elBow.Length; i++) {
				// elBow turns by -FDrag around y and elBow1 by +FDrag, so the two limbs bend in
				// opposite directions.
				elBow [i].localRotation = Quaternion.Slerp (elBow[i].localRotation,Quaternion.Euler (StartElBow[i].x ,StartElBow[i].y-FDrag ,StartElBow[i].z) ,100*Drag.distanDrag * Time .deltaTime);
				elBow1 [i].localRotation = Quaternion.Slerp (elBow1[i].localRotation ,Quaternion.Euler (StartElBow1[i].x ,StartElBow1[i].y+FDrag ,StartElBow1[i].z) ,100*Drag.distanDrag * Time .deltaTime);
			}
			// A Slerp factor of 10 is clamped to 1, so the bow snaps to face directly away from
			// the string each frame.
			transform .rotation = Quaternion .Slerp (transform.rotation ,Quaternion .LookRotation(transform.position - String.position) ,10f);	
		}
	}
	void Shot ()
	{
		if (mArrow [KindArrow] == null) {
			return;
		}
		if (GM.isWinLevel || GM.isGameOver) {
			return;
		}
		// isFire blocks further pulling until CallArrowToBow clears it on reload.
		isFire = true;
		mArrow [KindArrow].transform.parent = null;
		mArrow [KindArrow].GetComponent<Rigidbody> ().isKinematic = false;
		mArrow [KindArrow].GetComponent<Rigidbody> ().AddForce (17*Drag.Distan ,ForceMode .Impulse );
		StartCoroutine (ReplayArrowToBow ());
	}
	public void CallArrowID (int ID)
	{
		Sound.instance.SButton ();
		// The button sound still plays when no arrows remain; only the load is skipped.
		if (slArrow<=0) {
			return;
		}
		KindArrow = ID;
		mArrow [ID] = CallArrowToBow (ID);
	}
	public GameObject CallArrowToBow (int IDArrow)
	{
		isFire = false;
		// The pooled arrow is made kinematic and parented so it rides the string, 4.28 units along
		// the string's local z, until Shot releases it.
		GameObject bullet = ObjectPool.instance.SpawnPool (stArrow [IDArrow] ,String);
		bullet .GetComponent<Rigidbody> ().isKinematic = true;
		bullet.transform .parent = String;
		bullet.transform .localPosition = new Vector3(0,0,4.28f);
		bullet.transform .localRotation = Quaternion .identity;
		return bullet;
	}
}
