/*
 * Keeps one pooled object alive per spawner. Whenever the current object is missing or inactive,
 * it picks a random kind and places it at a random point in a box around the spawner, with z set
 * to 0.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
	public string[] kind;
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	private GameObject ObjSpawn;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ObjSpawn == null || !ObjSpawn .activeSelf ) {
			ObjSpawn = SpawnPool ();
		}
	}
	public GameObject SpawnPool ()
	{  
		int ID = Random.Range (0,kind.Length);
		// The min values are offsets below the spawner, not absolute bounds: x 5, minX 2 and maxX
		// 3 give a range of 3 to 8.
		Vector3 pos = new Vector3 (Random.Range(transform.position.x - minX, transform.position.x + maxX), Random.Range(transform.position.y - minY, transform.position.y + maxY), 0);
		GameObject bullet = ObjectPool.instance.GetObjectForType(kind[ID], true);
		// The pool can return null; Update then retries on the next frame.
		if (bullet != null) {
			bullet.transform .position = pos;
			bullet.transform .rotation = transform .rotation ;
		}
		return bullet;
	}
}
