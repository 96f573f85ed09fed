/*
 * Checks of the title screen: button selection, the how-to-play pages, the ranking, exit, music,
 * and the fade into the game scene.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void HoverSelectsAButtonAndAClearedSelectionComesBack()
    {
        Assert.Contains("selected Play", Game.Start());
        Assert.Contains("selected Ranking", Game.Do("hover Ranking"));
        // A bare click clears the selection; Ranking must be selected again afterwards.
        Assert.Contains("selected Ranking", Game.Do("click"));
    }

    [Fact]
    public void HowToPlayOpensTurnsThePageAndClosesBackToItsButton()
    {
        Game.Start();
        string screen = Game.Do("click HowToPlay");
        Assert.Contains("panel HowToPlay1", screen);
        // Opening HowToPlay leaves nothing selected; enter turns to page 2 and escape closes back
        // to the HowToPlay button.
        Assert.Contains("selected none", screen);
        screen = Game.Do("press enter");
        Assert.Contains("panel HowToPlay2", screen);
        Assert.DoesNotContain("panel HowToPlay1", screen);
        screen = Game.Do("press escape");
        Assert.DoesNotContain("panel HowToPlay", screen);
        Assert.Contains("selected HowToPlay", screen);
    }

    [Fact]
    public void RankingShowsTheFiveBestSavedScoresBestFirst()
    {
        Game.Start(3, 12, 7, 1, 9);
        string screen = Game.Do("click Ranking");
        Assert.Contains("panel Ranking", screen);
        Assert.Contains("text RankingText: 12 / 9 / 7 / 3 / 1", screen);
        Assert.DoesNotContain("panel Ranking", Game.Do("press escape"));
    }

    [Fact]
    public void ExitQuits()
    {
        Game.Start();
        Assert.EndsWith("\nquit", Game.Do("click Exit"));
    }

    [Fact]
    public void TitleMusicPlays()
    {
        Assert.Contains("music BGM playing", Game.Start());
    }

    [Fact]
    public void PlayFadesOutLoadsTheGameAndFadesBackIn()
    {
        Game.Start();
        // A second click 0.5 s into the fade neither restarts it nor loads early: still scene 0
        // with fade near half, scene 1 by 1 s, and faded back in to 0 by 2 s.
        string screen = Game.Do("click Play", "wait 0.5", "click Play");
        Assert.Contains("scene 0", screen);
        Assert.InRange(Game.Number(screen, "fade"), 0.4f, 0.7f);
        screen = Game.Do("wait 0.5");
        Assert.Contains("scene 1", screen);
        Assert.InRange(Game.Number(screen, "fade"), 0.8f, 1f);
        screen = Game.Do("wait 1");
        Assert.Contains("scene 1", screen);
        Assert.Contains("fade 0.00", screen);
    }
}
