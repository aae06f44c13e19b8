/*
 * Holds static state that outlives scene loads: the two players, their names, whose turn it is,
 * the current battle, the winner and a turn flag. SetPlayersInList must run before anything else
 * reads players, because every other script indexes players[0] and players[1] directly.
 * changeActivePlayer flips activePlayer and state together, so the two stay in step after
 * Game.SetActivePlayer sets them as a matching pair. createPortrait reads the first element of
 * each monster and puts the matching portrait sprite on the UI images pd1 to pd6.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class GameMaster
{
    //List with 2 Players
    public static List<Player> players = null;

    //just a quick and dirty way to get data over scenes
    public static string name1;
    public static string name2;

    /// <summary>
    /// Index into players, so 0 or 1.
    /// </summary>
    public static int activePlayer;
    public static string configData;
    public static Battle battle;
    public static int winner;
    public static bool state;
    //add Players to list of player
    public static void SetPlayersInList(string _playerName1, string _playerName2)
    {
        Player player1 = new Player(_playerName1);
        Player player2 = new Player(_playerName2);

        name1 = _playerName1;
        name2 = _playerName2;

        players = new List<Player>(2);
        players.Add(player1);
        players.Add(player2);
    }

    //change activePlayer property (example for several other functions) 
    public static void changeActivePlayer()
    {
        if (activePlayer == 0)
        {
            activePlayer = 1;
        }
        else
        {
            activePlayer = 0;
        }
        // state flips on every turn change, and Game uses it to show one player's turn marker and
        // hide the other's.
        state = !state;
    }

    public static void createPortrait()
    {
        //Get the 4 portraits for the monster elements
        Sprite portrait_water = Resources.Load<Sprite>("PortraitWater");
        Sprite portrait_air = Resources.Load<Sprite>("PortraitAir");
        Sprite portrait_earth = Resources.Load<Sprite>("PortraitStone");
        Sprite portrait_fire = Resources.Load<Sprite>("PortraitFire");
        
        // Player 1's monsters are read backwards: i = 4, 5 and 6 use indexes 2, 1 and 0, so pd4
        // shows that player's last monster.
        int tmp = 2;
        Debug.Log ("Mach Bilder! " + GameMaster.activePlayer);
		for (int i = 1; i < 7; i++) {
			List<Monster> mp;
			List<Elements> me;
			// Slots pd1 to pd3 take player 0's monsters 0 to 2 in order.
			if (i < 4) {
				mp = GameMaster.players [0].GetMonsters ();
				me = mp [i - 1].GetElements ();
				Debug.Log ("PLAYER 0");
			} else {
				mp = GameMaster.players [1].GetMonsters ();
				me = mp [tmp].GetElements ();
				Debug.Log ("PLAYER 1");
				tmp--;
			}
			Debug.Log (me [0].ToString ());

			// Only the first element picks the portrait, and a value outside the four cases leaves
			// that image as it was.
			switch (me [0].ToString ()) {
			case "FIRE":
				GameObject.Find ("pd" + i).GetComponent<Image> ().sprite = portrait_fire;
				break;
			case "EARTH":
				GameObject.Find ("pd" + i).GetComponent<Image> ().sprite = portrait_earth;
				break;
			case "AIR":
				GameObject.Find ("pd" + i).GetComponent<Image> ().sprite = portrait_air;
				break;
			case "WATER":
				GameObject.Find ("pd" + i).GetComponent<Image> ().sprite = portrait_water;
				break;
			}
			Debug.Log("CASE " + me [0].ToString ());
		}
        
    }
}
