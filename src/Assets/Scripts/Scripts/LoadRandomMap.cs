using UnityEngine;
using System.Collections.Generic;
public class LoadRandomMap : MonoBehaviour
{
	public List<GameObject> levels;
	// Use this for initialization
	void Start ()
	{
		// The int overload excludes Count, so every index can be chosen. An empty list throws on
		// the lookup.
		int _rndMap = Random.Range(0, levels.Count);
		Instantiate(levels[_rndMap],new Vector3(0,0,0),Quaternion.identity);
	}
}
