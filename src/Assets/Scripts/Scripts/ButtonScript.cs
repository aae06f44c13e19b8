using UnityEngine;

public class ButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void exitGame()
    {
    }

    private void loadPlayerScreen()
    {
        // The scene name must match a scene included in the build.
        Application.LoadLevel("playerScreen");
    }

    private void loadCoinToss()
    {
    }

    private void loadCreateDemon()
    {
    }
}
