/*
 * Builds a monster from up to three elements and turns them into combat stats, then tracks its
 * health until it dies. Each AddElement call appends one element, and adding the third one
 * triggers SetAttributes. SetAttributes parses the JSON text in GameMaster.configData and hands
 * each element's per-attribute values to Helper.replaceKey. It then combines the resulting
 * attributes with the "basics" section to fill health, attack, dexterity and luck. Until that
 * third element arrives, those four stats stay at 0. TakeDamage lowers health and latches isDead.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

public enum Elements { FIRE, EARTH, AIR, WATER }
public enum Attributes { ATTACK, DEFENSE, DEXTERITY, LUCK }

public class Monster
{
    /// <summary>
    /// Sized for three entries because the third AddElement call is what fills in the stats.
    /// </summary>
    private List<Elements> elements;
    /// <summary>
    /// Holds one entry per Attributes value; the constructor seeds every key with 0, so the indexer
    /// reads in SetAttributes find an entry for each attribute.
    /// </summary>
    private Dictionary<Attributes, int> attributes;
    private string titel;

    private Player owner;
    private int health;
    private int attack;
    private int dexterity;
    private int luck;
    private bool isDead;
    /// <summary>
    /// Keeps the raw config text exactly as it was when the third element was added.
    /// </summary>
    private string configData1;


    public Monster(Player owner)
    {
        this.elements = new List<Elements>(3);
        this.isDead = false;

        // Enum.GetValues yields all four Attributes members, so the dictionary starts with ATTACK,
        // DEFENSE, DEXTERITY and LUCK, each set to 0.
        Attributes[] enumValues = (Attributes[])Enum.GetValues(typeof(Attributes));
        this.attributes = new Dictionary<Attributes, int>(enumValues.Length);
    
        for(int i=0; i < enumValues.Length; i++)
        {
            attributes.Add(enumValues[i], 0);
        }
    }

    public void AddElement(Elements element)
    {
        elements.Add(element);

        // The check is for exactly 3, so the stats are computed once; a fourth element is stored
        // but does not recompute them.
        if (GetElementsCount() == 3)
        {
            SetAttributes();
        }
    }

    private void SetAttributes()
    {
        configData1 = GameMaster.configData;
        // Parse element and basic attribute values
        JSONNode parsedData = JSON.Parse(configData1);
        // Elements are visited in the order they were added, and each one passes its four config
        // values to Helper.replaceKey.
        for (int i = 0; i < elements.Count; i++)
        {
            switch (elements[i])
            {
                case Elements.FIRE:
                    Helper.replaceKey(attributes, Attributes.ATTACK, parsedData["elements"]["fire"]["attack"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEFENSE, parsedData["elements"]["fire"]["defense"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEXTERITY, parsedData["elements"]["fire"]["dexterity"].AsInt);
                    Helper.replaceKey(attributes, Attributes.LUCK, parsedData["elements"]["fire"]["luck"].AsInt);
                    break;
                case Elements.EARTH:
                    Helper.replaceKey(attributes, Attributes.ATTACK, parsedData["elements"]["earth"]["attack"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEFENSE, parsedData["elements"]["earth"]["defense"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEXTERITY, parsedData["elements"]["earth"]["dexterity"].AsInt);
                    Helper.replaceKey(attributes, Attributes.LUCK, parsedData["elements"]["earth"]["luck"].AsInt);
                    break;
                case Elements.AIR:
                    Helper.replaceKey(attributes, Attributes.ATTACK, parsedData["elements"]["air"]["attack"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEFENSE, parsedData["elements"]["air"]["defense"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEXTERITY, parsedData["elements"]["air"]["dexterity"].AsInt);
                    Helper.replaceKey(attributes, Attributes.LUCK, parsedData["elements"]["air"]["luck"].AsInt);
                    break;
                case Elements.WATER:
                    Helper.replaceKey(attributes, Attributes.ATTACK, parsedData["elements"]["water"]["attack"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEFENSE, parsedData["elements"]["water"]["defense"].AsInt);
                    Helper.replaceKey(attributes, Attributes.DEXTERITY, parsedData["elements"]["water"]["dexterity"].AsInt);
                    Helper.replaceKey(attributes, Attributes.LUCK, parsedData["elements"]["water"]["luck"].AsInt);
                    break;
            }
        }

        // Each stat comes from the matching attribute and that attribute's value under "basics".
        // Health is built from DEFENSE, and the other three come from their namesakes.
        SetAttack(attributes[Attributes.ATTACK], parsedData["basics"]["attack"].AsInt);
        SetHealth(attributes[Attributes.DEFENSE], parsedData["basics"]["defense"].AsInt);
        SetDexterity(attributes[Attributes.DEXTERITY], parsedData["basics"]["dexterity"].AsInt);
        SetLuck(attributes[Attributes.LUCK], parsedData["basics"]["luck"].AsInt);
    }

    private void SetTitel()
    {
    }

    /// <summary>
    /// Defense weighs triple. With a basic value of 10 and a defense attribute of 4, health is 10 +
    /// 4 * 3 = 22.
    /// </summary>
    private void SetHealth(int defenseAttribute, int basicValue)
    {
        this.health = basicValue + defenseAttribute * 3;
    }

    /// <summary>
    /// With a basic value of 5 and an attack attribute of 3, attack is 5 + 3 * 2 = 11; dexterity
    /// and luck use the same doubling.
    /// </summary>
    private void SetAttack(int attackAttribute, int basicValue)
    {
        this.attack = basicValue + attackAttribute * 2;
    }

    private void SetDexterity(int dexterityAttribute, int basicValue)
    {
        this.dexterity = basicValue + dexterityAttribute * 2;
    }

    private void SetLuck(int luckAttribute, int basicValue)
    {
        this.luck = basicValue + luckAttribute * 2;
    }

    public int GetHealth()
    {
        return this.health;
    }

    public int GetAttack()
    {
        return this.attack;
    }

    public int GetDexterity()
    {
        return this.dexterity;
    }

    public int GetLuck()
    {
        return this.luck;
    }

    public bool GetIsDead()
    {
        return this.isDead;
    }

    /// <summary>
    /// Health may drop below zero, and isDead is only ever set to true. With health 22 and damage
    /// 25, health becomes -3 and the monster counts as dead.
    /// </summary>
    public void TakeDamage(int damage)
    {
        this.health = this.health - damage;
        if (this.health <= 0)
        {
            isDead = true;
        }
    }

    public int GetElementsCount()
    {
        return this.elements.Count;
    }

    /// <summary>
    /// Returns the list itself, so an element added through it skips the count check in AddElement.
    /// </summary>
    public List<Elements> GetElements()
    {
        return elements;
    }
}
