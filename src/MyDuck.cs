/*
 * Moves the duck back and forth between two limit transforms. The x scale of a health bar serves
 * as its health; collisions lower it, and the global game-over flag is set when it reaches zero.
 */
using UnityEngine;

public class MyDuck : MonoBehaviour {

	public Transform HealthBar;
	public Rigidbody rigid;
	private Vector3 tarPos;
	public Transform LimDuckL;
	public Transform LimDuckR;
	// Use this for initialization
	void Start () {
		GetNextPosition();
		HealthBar.localScale = new Vector3(1,0.65f,1);
	}
	
	// Update is called once per frame
	void Update () {
		// A new target is chosen when the duck comes within 0.25 of its target or strays past
		// either limit on x.
		if (Vector3.Distance (tarPos, rigid.position) <= 0.25f || rigid.position.x > LimDuckR.position.x || rigid.position.x < LimDuckL.position.x) {
			GetNextPosition();
		}
		rigid.position = Vector3.Slerp(rigid.position, tarPos, 0.5f * Time.deltaTime);
		rigid.rotation = Quaternion.Slerp(rigid.rotation, Quaternion.LookRotation(tarPos - rigid.position), 40 * Time.deltaTime);
	}
	private void GetNextPosition()
	{
		// The farther limit becomes the target, so a duck near the right limit heads left, and the
		// reverse.
		if (Vector3.Distance (rigid.position, LimDuckL.position) > Vector3.Distance (rigid.position, LimDuckR.position)) {
			tarPos = LimDuckL.position;
				}
		else{
			tarPos = LimDuckR.position;
		}

	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Arrow") {
			Vector3 Hp = HealthBar.localScale;
			// Health starts at 1, so about five arrow hits empty it. Only this case plays the
			// game-over sound.
			Hp.x -= 0.2f;
			if(Hp.x <= 0){
				Hp.x = 0;
				GM.isGameOver = true;
				Sound.instance.SGameOver();
			}
			HealthBar.localScale = Hp;
		}
		if (other.gameObject.tag == "Bird") {
			Vector3 Hp = HealthBar.localScale;
			// A bird takes one twentieth of an arrow's damage and spawns the pooled UI01 effect at
			// the first contact point.
			Hp.x -= 0.01f;
			if(Hp.x <= 0){
				Hp.x = 0;
				GM.isGameOver = true;
			}
			HealthBar.localScale = Hp;
			if (other.contacts.Length > 0) {
				ObjectPool.instance.SpawnPoolVector("UI01",other.contacts[0].point);
			}
		}
		if (other.gameObject.tag == "Monster") {
			Vector3 Hp = HealthBar.localScale;
			Hp.x -= 0.02f;
			if(Hp.x <= 0){
				Hp.x = 0;
				GM.isGameOver = true;
			}
			HealthBar.localScale = Hp;
			if (other.contacts.Length > 0) {
				ObjectPool.instance.SpawnPoolVector("UI01",other.contacts[0].point);
			}
		}

	}
}
