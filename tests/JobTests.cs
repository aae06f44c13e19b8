/*
 * Drives the game's scenes through Play.Load, Play.Click, Play.Run and Play.RunUntil, then checks
 * the GameMaster statics, the loaded level name and the objects found in the scene. Players builds
 * two players with three demons each under the shared config, so tests that begin mid-game can
 * skip the earlier scenes. Active, Parts and Shows read back a player's active demon, the parts
 * shown for it and an image's sprite name. Tests that need players set them afresh before loading
 * a level, because the statics carry over from one test to the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the levels that play/ builds and the clicks that its input lines give.
public class JobTests
{
    /// <summary>
    /// Read once from the test output folder; Players hands it to GameMaster, and
    /// DemonsAreBuiltInTurns parses it to compute the expected stats.
    /// </summary>
    private static readonly string config = File.ReadAllText(AppContext.BaseDirectory + "ExternalData/config.json");

    // Ann and Bob, demon d of player p having three elements in a row from element p + d
    private static void Players(int activePlayer)
    {
        GameMaster.configData = config;
        GameMaster.SetPlayersInList("Ann", "Bob");
        for (int p = 0; p < 2; p++)
        {
            for (int d = 0; d < 3; d++)
            {
                var monster = new Monster(GameMaster.players[p]);
                for (int i = 0; i < 3; i++)
                {
                    // Element index (p + d + i) % 4, so player 1's demon 2 gets indices 3, 0, 1.
                    monster.AddElement((Elements)((p + d + i) % 4));
                }
                GameMaster.players[p].AddMonster(monster);
            }
        }
        GameMaster.activePlayer = activePlayer;
        // State is true exactly when player 1 is active, the same relation that
        // CoinTossDecidesWhoStarts asserts after a toss.
        GameMaster.state = activePlayer == 1;
    }

    private static Monster Active(int player)
    {
        return GameMaster.players[player].GetMonsters()[GameMaster.players[player].GetActiveMonster()];
    }

    // the names of the parts in a player's container, and those of a demon's parts
    private static string[] Parts(int player)
    {
        // Child names of the player's MonsterContainer, in child order.
        return GameObject.Find("MonsterContainer" + player).transform.Cast<Transform>().Select(part => part.gameObject.name).ToArray();
    }

    private static string[] Parts(Monster monster)
    {
        // Enum name plus position, so fire, fire, water gives FIRE0, FIRE1, WATER2; equality with
        // the container's list means the shown parts match the demon's elements in order.
        return monster.GetElements().Select((element, i) => element.ToString() + i).ToArray();
    }

    private static string Shows(string image)
    {
        return GameObject.Find(image).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void MenuStartsTheGameAndExitQuits()
    {
        Play.Load("menu");
        Assert.True(Play.Click("StartButton"));
        Assert.Equal("playerScreen", Application.loadedLevelName);
        Play.Load("menu");
        Assert.True(Play.Click("ExitButton"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void NamesAreSetAndAnEmptyOneGetsItsDefault()
    {
        Play.Load("playerScreen");
        Play.Click("SetPlayers Ann");
        Assert.Equal(new[] { "Ann", "Player #2" }, GameMaster.players.Select(player => player.GetName()));
        Assert.Equal("coinToss", Application.loadedLevelName);
    }

    [Fact]
    public void CoinTossDecidesWhoStarts()
    {
        // tossed until each player has started from a state that the toss had to change
        var starters = new System.Collections.Generic.HashSet<int>();
        // A toss only counts when it flipped the preset state, since a toss that left the state
        // unchanged proves nothing; fifty tries bound the loop if one player never turns up.
        for (int toss = 0; toss < 50 && starters.Count < 2; toss++)
        {
            Players(0);
            // Alternates the preset state so that both starting values get tried.
            bool state = toss % 2 == 0;
            GameMaster.state = state;
            Play.Load("coinToss");
            Play.Click("SetActivePlayer");
            Assert.Equal(GameMaster.activePlayer == 1, GameMaster.state);
            Assert.Equal("createDemon", Application.loadedLevelName);
            if (GameMaster.state != state)
            {
                starters.Add(GameMaster.activePlayer);
            }
        }
        Assert.Equal(2, starters.Count);
    }

    [Fact]
    public void DemonsAreBuiltInTurns()
    {
        GameMaster.SetPlayersInList("Ann", "Bob");
        GameMaster.activePlayer = 1;
        GameMaster.state = true;
        Play.Load("createDemon");
        string[] elements = { "fire", "earth", "air", "water" };
        string[] icons = { "IconFlame", "IconStone", "IconAir", "IconWater" };
        // the toss's winner, the other, the other, the winner, the winner, the other
        int[] owners = { 1, 0, 0, 1, 1, 0 };
        for (int d = 0; d < 6; d++)
        {
            Assert.Equal("createDemon", Application.loadedLevelName);
            for (int i = 0; i < 2; i++)
            {
                // Demon d takes elements d, d + 1 and d + 2 modulo 4; each of the first two clicks
                // fills the matching slot with its icon.
                Play.Click("ElementClick " + elements[(d + i) % 4]);
                Assert.Equal(icons[(d + i) % 4], Shows("element" + i));
            }
            Play.Click("ElementClick " + elements[(d + 2) % 4]);
            // After the third click the slots reset to knobs, except after the sixth demon, when
            // the level moves on to selectDemon.
            if (d < 5)
            {
                Assert.Equal(new[] { "knob", "knob", "knob" }, new[] { Shows("element0"), Shows("element1"), Shows("element2") });
            }
        }
        Assert.Equal("selectDemon", Application.loadedLevelName);
        for (int p = 0; p < 2; p++)
        {
            // For player 1 this is demons 0, 3 and 4, for example "fire earth air" for demon 0,
            // since the enum names follow the click order.
            var built = Enumerable.Range(0, 6).Where(d => owners[d] == p).Select(d => string.Join(" ", Enumerable.Range(d, 3).Select(i => (Elements)(i % 4))));
            Assert.Equal(built, GameMaster.players[p].GetMonsters().Select(monster => string.Join(" ", monster.GetElements())));
        }
        var json = JsonDocument.Parse(config).RootElement;
        // A stat is the basic value plus factor times the sum of the fire, earth and air values,
        // which are the elements of player 1's first demon; health uses defense with factor 3, the
        // other stats factor 2.
        Func<string, int, int> stat = (name, factor) => json.GetProperty("basics").GetProperty(name).GetInt32()
            + factor * new[] { "fire", "earth", "air" }.Sum(element => json.GetProperty("elements").GetProperty(element).GetProperty(name).GetInt32());
        var demon = GameMaster.players[1].GetMonsters()[0];
        Assert.Equal(new[] { stat("defense", 3), stat("attack", 2), stat("dexterity", 2), stat("luck", 2) },
            new[] { demon.GetHealth(), demon.GetAttack(), demon.GetDexterity(), demon.GetLuck() });
    }

    [Fact]
    public void EachPlayerPicksAFirstDemonInTurn()
    {
        Players(1);
        Play.Load("selectDemon");
        var panels = new[] { LoadPortraits.select1, LoadPortraits.select2 };
        Assert.Equal(new[] { "Ann", "Bob" }, panels.Select(panel => panel.transform.GetChild(0).GetComponent<Text>().text));
        // pd4 is Bob's third demon
        Assert.Equal(new[] { "PortraitFire", "PortraitStone", "PortraitAir", "PortraitWater", "PortraitAir", "PortraitStone" },
            panels.SelectMany(panel => panel.transform.Cast<Transform>().Skip(1).Select(pd => pd.GetComponent<Image>().sprite.name)));
        // Player 1 is active, so only the second panel is shown at first.
        Assert.Equal(new[] { false, true }, panels.Select(panel => panel.active));
        Assert.True(Play.Click("ChooseInitialMonster 2"));
        // Only the clicking player's active demon changes, and the turn passes to the other panel.
        Assert.Equal(new[] { 0, 2 }, GameMaster.players.Select(player => player.GetActiveMonster()));
        Assert.Equal(new[] { true, false }, panels.Select(panel => panel.active));
        Assert.True(Play.Click("ChooseInitialMonster 1"));
        Assert.Equal("battleScreen", Application.loadedLevelName);
        Assert.Equal(new[] { 1, 2 }, GameMaster.players.Select(player => player.GetActiveMonster()));
    }

    [Fact]
    public void AFallenDemonIsReplacedFromTheOverlay()
    {
        Players(0);
        Play.Load("battleScreen");
        Assert.Equal(Parts(Active(0)), Parts(0));
        Assert.Equal(Parts(Active(1)), Parts(1));
        // Fights until either active demon dies; RunUntil returns false if that never happens.
        Assert.True(Play.RunUntil(() => Active(0).GetIsDead() || Active(1).GetIsDead()));
        int loser = Active(0).GetIsDead() ? 0 : 1;
        // A few frames let the selection overlay appear for the loser.
        Play.Run(3);
        Assert.True(GameObject.Find("selectOverlay" + loser).GetComponent<Canvas>().enabled);
        Assert.False(GameObject.Find("selectOverlay" + loser + "/demon" + loser + "1").GetComponent<Button>().interactable);
        // Clicking index 0 is rejected while index 2 is accepted and becomes the loser's active
        // demon.
        Assert.False(Play.Click("BattleChangeClick 0"));
        Assert.True(Play.Click("BattleChangeClick 2"));
        Assert.Equal(2, GameMaster.players[loser].GetActiveMonster());
        Assert.Equal(Parts(Active(loser)), Parts(loser));
        int health = Active(0).GetHealth() + Active(1).GetHealth();
        // A change in the summed health shows that fighting resumed with the new demon.
        Assert.True(Play.RunUntil(() => Active(0).GetHealth() + Active(1).GetHealth() != health));
    }

    [Fact]
    public void TheThirdFallenDemonEndsTheGame()
    {
        Players(0);
        foreach (var player in GameMaster.players)
        {
            // Damage of 1000 kills demons 0 and 1 of each player, so the next death ends the game.
            player.GetMonsters()[0].TakeDamage(1000);
            player.GetMonsters()[1].TakeDamage(1000);
            player.SetActiveMonster(2);
        }
        Play.Load("battleScreen");
        Assert.True(Play.RunUntil(() => Application.loadedLevelName == "endScreen"));
        // Single throws unless exactly one player has fewer than three dead demons.
        var winner = GameMaster.players.Single(player => player.GetDeadMonsters() < 3);
        Assert.Equal(winner.GetName() + " has won!", GameObject.Find("Canvas/Titel").GetComponent<Text>().text);
    }

    [Fact]
    public void BirdsFlyOverTheBattleMapAndGo()
    {
        Players(0);
        Play.Load("battleScreen");
        Assert.NotNull(GameObject.Find("airworld"));
        var bird = GameObject.Find("bird");
        float z = bird.transform.position.z;
        Play.Run(1);
        // After one frame the bird has moved forward along z.
        Assert.True(bird.transform.position.z > z);
        Play.Run(25);
        // After 25 more frames the bird is no longer among the scene's root objects.
        Assert.DoesNotContain(bird, Engine.roots);
    }
}
