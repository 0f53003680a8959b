/*
 * Tests the level mode. The level list shows which levels are locked and how many stars are
 * earned. Playing a level to the end saves its stars and opens the next one, wrong answers remove
 * stars until the level is lost, and a replay never lowers a saved result. SaveLevelOne writes
 * PlayerData into prefs before the scene is opened, so the list and the game start from that
 * progress.
 */
using System.Text.RegularExpressions;
using Xunit;

public class EvolutionTests : PlayerTest
{
    /// <summary>
    /// Escape makes brackets and dots in the text literal, so the count is of exact,
    /// non-overlapping occurrences.
    /// </summary>
    private int Count(string screen, string text)
    {
        return Regex.Matches(screen, Regex.Escape(text)).Count;
    }

    /// <summary>
    /// Saves level 1 as played with the given stars, under the same "PlayerData" key that the
    /// game's saved progress is read from below.
    /// </summary>
    private void SaveLevelOne(int stars)
    {
        PlayerData playerData = new PlayerData();
        playerData.level = 1;
        playerData.addLevelData(new LevelData());
        playerData.getLevelData(1).stars = stars;
        Prefs.Save("PlayerData", playerData);
    }

    [Fact]
    public void LevelListShowsEachLevelLockedAboveTheNextAndGoesBack()
    {
        string screen = Do("ActionGameEvolution");
        Assert.Equal(3, Count(screen, "[ActionSelected]"));
        // 720 / 7 ≈ 102.8571, the stub screen width split seven ways, with square cells.
        Assert.Equal("cells (102.8571, 102.8571)", Shown("LevelsScroll/LevelsList"));
        // The total is 3 levels times 3 stars each.
        Assert.Equal("0/9", Shown("TextStars"));
        Assert.Contains("LevelPrefab/Text: 1\n", screen);
        Assert.Equal(2, Count(screen, "LevelPrefab: (disabled) [ActionSelected]"));
        Assert.Contains("LevelPrefab/Text: 3 #99999933\n", screen);
        // Tapping a disabled level returns a message instead of null, which is why Command is
        // called directly and not through Do.
        Assert.Equal("Nothing to tap: ActionSelected 2", player.Command("ActionSelected 2"));
        Assert.Contains("== MainScene ==", Do("Escape"));
        Assert.Contains("== MainScene ==", Do("ActionGameEvolution", "ActionBack"));

        SaveLevelOne(2);
        screen = Do("ActionGameEvolution");
        Assert.Equal(1, Count(screen, "LevelPrefab: (disabled) [ActionSelected]"));
        Assert.Equal(2, Count(screen, "<star>"));
        Assert.Equal("2/9", Shown("TextStars"));
    }

    [Fact]
    public void PlayingALevelToItsEndSavesItsStarsAndUnlocksTheNext()
    {
        Do("ActionGameEvolution", "ActionSelected 1");
        // Unlike the time trial, nothing ends a level by time: 61 seconds pass without a game
        // over.
        Assert.DoesNotContain("GameOverPanel", Do("wait 61"));
        Assert.Equal("1", Shown("TopPanelLevel/TextLevel"));
        Assert.Equal("0/12", Shown("TopPanelProgress/TextProgress"));
        Assert.Matches("^<flag_(english|romanian)>$", Shown("WordFlag"));
        Assert.Matches("^\\{(noun|verb|adj\\.)\\}$", Shown("TextWordType"));
        int right = RightVariant();
        Do("ActionVariantSelect " + right);
        // The right answer's button is disabled and tinted, with a different colour from the wrong
        // answer's tint checked in the next test.
        Assert.Equal("(disabled) #47B84EFF [ActionVariantSelect " + right + "]", Shown("VariantButton" + right + "/Button"));
        Assert.Equal("1/12", Shown("TopPanelProgress/TextProgress"));
        Assert.Equal("1 known words", Shown("TextKnownWords"));
        Do("wait 1.1");
        // Starts at 1 because one word is already answered; the finish panel must not appear until
        // the twelfth right answer.
        for (int i = 1; i < 12; i++)
        {
            Assert.Null(Shown("GameFinishPanel/Continue"));
            Answer(true);
        }
        Assert.Equal("[ActionGameContinue]", Shown("GameFinishPanel/Continue"));
        PlayerData saved = Prefs.Load<PlayerData>("PlayerData", null);
        Assert.Equal(1, saved.level);
        // No mistakes were made, so the level keeps all 3 stars, and each of its 12 words is now
        // known.
        Assert.Equal(3, saved.getLevelData(1).stars);
        Assert.Equal(12, saved.knownWords.Count);

        string screen = Do("ActionGameContinue");
        Assert.Equal("3/9", Shown("TextStars"));
        Assert.Equal(1, Count(screen, "LevelPrefab: (disabled) [ActionSelected]"));
        Assert.Contains("== GameScene ==", Do("ActionSelected 2"));
        Assert.Equal("2", Shown("TopPanelLevel/TextLevel"));
    }

    [Fact]
    public void AWrongAnswerCostsAStarAndTheThirdEndsTheLevel()
    {
        Do("ActionGameEvolution", "ActionSelected 1");
        // variant % 3 + 1 maps 1 to 2, 2 to 3 and 3 to 1, so it always picks a different button
        // from the right one.
        int wrong = RightVariant() % 3 + 1;
        Do("ActionVariantSelect " + wrong);
        Assert.Equal("(disabled) #FF9999FF [ActionVariantSelect " + wrong + "]", Shown("VariantButton" + wrong + "/Button"));
        // The first mistake takes the rightmost star and does not advance progress; the third
        // mistake reaches Star1.
        Assert.Equal("<star_disabled>", Shown("TopPanelHealth/Star3"));
        Assert.Equal("0/12", Shown("TopPanelProgress/TextProgress"));
        Do("wait 1.1");
        Answer(false);
        Assert.Null(Shown("GameOverPanel/Exit"));
        Answer(false);
        Assert.Equal("<star_disabled>", Shown("TopPanelHealth/Star1"));
        Assert.Equal("[ActionGameExit]", Shown("GameOverPanel/Exit"));
        // A lost level saves no LevelData for that level.
        Assert.Null(Prefs.Load<PlayerData>("PlayerData", new PlayerData()).getLevelData(1));
    }

    [Fact]
    public void ALevelReplayedWithFewerStarsKeepsItsBest()
    {
        SaveLevelOne(3);
        Do("ActionGameEvolution", "ActionSelected 1");
        // A wrong answer does not count toward 12, so 12 right answers are still needed. The
        // replay ends below 3 stars, yet the saved 3 stays.
        Answer(false);
        for (int i = 0; i < 12; i++)
        {
            Answer(true);
        }
        Assert.Equal("[ActionGameContinue]", Shown("GameFinishPanel/Continue"));
        Assert.Equal(3, Prefs.Load<PlayerData>("PlayerData", null).getLevelData(1).stars);
    }
}
