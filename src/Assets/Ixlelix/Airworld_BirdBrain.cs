using UnityEngine;

public class Airworld_BirdBrain : MonoBehaviour {
	private float timer = 0f;
	private float deathtimer = 25f;
	public float speed = 5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Translate(new Vector3(0f, 0f, speed * Time.deltaTime));
		timer += Time.deltaTime;
		// The bird removes itself after deathtimer seconds, 25 by default, whatever its speed.
		if(timer >= deathtimer) {
			Destroy(gameObject);
		}
	}
}
