/*
 * Eases the two health bars, full1 and full2, toward each active monster's current health as a
 * share of the health it had when it became active. Start records that starting health.
 * changeMaxHp must be called after a player switches monster, so the share uses the new monster's
 * health.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BattleCanvasScript : MonoBehaviour {

    private float fill1;
    private float fill2;
    private List<Monster> mp1;
    private List<Monster> mp2;
    private float monsterhp1;
    private float monsterhp2;
    private float monsterhpc1;
    private float monsterhpc2;
    private float hp1;
    private float hp2;
    public Text pn1;
    public Text pn2;
	// Use this for initialization
	void Start () {
        fill1 = GameObject.Find("full1").GetComponent<Image>().fillAmount;
        fill2 = GameObject.Find("full2").GetComponent<Image>().fillAmount;
        mp1 = GameMaster.players[0].GetMonsters();
        mp2 = GameMaster.players[1].GetMonsters();
        monsterhp1 = mp1[GameMaster.players[0].GetActiveMonster()].GetHealth();
        monsterhp2 = mp2[GameMaster.players[1].GetActiveMonster()].GetHealth();
        monsterhpc1 = monsterhp1;
        monsterhpc2 = monsterhp2;
        pn1.text = "" + GameMaster.players[0].GetName();
        pn2.text = "" + GameMaster.players[1].GetName();
    }
	
	// Update is called once per frame
	void Update () {
        monsterhpc1 = mp1[GameMaster.players[0].GetActiveMonster()].GetHealth();
        monsterhpc2 = mp2[GameMaster.players[1].GetActiveMonster()].GetHealth();
        // A monster that started at 80 and has 20 left gives 0.25. Each frame the bar closes
        // 2·deltaTime of the remaining gap, about 3% at 60 fps.
        hp1 = monsterhpc1 / monsterhp1;
        hp2 = monsterhpc2 / monsterhp2;
        fill1 = Mathf.Lerp(fill1, hp1, 2.0f * Time.deltaTime);
        fill2 = Mathf.Lerp(fill2, hp2, 2.0f * Time.deltaTime);
        GameObject.Find("full1").GetComponent<Image>().fillAmount = fill1;
        GameObject.Find("full2").GetComponent<Image>().fillAmount = fill2;
	}


    /// <summary>
    /// newMonster is a player index: 0 updates player 0's reference health, and any other value
    /// updates player 1's.
    /// </summary>
    public void changeMaxHp(int newMonster)
    {
        if (newMonster == 0)
        {
            monsterhp1 = mp1[GameMaster.players[0].GetActiveMonster()].GetHealth();
        }
        else
        {
            monsterhp2 = mp2[GameMaster.players[1].GetActiveMonster()].GetHealth();
        }
    }
}
