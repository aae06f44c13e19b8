/*
 * Checks the stat formula, death at zero health and the count of dead demons on demons built in
 * code, with no scene loaded.
 */
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    // a demon of fire, fire and water, under a config whose values tell the elements apart
    private static Monster Demon()
    {
        // Water's values are ten times fire's, so each sum in the assertions shows how many of
        // each element were counted.
        GameMaster.configData = "{\"elements\": {\"fire\": {\"attack\": 1, \"defense\": 2, \"dexterity\": 3, \"luck\": 4},"
            + " \"water\": {\"attack\": 10, \"defense\": 20, \"dexterity\": 30, \"luck\": 40}},"
            + " \"basics\": {\"attack\": 5, \"defense\": 6, \"dexterity\": 7, \"luck\": 8}}";
        var monster = new Monster(new Player("Ann"));
        monster.AddElement(Elements.FIRE);
        monster.AddElement(Elements.FIRE);
        monster.AddElement(Elements.WATER);
        return monster;
    }

    [Fact]
    public void StatsAreTheBasicsPlusTheElementsValues()
    {
        var monster = Demon();
        // Defense sums to 2 + 2 + 20 = 24 over the three elements and is tripled for health; the
        // other stats double their sums of 12, 36 and 48.
        Assert.Equal(6 + 3 * 24, monster.GetHealth());
        Assert.Equal(5 + 2 * 12, monster.GetAttack());
        Assert.Equal(7 + 2 * 36, monster.GetDexterity());
        Assert.Equal(8 + 2 * 48, monster.GetLuck());
    }

    [Fact]
    public void DamageKillsAtZeroHealth()
    {
        var monster = Demon();
        // One point below the health leaves the demon alive, and the last point kills it, so death
        // comes at zero and not below.
        monster.TakeDamage(monster.GetHealth() - 1);
        Assert.False(monster.GetIsDead());
        monster.TakeDamage(1);
        Assert.True(monster.GetIsDead());
    }

    [Fact]
    public void DeadMonstersAreCountedAnewEachTime()
    {
        var player = new Player("Ann");
        for (int i = 0; i < 3; i++)
        {
            player.AddMonster(Demon());
        }
        player.GetMonsters()[0].TakeDamage(1000);
        player.GetMonsters()[2].TakeDamage(1000);
        Assert.Equal(2, player.GetDeadMonsters());
        // A second call gives the same 2, so the count is recomputed from the demons and not added
        // up across calls.
        Assert.Equal(2, player.GetDeadMonsters());
    }
}
