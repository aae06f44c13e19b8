using UnityEngine;
using System.Collections.Generic;

public class DemonControl : MonoBehaviour {
	public List<GameObject> Children;
	/// <summary>
	/// Every part's Animator must define these triggers. randomAnimation picks index 0..4.
	/// </summary>
	public List<string> anims = new List<string>{"death","walk","attack","dodge","block"};
	
	// Use this for initialization
	void Start () {
		// Collection is delayed one second, so the count logged below does not include these
		// children yet.
		Invoke("GetParts", 1.0f);
		Debug.Log(Children.Count);
	}
	
	//get parts of the demon
	public void GetParts() {
		foreach (Transform child in transform) {
			Children.Add(child.gameObject);
		}
	}
	
	//delay death
	public void delayDeath() {
		// The death animation gets one second before the parts are removed.
		Invoke("DestroyParts", 1.0f);
	}
	
	//Now they die
	public void DestroyParts() {
		foreach (GameObject child in Children) {
			Destroy(child.gameObject);
		}
		Debug.Log("Destroying");
		Children.Clear();
	}
	
	//Change animation of all parts
	public void ChangeAnimation(string _trigger) {
		for(int i = 0; i < Children.Count; i++) {
			// Every child needs an Animator; a missing one leaves GetComponent null and the call
			// throws.
			Children[i].GetComponent<Animator>().SetTrigger(_trigger);
		}
	}
	
	//Random animations (for demonstration purposes)
	void randomAnimation() {
		int _animToSet = Random.Range(0, 5);
		ChangeAnimation(anims[_animToSet]);	
		
		Invoke("randomAnimation", 2.0f);
	}
}
