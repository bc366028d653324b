/*
 * Waits three seconds after the scene starts, then asks the shared object pool for a set of flying
 * and ground enemies chosen by the current GM.level. Flyers go to spwBird and ground creatures to
 * spwMonster, copying the position and rotation of those transforms. Levels 1 to 10 each have a
 * fixed mix. Above 10 the same generic pool names are used, in counts that grow with the level. A
 * level below 1 spawns nothing.
 */
using UnityEngine;
using System.Collections;

public class LevelControl : MonoBehaviour {

	/// <summary>
	/// Every flying entry is placed here with the same position and rotation, so several flyers
	/// from one level start stacked on one spot.
	/// </summary>
	public Transform spwBird;
	public Transform spwMonster;

	// Use this for initialization
	void Start () {
		// Start cannot wait, so the delay and the spawning run as a coroutine on this component.
		StartCoroutine (StartLoad ());
	}
	public IEnumerator StartLoad(){
		// WaitForSeconds counts scaled time, so a Time.timeScale of zero holds spawning back.
		yield return new WaitForSeconds (3f);
		// The level tests cover values that don't overlap, so at most one block runs. Spawnobj
		// takes only objects that are already pooled and silently skips a name whose pool is empty
		// or unknown. The counts here are therefore the most that can appear; level 1, for
		// example, asks for two condors, one eagle and one dino.
		if (GM.level == 1) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnCondor",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnEagle",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnDino0",spwMonster);
		}
		if (GM.level == 2) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnEagle",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnBlackBird",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnDino1",spwMonster);
		}
		if (GM.level == 3) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnBlackBird",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnDuckFly2",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnDino2",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnBlueBird",spwBird);
		}
		if (GM.level == 4) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnDuckFly2",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnBlackBird2",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnDog",spwMonster);
		}
		if (GM.level == 5) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnBlackBird2",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnDuckFly",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnLion",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnBlueBird",spwBird);
		}
		if (GM.level == 6) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnAnifossil",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnCondor",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnRhinos",spwMonster);
		}
		if (GM.level == 7) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnEagle",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnBat0",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnWolf",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnBlueBird",spwBird);
		}
		if (GM.level == 8) {
			ObjectPool.instance.Spawnobj ("SpawnDuckFly2",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnEagle",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnBat1",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnJaguar",spwMonster);
		}
		if (GM.level == 9) {
			ObjectPool.instance.Spawnobj ("SpawnAnifossil",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnEagle",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnBat1",spwBird);
			ObjectPool.instance.Spawnobj ("SpawnJaguar",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnRhinos",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnBlueBird",spwBird);
		}
		if (GM.level == 10) {
			for(int i =0;i<2;i++){
				ObjectPool.instance.Spawnobj ("SpawnBat0",spwBird);
				ObjectPool.instance.Spawnobj ("SpawnBat1",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnJaguar",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnRhinos",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnBlueBird",spwBird);
		}
		// Levels 11 to 19 request five generic flyers and two generic monsters. The next two
		// blocks raise the flyer count to six for levels 20 to 39 and to seven from 40 up, still
		// with two monsters, so level 25 asks for eight objects in all.
		if (GM.level > 10 && GM.level < 20) {
			for(int i =0;i<5;i++){
				ObjectPool.instance.Spawnobj ("SpawnAllFly",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
		}
		if (GM.level >= 20 && GM.level <  40) {
			for(int i =0;i<6;i++){
				ObjectPool.instance.Spawnobj ("SpawnAllFly",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
			}
		if (GM.level >= 40) {
			for(int i =0;i<7;i++){
				ObjectPool.instance.Spawnobj ("SpawnAllFly",spwBird);
			}
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
			ObjectPool.instance.Spawnobj ("SpawnAllMonster",spwMonster);
		}	
	}
}
