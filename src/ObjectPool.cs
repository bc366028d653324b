/*
 * Keeps a list of inactive instances for each prefab in objectPrefabs and hands them out by prefab
 * name instead of creating and destroying objects. Awake publishes the component as a static
 * instance for other scripts. Start fills the lists. The spawn methods take an instance, place it
 * at a transform or point, and leave it active until PoolObject or DestroyPool parks it again. The
 * lists share indexes with objectPrefabs, and all matching uses GameObject names.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {
	public static ObjectPool instance;
	public GameObject[] objectPrefabs;
	/// <summary>
	/// pooledObjects[i] holds the inactive copies of objectPrefabs[i] and is only created in Start.
	/// </summary>
	public List<GameObject>[] pooledObjects;
	public int[] amountToBuffer;
	public int defaultBufferAmount = 3;
	
	protected GameObject containerObject;
	
	void Awake () {
		instance = this;
	}
	void Start () {
		containerObject = new GameObject("ObjectPool");
		
		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		
		int i = 0;
		foreach (GameObject objectPrefab in objectPrefabs) {
			pooledObjects[i] = new List<GameObject>();
			
			int bufferAmount;
			
			// amountToBuffer may be shorter than objectPrefabs; prefabs past its end get
			// defaultBufferAmount copies.
			if (i < amountToBuffer.Length) {
				bufferAmount = amountToBuffer[i];
			} else {
				bufferAmount = defaultBufferAmount;
			}
			
			for (int n = 0; n < bufferAmount; n++) {
				GameObject newObj = Instantiate(objectPrefab);
				// Instantiate adds "(Clone)" to the name. Resetting it is what lets PoolObject
				// match the copy to its prefab.
				newObj.name = objectPrefab.name;
				PoolObject (newObj);
			}
			
			i++;
		}
	}
	public GameObject GetObjectForType (string objectType, bool onlyPooled) {
		for (int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			
			if (prefab.name == objectType ) {
				if (pooledObjects[i].Count > 0) {
					// Takes the first queued copy. With onlyPooled true, an empty pool and an
					// unknown name both return null.
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					pooledObject.transform.parent = null;
					pooledObject.SetActive(true);
					
					return pooledObject;
				} else if (!onlyPooled) {
					return Instantiate(objectPrefabs[i]);
				}
				
				break;
			}
		}
		
		return null;
	}
	
	public void PoolObject (GameObject obj) {
		for (int i = 0; i < objectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left untouched and active.
			if (objectPrefabs[i].name == obj.name) {
				obj.SetActive(false);
				obj.transform.parent = containerObject.transform;
				
				pooledObjects[i].Add(obj);
				return;
			}
		}
	}
	public GameObject SpawnPool (string kind, Transform Muzzel) {
		GameObject newObject = GetObjectForType (kind, true);
		newObject.transform.position = Muzzel.position;
		newObject.transform.rotation = Muzzel.rotation;
		
		return newObject;
	}
	public void SpawnPoolVector (string kind, Vector3 Muzzel) {
		GameObject newObject = GetObjectForType (kind, true);
		if (newObject == null) return;
		newObject.transform.position = Muzzel;
		newObject.transform.rotation = Quaternion.identity;
	}
	public void Spawnobj(string Object,Transform muzzel){
		GameObject newObject = GetObjectForType (Object, true);
		if (newObject == null) return;
		newObject.transform.position = muzzel.position;
		newObject.transform.rotation = muzzel.rotation;
	}
	public void SpawnobjRandom(string Object,Transform muzzel,float offsetX,float offsetY,float offsetZ){
		GameObject newObject = GetObjectForType (Object, true);
		if (newObject == null) return;
		// Each axis is drawn separately within plus or minus its offset of the transform; for
		// example, offsetX 2 around x 5 gives a value from 3 to 7.
		newObject.transform.position =  new Vector3(
			Random.Range(muzzel.position.x - offsetX,muzzel.position.x + offsetX),
			Random.Range(muzzel.position.y - offsetY,muzzel.position.y+ offsetY),
			Random.Range(muzzel.position.z- offsetZ,muzzel.position.z+ offsetZ));
		newObject.transform.rotation = muzzel.rotation;
	}
	
	public void DestroyPool (GameObject ObjDestroy) {
		PoolObject (ObjDestroy);
	}
	
}
