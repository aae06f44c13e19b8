/*
 * Runs every frame on the "player1" or "player2" text object and writes that player's name from
 * GameMaster.players. It also shows the matching marker only when GameMaster.state favours that
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNames : MonoBehaviour {
    GameObject activatedPlayer1;
    GameObject activatedPlayer2;

    private bool state;

    void Update () {
        if (gameObject.name == "player1")
        {
            this.transform.GetComponent<Text>().text = GameMaster.players[0].GetName();
            // The marker is the parent's child at index 8. Player1 shows it while state is true
            // and player2 while state is false.
            activatedPlayer1 = gameObject.transform.parent.GetChild(8).gameObject;
            activatedPlayer1.SetActive(GameMaster.state);
        }
        if (gameObject.name == "player2")
        {
            this.transform.GetComponent<Text>().text = GameMaster.players[1].GetName();
            activatedPlayer2 = gameObject.transform.parent.GetChild(8).gameObject;
            activatedPlayer2.SetActive(!GameMaster.state);
        }
    }
}
