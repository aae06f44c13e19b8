/*
 * Holds one player's name, their monsters and the index of the active monster. Monsters are
 * appended through AddMonster, and the dead count is rebuilt from the list on each query.
 */
using System.Collections.Generic;

using UnityEngine;



public class Player : MonoBehaviour
{
    private string name;
    private List<Monster> monsters;
    private int activeMonster;
    private int deadMonsters;

    public Player(string name)
    {
        this.name = name;
        this.monsters = new List<Monster>(3);
        this.deadMonsters = 0;
    }

    private void SetName(string name)
    {
        this.name = name;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetActiveMonster(int index)
    {
        this.activeMonster = index;
    }

    public int GetActiveMonster()
    {
        return this.activeMonster;
    }

    public void AddMonster(Monster monster)
    {
        this.monsters.Add(monster);
    }

    public List<Monster> GetMonsters()
    {
        return this.monsters;
    }

    /// <summary>
    /// The counter is reset to 0 and recounted on every call, so calling it repeatedly does not add
    /// to earlier totals.
    /// </summary>
    public int GetDeadMonsters()
    {
        deadMonsters = 0;
        foreach(Monster monster in monsters)
        {
            if (monster.GetIsDead())
            {
                deadMonsters++;
            }
        }
        return this.deadMonsters;
    }
}
