/*
 * Runs the turn-by-turn fight between the two players' active monsters. The component Unity
 * attaches builds a second Battle through the private constructor and stores it in battle. The
 * fight state (monsters, attacker, attackedOne, oneIsDead) lives on that inner object, while the
 * coroutine, Invoke and scene lookups run on the attached component. FightRoutine waits two
 * seconds, calls Fight, and then repeats, loads the end screen, or opens the selection overlay for
 * the player who lost a monster. Game.BattleChangeClick swaps in a fresh component after a
 * replacement is chosen, so Start runs again with the new monsters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Battle : MonoBehaviour {


	private List<Monster> monsters;
	private int attacker;
	private int attackedOne;
	private int winner;
	private bool oneIsDead;
    /// <summary>
    /// Inner instance created in Start. Its fields, not this component's, hold the live fight
    /// state.
    /// </summary>
    private Battle battle;
    /// <summary>
    /// Assigned anew on every Fight call. container1 shows player 0's monster and container2 shows
    /// player 1's.
    /// </summary>
    public static DemonControl container1;
    public static DemonControl container2;
    private BattleChange canvas;
    public static AudioSource audio;
    public static Game game;
	
    /// <summary>
    /// attacker indexes monsters, and attackedOne is set to the other slot: attacker 1 gives
    /// attackedOne 0, and any other value gives 1.
    /// </summary>
    private Battle(Monster monster1, Monster monster2, int attacker)
    {
		monsters = new List<Monster>(2);
		monsters.Add(monster1);
		monsters.Add(monster2);
        canvas = null;


		this.attacker = attacker;
		if (attacker == 1)
			attackedOne = 0;
		else
			attackedOne = 1;
	}

    void Start()
    {

        oneIsDead = false;
        //create a new Battle instance here
        battle = new Battle(GameMaster.players[0].GetMonsters()[GameMaster.players[0].GetActiveMonster()], GameMaster.players[1].GetMonsters()[GameMaster.players[1].GetActiveMonster()], GameMaster.activePlayer);
        Debug.Log("Battle Start");
        StartCoroutine(FightRoutine());

        // These are found after StartCoroutine. Fight only runs after the coroutine's two-second
        // wait, so both are set by then.
        game = GameObject.Find("Skripte").GetComponent<Game>();
        audio = GameObject.Find("Skripte").GetComponent<AudioSource>();
    }
    IEnumerator FightRoutine()
    {
            yield return new WaitForSeconds(2.0F);
            battle.Fight();
            if (battle.oneIsDead)
            {
                // With three monsters per player, three dead monsters means the attacked side has
                // none left and the attacker wins.
                if (GameMaster.players[battle.attackedOne].GetDeadMonsters() >= 3)
                {
                    winner = battle.attacker;
                    GameMaster.winner = battle.attacker;
                    Debug.Log(GameMaster.players[battle.attacker].GetName() + "has won.");
                    yield return new WaitForSeconds(3);
                    Application.LoadLevel("endScreen");

                }
                else
                {
                    Debug.Log(GameMaster.players[battle.attacker].GetName() + " has killed one of the opponent's monster. " + GameMaster.players[battle.attackedOne].GetName()+", choose another monster!");
                    // Nothing reschedules the coroutine on this path. Fighting resumes only when
                    // Game adds a new Battle component after the player picks a monster.
                    battle.oneIsDead = false;
                    // The two-second delay lets DemonControl.delayDeath remove the dead parts,
                    // which takes one second, before the overlay opens.
                    Invoke("delayedOverlay", 2f);
                }
            }
            else
            {
                StartCoroutine(FightRoutine());
            }
    }
    private void delayedOverlay()
    {
        GameObject.Find("selectOverlay" + battle.attackedOne).GetComponent<Canvas>().enabled = true;
        // The BattleChange constructor greys out the buttons of dead monsters and makes the losing
        // player active.
        battle.canvas = new BattleChange(battle.attackedOne, battle);
    }
    //do the fighting and all
    private void Fight()
    {
        container1 = GameObject.Find("MonsterContainer0").GetComponent<DemonControl>();
        container2 = GameObject.Find("MonsterContainer1").GetComponent<DemonControl>();
        
        //chance to miss or dodge
        int missedChance = Random.Range(0, 100);
        int chanceForCrit = Random.Range(0, 100);
        
        //Attack
        if (missedChance > monsters[attackedOne].GetDexterity())
        {
            // A crit needs chanceForCrit at or below the attacker's luck, so luck 10 crits on
            // rolls 0 to 10. The crit passes twice the attack value to TakeDamage.
            if (chanceForCrit > monsters[attacker].GetLuck())
            {
                monsters[attackedOne].TakeDamage(monsters[attacker].GetAttack());
                Debug.Log(GameMaster.players[attacker].GetName() + "has attacked the other player. Damage Output: " + monsters[attacker].GetAttack());
                // The attacked side plays block and the other side plays attack, with container1
                // standing for player 0.
                if (attackedOne == 0)
                {
                    container1.ChangeAnimation("block");
                    container2.ChangeAnimation("attack");
                }
                else
                {
                    container1.ChangeAnimation("attack");
                    container2.ChangeAnimation("block");
                }

                // Sound clips are taken by index from Game.clips: 0 after a hit, 1 after a dodge
                // and 2 after a death.
                audio.clip = game.clips[0];
                audio.Play();

            }
            else
            {
                Debug.Log("Critical Strike!");
                monsters[attackedOne].TakeDamage(monsters[attacker].GetAttack() * 2);
                Debug.Log(GameMaster.players[attacker].GetName() + "has attacked the other player. Critical Damage Output: " + monsters[attacker].GetAttack() * 2);
                if (attackedOne == 0)
                {
                    container1.ChangeAnimation("block");
                    container2.ChangeAnimation("attack");
                }
                else
                {
                    container1.ChangeAnimation("attack");
                    container2.ChangeAnimation("block");
                }

                audio.clip = game.clips[0];
                audio.Play();
            }

        }
        else
        {
            Debug.Log("Missed");
            Debug.Log(GameMaster.players[attackedOne].GetName() + "has dodged the attack.");

            
            if (attackedOne == 0)
            {
                container1.ChangeAnimation("dodge");
                container2.ChangeAnimation("attack");
            }
            else
            {
                container1.ChangeAnimation("attack");
                container2.ChangeAnimation("dodge");
            }

            audio.clip = game.clips[1];
            audio.Play();
        }
        // The death check runs after hits and misses alike. After a kill the attacker is not
        // switched; the next Battle starts with GameMaster.activePlayer, which BattleChange sets
        // to the player who lost the monster.
        if (monsters[attackedOne].GetIsDead())
        {
            winner = attacker;
            oneIsDead = true;

            // winner 0 means player 1's monster died, so container2 plays the death.
            if (winner == 0) 
            {
                container2.ChangeAnimation("death");
                container2.delayDeath();
            }
            else 
            {
                container1.ChangeAnimation("death");                
                container1.delayDeath();
            }



            audio.clip = game.clips[2];
            audio.Play();
        }
        else
        {
            switchAttacker();
        }
    }


    private void switchAttacker()
    {
        if (attacker == 0)
        {
            attacker = 1;
            attackedOne = 0;
        }
        else
        {
            attacker = 0;
            attackedOne = 1;
        }
    }

    /// <summary>
    /// Repeats the constructor's setup, replacing the monster pair and the turn order on an
    /// existing instance.
    /// </summary>
    public void SetNewMonster(Monster monster1, Monster monster2, int attacker)
    {
        monsters = new List<Monster>(2);
        monsters.Add(monster1);
        monsters.Add(monster2);
        this.attacker = attacker;
        if (attacker == 1)
        {
            attackedOne = 0;
        }
        else
        {
            attackedOne = 1;
        }
    }
}
