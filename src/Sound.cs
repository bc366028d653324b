/*
 * Keeps one persistent audio player across scenes, with the static instance used by other scripts
 * to play clips. Update restarts a background track for scene indices 0, 1 and 2 whenever the
 * source is idle, so each track repeats. The effect methods play one-shot clips on the same
 * AudioSource, mostly at volume scale 3.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	//SOUND
	public AudioSource AuSo;
	public AudioClip AButton;
	public AudioClip AFireBow;
	public AudioClip ArrowCollision;
	public AudioClip AExplode;
	//animal
	public AudioClip Condor , Eagle , Bat , Anifossil , BlackBird , DuckFly , BlueBird , Monster , CoinMetal , Blood;
	//scene
	public AudioClip AMenu , APlay , AShop ,AGameOver , AWinLevel;
	//SINGLETON
	private static Sound m_instance;
	public static Sound instance {get{return m_instance;}}

	void Awake () 
	{
		// The first instance wins; any later copy, for example from reloading a scene that
		// contains one, destroys its own object.
		if(m_instance == null)
			m_instance = this;
		else if(m_instance != this)
			Destroy( gameObject );
		DontDestroyOnLoad( gameObject );
	}
	
	void Start () 
	{

	}
	
	void Update () 
	{
		// Scenes other than 0, 1 and 2 get no background track.
		if (Application.loadedLevel == 0 &&!AuSo.isPlaying) {
			AuSo.clip = AMenu;
			AuSo.Play ();
		}
		if (Application.loadedLevel == 1 &&!AuSo.isPlaying) {
			AuSo.clip = APlay;
			AuSo.Play ();
		}
		if (Application.loadedLevel == 2 &&!AuSo.isPlaying) {
			AuSo.clip = AShop;
			AuSo.Play ();
		}

	}
	public void SButton () 
	{
		AuSo.PlayOneShot (AButton ,3f);
	}
	public void SFireBow (float xVo)
	{
		// Scaled by ten; for example xVo 0.3 gives 3, the level the other effects use.
		AuSo.PlayOneShot (AFireBow ,xVo*10);
	}
	public void SArrowCollision ()
	{
		AuSo.PlayOneShot (ArrowCollision ,3f);
	}
	public void SExplode ()
	{
		AuSo.PlayOneShot (AExplode ,3f);
	}
	public void CondorDied ()
	{
		AuSo.PlayOneShot (Condor ,3f);
	}
	public void EagleDied ()
	{
		AuSo.PlayOneShot (Eagle ,3f);
	}
	public void BatDied ()
	{
		AuSo.PlayOneShot (Bat ,3f);
	}
	public void AnifossilDied ()
	{
		AuSo.PlayOneShot (Anifossil ,3f);
	}
	public void BlackBirdDied ()
	{
		AuSo.PlayOneShot (BlackBird ,3f);
	}
	public void DuckFlyDied ()
	{
		AuSo.PlayOneShot (DuckFly ,3f);
	}
	public void BlueBirdDied ()
	{
		AuSo.PlayOneShot (BlueBird ,3f);
	}
	public void MonsterDied ()
	{
		AuSo.PlayOneShot (Monster ,3f);
	}
	public void CoinHit ()
	{
		AuSo.PlayOneShot (CoinMetal ,3f);
	}
	public void BloodHit ()
	{
		AuSo.PlayOneShot (Blood ,3f);
	}
	public void SGameOver ()
	{
		AuSo.PlayOneShot (AGameOver ,3f);
	}
	public void SWinLevel ()
	{
		AuSo.PlayOneShot (AWinLevel ,3f);
	}
}
