/*
 * Builds the visible monster for one player by instantiating one prefab per element of that
 * player's active monster. Each prefab is parented under MonsterContainer0 or MonsterContainer1.
 * Start builds both sides, and Game.BattleChangeClick calls createPrefab again for the player who
 * picked a replacement. After each part is placed, DemonControl.GetParts adds the container's
 * children to the list that animations and death act on.
 */
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;
 
public class PokaemonCreation : MonoBehaviour
{
    /// <summary>
    /// Read as groups of four per element slot, ordered fire, earth, air, water. Slot i uses
    /// prefabs[i*4 + k], so twelve entries are needed.
    /// </summary>
    public List<GameObject> prefabs;
    
	void Start ()
    {
        createPrefab(0);
        createPrefab(1);
	}
	
	void Update ()
	{
	}
    
    public void createPrefab(int pl)
    {
        if(pl == 0) {
            int activeMonster0;
            activeMonster0 = GameMaster.players[0].GetActiveMonster();
            List<Monster> mp0;
            mp0 = GameMaster.players[0].GetMonsters();
            List<Elements> monsterelement0;
            monsterelement0 = mp0[activeMonster0].GetElements();
            // Exactly the first three elements are built, so the active monster must have at least
            // three. Elements [AIR, FIRE, WATER] give prefabs 2, 4 and 11.
            for (int i = 0; i<3; i++) {
                // An element string outside the four cases creates no part for that slot.
                switch (monsterelement0[i].ToString())
                {
                    case "FIRE":
                        var Pokaemon0_1F = Instantiate(prefabs[0+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        // Setting parent keeps the world position. Resetting the local position
                        // and rotation afterwards puts the part exactly on the container.
                        Pokaemon0_1F.transform.parent = GameObject.Find("MonsterContainer0").GetComponent<Transform>();
                        Pokaemon0_1F.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon0_1F.transform.localRotation = Quaternion.identity;
                        break;
                    case "EARTH":
                        var Pokaemon0_1E = Instantiate(prefabs[1+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon0_1E.transform.parent = GameObject.Find("MonsterContainer0").GetComponent<Transform>();
                        Pokaemon0_1E.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon0_1E.transform.localRotation = Quaternion.identity;
                        break;
                    case "AIR":
                        var Pokaemon0_1A = Instantiate(prefabs[2+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon0_1A.transform.parent = GameObject.Find("MonsterContainer0").GetComponent<Transform>();
                        Pokaemon0_1A.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon0_1A.transform.localRotation = Quaternion.identity;
                        break;
                    case "WATER":
                        var Pokaemon0_1W = Instantiate(prefabs[3+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon0_1W.transform.parent = GameObject.Find("MonsterContainer0").GetComponent<Transform>();
                        Pokaemon0_1W.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon0_1W.transform.localRotation = Quaternion.identity;
                        break;
                }
                Debug.Log(monsterelement0[i].ToString());
                // Each call walks all of the container's current children and appends them to
                // DemonControl.Children.
                GameObject.Find("MonsterContainer0").GetComponent<DemonControl>().GetParts();
            }
        }
        else {
            int activeMonster1;
            activeMonster1 = GameMaster.players[1].GetActiveMonster();
            List<Monster> mp1;
            mp1 = GameMaster.players[1].GetMonsters();
            List<Elements> monsterelement1;
            monsterelement1 = mp1[activeMonster1].GetElements();
            for (int i = 0; i<3; i++) {
                switch (monsterelement1[i].ToString())
                {
                    case "FIRE":
                        var Pokaemon1_1F = Instantiate(prefabs[0+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon1_1F.transform.parent = GameObject.Find("MonsterContainer1").GetComponent<Transform>();
                        Pokaemon1_1F.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon1_1F.transform.localRotation = Quaternion.identity;
                        break;
                    case "EARTH":
                        var Pokaemon1_1E = Instantiate(prefabs[1+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon1_1E.transform.parent = GameObject.Find("MonsterContainer1").GetComponent<Transform>();
                        Pokaemon1_1E.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon1_1E.transform.localRotation = Quaternion.identity;
                        break;
                    case "AIR":
                        var Pokaemon1_1A = Instantiate(prefabs[2+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon1_1A.transform.parent = GameObject.Find("MonsterContainer1").GetComponent<Transform>();
                        Pokaemon1_1A.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon1_1A.transform.localRotation = Quaternion.identity;
                        break;
                    case "WATER":
                        var Pokaemon1_1W = Instantiate(prefabs[3+i*4], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Pokaemon1_1W.transform.parent = GameObject.Find("MonsterContainer1").GetComponent<Transform>();
                        Pokaemon1_1W.transform.localPosition = new Vector3(0, 0, 0);
                        Pokaemon1_1W.transform.localRotation = Quaternion.identity;
                        break;
                }
                GameObject.Find("MonsterContainer1").GetComponent<DemonControl>().GetParts();
                Debug.Log(monsterelement1[i].ToString());
            }
        }
    }
}
