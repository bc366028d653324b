using UnityEngine;

public class Obstacle : MonoBehaviour {
	public Rigidbody rigid;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Arrow") {
			Sound.instance.SExplode();
			ObjectPool.instance.Spawnobj("exp01",transform);
			// Turns physics on so the obstacle falls; touching another obstacle frees it too.
			rigid.isKinematic = false;
		}
		if (other.gameObject.tag == "obstacle") {
			rigid.isKinematic = false;
		}
	}
}
