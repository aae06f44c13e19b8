/*
 * Spawns a bird prefab at a random offset from this object and gives it a random speed. It then
 * schedules itself again after a random delay, for as long as the object lives.
 */
using UnityEngine;

public class Airworld_BirdControl : MonoBehaviour {
	public GameObject birdPrefab;
	public float birdSpawnTimer = 30f;

    void Start()
    {
		SpawnBirds();
    }
	
	private void SpawnBirds() {
		// The int overload of Random.Range excludes its upper bound, so the offsets run -4..3 and
		// -5..4, the speed 5..7 and the delay 9..15 seconds.
		float move1 = Random.Range(-4, 4);
		float move2 = Random.Range(-5, 5);
		float espeed = Random.Range(5, 8);
		float restime = Random.Range(9, 16);
		
		Vector3 move = gameObject.transform.position + new Vector3(move1, move2, 0f);
		GameObject tmpBird = (GameObject)Instantiate(birdPrefab, move, Quaternion.identity);
		tmpBird.GetComponent<Airworld_BirdBrain>().speed = espeed;
		Invoke("SpawnBirds", restime);
	}
}
