/*
 * Tests the time trial, practice mode, pausing and the back key. A time trial runs on a timer that
 * right answers extend and ends when the timer reaches 0 or every word is answered. Practice
 * counts every answer and finishes after its 12 words. Escape closes or opens panels in a round
 * and leads back to the menu from the others.
 */
using Xunit;

public class RoundTests : PlayerTest
{
    [Fact]
    public void TimeTrialCountsRightAnswersAddsTimeAndEndsWhenTheTimerRunsOut()
    {
        string screen = Do("ActionGameTimeTrial");
        Assert.Contains("DictioButton1/TopText: English\nDictioButton1/BottomText: Romanian\n", screen);
        Assert.Contains("DictioButton2/TopText: Romanian\nDictioButton2/BottomText: English\n", screen);
        Do("ActionSelected 1");
        // The first dictionary button is English to Romanian, so the word is English and no flag
        // is shown.
        Assert.Equal("60", Shown("TopPanelTimer/TextTimer"));
        Assert.Equal("0", Shown("TopPanelStars/TextStars"));
        Assert.Null(Shown("WordFlag"));
        string english = Shown("TextWord");
        Assert.Contains(Words(), word => word.word == english);
        Answer(true);
        Assert.Equal("1", Shown("TopPanelStars/TextStars"));
        Assert.Equal("62", Shown("TopPanelTimer/TextTimer"));
        Answer(false);
        Assert.Equal("1", Shown("TopPanelStars/TextStars"));
        // Running the timer down to 0 ends the round with the game over panel.
        Do("wait 62");
        Assert.Equal("0", Shown("TopPanelTimer/TextTimer"));
        Assert.Equal("[ActionGameExit]", Shown("GameOverPanel/Exit"));
    }

    [Fact]
    public void TheTimeBonusStopsAt120AndAllWordsRightFinishTheTrial()
    {
        // 36 right answers go through every word in the database, which finishes the trial.
        Do("ActionGameTimeTrial", "ActionSelected 2");
        int most = 0;
        for (int i = 0; i < 36; i++)
        {
            Answer(true);
            most = System.Math.Max(most, int.Parse(Shown("TopPanelTimer/TextTimer")));
        }
        // Shown once a second, after the second is taken: 120 at the most, then 119.
        Assert.Equal(119, most);
        // A finished trial no longer counts down into a game over.
        Assert.DoesNotContain("GameOverPanel", Do("wait 121"));
        Assert.Contains("== MainScene ==", Do("ActionGameContinue"));
    }

    [Fact]
    public void PracticeCountsEveryAnswerAndFinishesAfterTheLast()
    {
        string screen = Do("ActionGamePractice", "ActionSelected 2");
        Assert.Contains("PracticePrefab/TextType: Noun\nListPanel/PracticePrefab/TextWords: 12 words\n", screen);
        Assert.Contains("PracticePrefab/TextType: Verb\n", screen);
        Assert.Contains("PracticePrefab/TextType: Adjective\n", screen);
        // The second direction with the second type gives Romanian verbs to translate into English
        // "to" forms.
        Do("ActionSelected 2");
        Assert.Equal("0/12", Shown("TopPanelGramar/Text"));
        Assert.StartsWith("a ", Shown("TextWord"));
        Assert.StartsWith("to ", Shown("VariantButton1/Button/Text"));
        Assert.Equal("{verb}", Shown("TextWordType"));
        Assert.Null(Shown("TextKnownWords"));
        Assert.DoesNotContain("GameOverPanel", Do("wait 61"));
        // A wrong answer still moves practice progress on, from 0/12 to 1/12.
        Answer(false);
        Assert.Equal("1/12", Shown("TopPanelGramar/Text"));
        for (int i = 1; i < 12; i++)
        {
            Answer(true);
        }
        Assert.Equal("12/12", Shown("TopPanelGramar/Text"));
        // Continuing after practice returns to the practice scene, not the menu.
        Assert.Contains("== GamePracticeScene ==", Do("ActionGameContinue"));
    }

    [Fact]
    public void PauseStopsTheTimerAndTheBackKeyLeavesEachScreen()
    {
        // Five seconds pass while paused without the timer moving, and by then prefs.json exists
        // in prefsFolder.
        Do("ActionGameTimeTrial", "ActionSelected 1", "ActionGamePaused", "wait 5");
        Assert.Equal("60", Shown("TopPanelTimer/TextTimer"));
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(prefsFolder, "prefs.json")));
        Do("ActionGameResumed", "wait 2.1");
        Assert.Null(Shown("GamePausePanel/Resume"));
        Assert.Equal("58", Shown("TopPanelTimer/TextTimer"));
        // Escape during a round opens the pause panel and a second Escape closes it.
        Do("Escape");
        Assert.Equal("[ActionGameResumed]", Shown("GamePausePanel/Resume"));
        Do("Escape");
        Assert.Null(Shown("GamePausePanel/Resume"));
        // Restarting sets the timer back to 60, so 1.1 seconds later it shows 59.
        Do("Escape", "ActionGameRestart", "wait 1.1");
        Assert.Equal("59", Shown("TopPanelTimer/TextTimer"));
        Do("Escape", "ActionGameOver");
        Assert.Equal("[ActionGameRestart]", Shown("GameOverPanel/Restart"));
        Assert.Contains("== MainScene ==", Do("Escape"));
        Assert.Contains("== MainScene ==", Do("ActionGameTimeTrial", "ActionSelected 1", "Escape", "ActionGameExit"));
        Assert.Contains("== MainScene ==", Do("ActionGameTimeTrial", "Escape"));
        Assert.Contains("== MainScene ==", Do("ActionGamePractice", "ActionSelected 1", "Escape"));
    }
}
