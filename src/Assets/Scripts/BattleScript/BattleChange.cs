/*
 * Prepares the monster selection overlay for the player who lost a monster. It makes that player
 * active, stores the battle in GameMaster, and disables the button of every dead monster. Buttons
 * are found by the path selectOverlayN/demonNk, where k counts that player's monsters from 1 in
 * list order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class BattleChange : MonoBehaviour
{
    public BattleChange(int player, Battle battle)
    {
        List<Monster> monster = GameMaster.players[player].GetMonsters();
        GameMaster.activePlayer = player;
        GameMaster.battle = battle;
        string panel = string.Empty;
        if (player == 0)
        {
            panel = "demon0";
        }
        else
        {
            panel = "demon1";
        }
        int amount = 0;
        foreach(Monster m in monster)
        {
            Debug.Log("geht");
            // amount is incremented before the dead check, so the first monster maps to demonN1
            // and the third to demonN3.
            amount++;
            if (m.GetIsDead())
            {
                string buttonName = "selectOverlay" + player;
                buttonName = buttonName + "/" + panel + amount;
                Debug.Log("Path:" + buttonName);
                Debug.Log(GameObject.Find(buttonName));
                GameObject.Find(buttonName).GetComponent<Button>().interactable = false;
            }
            
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
