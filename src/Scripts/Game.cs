/*
 * Drives the menu flow across scenes: player names, coin toss, element picks, initial monster
 * choice, and monster replacement during battle. Results are written into GameMaster. Start loads
 * the icon sprites and reads ExternalData/config.json through WWW into configData. ElementClick
 * builds a monster three elements at a time in the static tempMonster, and Wait then resets the
 * board and passes turns until six monsters exist. pickRound counts element rounds and later
 * initial choices, and ChooseInitialMonster loads the battle once it reaches 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class Game : MonoBehaviour
{
    //property for loads on the webplayer
    public static string configData;
    //temp list of players
    public List<Player> players;
    //Input
    public InputField playerNameInput1;
    public InputField playerNameInput2;
    //coin for animation
    public GameObject coin;
    //animations
    public AnimationClip coinToss1;
    public AnimationClip coinToss2;
    public string playerName1;
    public string playerName2;
    public Sprite knobIcon;
    private int randomNumber;
    private bool clickFinish = true;
    private PlayerNames playerNames = new PlayerNames();
    private bool playFinish;
    /// <summary>
    /// Static, so it survives between clicks until three elements are collected. It is then handed
    /// to the player and set back to null.
    /// </summary>
    public static Monster tempMonster;
    /// <summary>
    /// Shared by Wait (which counts up to 6 monsters) and ChooseInitialMonster (which counts up to
    /// 2 picks). Start resets it to 0.
    /// </summary>
    public static int pickRound;
    private Sprite fireIcon;
    private Sprite earthIcon;
    private Sprite airIcon;
    private Sprite waterIcon;
    public static AudioSource audio;
    public List<AudioClip> clips;
    

    // Use this for initialization
    IEnumerator Start()
    {
        //load icons
        fireIcon = Resources.Load<Sprite>("IconFlame");
        airIcon = Resources.Load<Sprite>("IconAir");
        earthIcon = Resources.Load<Sprite>("IconStone");
        waterIcon = Resources.Load<Sprite>("IconWater");
		
        //read files
        string filename = "ExternalData/config.json";
        configData = string.Empty;
        string prefix=string.Empty;
       
        //only outside web browsers
        if (!Application.isWebPlayer)
        {
            prefix = "file://";
        }
        // the data file must be placed within the ExternalData/ subdirectory next to the data folder
        string pathname = prefix + Application.dataPath + "/../" + filename;

        //load the file
        var www = new WWW(pathname);

        //return when done
        yield return www;

        //get text data of the file which was loaded
        configData = www.text;
        GameMaster.configData = configData;
        // This runs only after the download finishes, because it follows the yield.
        pickRound = 0;
    }

    public void Update()
    {
        if (Application.loadedLevelName == "coinToss")
        {
            // playFinish turns true once either coin animation is seen playing. The scene then
            // changes on the first frame on which neither is playing, so it waits for the toss to
            // end instead of leaving before it starts.
            if (coin.GetComponent<Animation>().IsPlaying("coinToss1"))
            {
                Debug.Log("Animation CoinToss1 is playing");
                playFinish = true;
            }
            else if (coin.GetComponent<Animation>().IsPlaying("coinToss2"))
            {
                Debug.Log("Animation CoinToss2 is playing");
                playFinish = true;
            }
            if (!coin.GetComponent<Animation>().IsPlaying("coinToss1") && !coin.GetComponent<Animation>().IsPlaying("coinToss2") && playFinish)
            {
                playFinish = false;
                Application.LoadLevel("createDemon");
            }
        }
    }

    //add Players to the list
    public void SetPlayers()
    {

        //check if input is empty
        playerName1 = playerNameInput1.text;
        playerName2 = playerNameInput2.text;

        // An empty field falls back to a default name.
        if (playerName1 == String.Empty)
        {
            playerName1 = "Player #1";
        }

        if (playerName2 == String.Empty)
        {
            playerName2 = "Player #2";
        }

        GameMaster.SetPlayersInList(playerName1, playerName2);

        //load next scene
        Application.LoadLevel("coinToss");
    }

    //get active Player by coin toss
    public void SetActivePlayer()
    {
        // Gives 0 or 1. state is set to false for 0 and true for 1, so later flips in
        // changeActivePlayer keep both in step.
        randomNumber = Random.Range(0, 2);
        //set random Player to Active and change state for new monster
        GameMaster.activePlayer = randomNumber;
        Debug.Log(randomNumber);
        if (randomNumber == 0)
        {
            GameMaster.state = false; 
        }
        else
        {
            GameMaster.state = true;
        }

        if (randomNumber == 0)
        {
            coin.GetComponent<Animation>().Play("coinToss1");
            coin.GetComponent<AudioSource>().Play(5150);
            playFinish = false;
        }
        else
        {
            coin.GetComponent<Animation>().Play("coinToss2");
            coin.GetComponent<AudioSource>().Play(5150);
            playFinish = false;
        }
    }

    //Menü-Button
    public void StartButton()
    {
        Application.LoadLevel("playerScreen");
    }

    //Exit-Button
    public void ExitButton()
    {
        Application.Quit();
    }

    //choose Elements
    public void ElementClick(string choosedElement)
    {
        // Clicks are ignored during Wait's one-second pause after a monster is completed.
        if (clickFinish)
        {
            Elements element;

            //create new monster only if it is empty
            if (tempMonster == null)
            {
                // The new monster belongs to whichever player is active when its first element is
                // clicked.
                tempMonster = new Monster(GameMaster.players[GameMaster.activePlayer]);
            }

            //add element only if it is in the limit
            if (tempMonster.GetElementsCount() < 3)
            {
                //get element count variable for element picture on board
                int tmpElementCount = tempMonster.GetElementsCount();

                //get picture location on canvas
                Image tempImage = GameObject.Find("element" + tmpElementCount).GetComponent<Image>();

                //get element and change element picture on board
                switch (choosedElement)
                {
                    case "fire":
                        element = Elements.FIRE;
                        tempImage.sprite = fireIcon;
                        break;
                    case "earth":
                        element = Elements.EARTH;
                        tempImage.sprite = earthIcon;
                        break;
                    case "air":
                        element = Elements.AIR;
                        tempImage.sprite = airIcon;
                        break;
                    case "water":
                        element = Elements.WATER;
                        tempImage.sprite = waterIcon;
                        break;
                    // An unknown string falls back to FIRE and leaves the slot icon unchanged.
                    default:
                        element = Elements.FIRE;
                        break;
                }
                // tmpElementCount was read before AddElement. With two elements already, the icon
                // went to element2 and the count now reaches 3.
                tempMonster.AddElement(element);
            }
            //when three elements are choosen, add one to three monsters for every player
            if (tempMonster.GetElementsCount() == 3)
            {
                // The monster is complete, so further clicks are blocked until Wait re-enables
                // them.
                clickFinish = false;
                GameMaster.players[GameMaster.activePlayer].AddMonster(tempMonster);
                tempMonster = null;
                StartCoroutine(Wait());
            }
            Debug.Log("Active Player: "+ GameMaster.activePlayer);
        }
    }

    //choose initial monster
    public void ChooseInitialMonster(int index)
    {
		Debug.Log ("Pickround" + pickRound);
        // The choice applies to the current player before the turn passes.
        GameMaster.players[GameMaster.activePlayer].SetActiveMonster(index);
        pickRound++;
        GameMaster.changeActivePlayer();
        // Swaps the panels so the other player's selection is shown.
        if (LoadPortraits.select1.active)
        {
            LoadPortraits.select1.active = false;
            LoadPortraits.select2.active = true;
        }
        else
        {
            LoadPortraits.select1.active = true;
            LoadPortraits.select2.active = false;
        }

        // Two picks, one per player, start the battle.
        if (pickRound >= 2)
        {
            Application.LoadLevel("battleScreen");
        }
    }

    //wait for delay
    IEnumerator Wait()
    {
        Debug.Log("Wait-Funktion");

        yield return new WaitForSeconds(1f);
        Debug.Log("Replace icons");
        GameObject.Find("element0").GetComponent<Image>().sprite = knobIcon;
        GameObject.Find("element1").GetComponent<Image>().sprite = knobIcon;
        GameObject.Find("element2").GetComponent<Image>().sprite = knobIcon;
        clickFinish = true;
        // pickRound counts finished monsters. The turn passes after 1, 3 and 5, so with A starting
        // the order is A, B, B, A, A, B and each player ends with three.
        pickRound++;

        //when player1 is picking monster and next monster has to be picked, infos will be swapped 
        if (pickRound == 1 || pickRound == 3 || pickRound == 5)
        {
            GameMaster.changeActivePlayer();
            // Child 8 of each player panel is shown according to state, so only one of the two is
            // visible at a time.
            GameObject.Find("xplayer1").transform.GetChild(8).gameObject.SetActive(GameMaster.state);
            GameObject.Find("xplayer2").transform.GetChild(8).gameObject.SetActive(!GameMaster.state);
        }
        if (pickRound == 6)
        {
            Application.LoadLevel("selectDemon");
        }

    }

    /// <summary>
    /// Level index 6 fills the two selection titles with the player names, and index 5 shows the
    /// winner's name.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == 6)
        {
            GameObject.Find("selectDemon0/Titel").GetComponent<Text>().text = GameMaster.players[0].GetName();
            GameObject.Find("selectDemon1/Titel").GetComponent<Text>().text = GameMaster.players[1].GetName();
        }
        else if (level == 5)
        {
            GameObject.Find("Canvas/Titel").GetComponent<Text>().text = GameMaster.players[GameMaster.winner].GetName() + " has won!";
        }
    }

    public void BattleChangeClick(int newActiveMonster)
    {
        // This is set before the new Battle is added, because Battle.Start reads GetActiveMonster.
        // activePlayer here is the player BattleChange made active, the one who lost a monster.
        GameMaster.players[GameMaster.activePlayer].SetActiveMonster(newActiveMonster);
        Component battle = GameObject.Find("Skripte").GetComponent<Battle>();
        // The old Battle is removed and a new one is added. The new one's Start then restarts the
        // fight with the chosen monster, and changeMaxHp rescales that player's health bar.
        Destroy(battle);
        GameObject.Find("selectOverlay" + GameMaster.activePlayer).GetComponent<Canvas>().enabled = false;
        GameObject.Find("Skripte").GetComponent<PokaemonCreation>().createPrefab(GameMaster.activePlayer);
        GameObject.Find("Skripte").AddComponent<Battle>();
        GameObject.Find("Skripte").GetComponent<BattleCanvasScript>().changeMaxHp(GameMaster.activePlayer);
    }
}
