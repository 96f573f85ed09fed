/*
 * End-to-end checks of the game scene driven through Game's text commands: each test starts fresh,
 * plays, and asserts on lines of the printed screen or on statics and transforms read directly.
 * Lines are matched by prefix, such as "player ", "text Name: ", "panel Name" and "music Name
 * state", so the asserts depend on that screen format.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// First throws once the player line is gone, so tests that expect the player's removal check
    /// the whole screen instead.
    /// </summary>
    static string PlayerLine(string screen)
    {
        return screen.Split('\n').First(l => l.StartsWith("player "));
    }

    [Fact]
    public void CountdownHoldsTheGameThenStartsTheMusic()
    {
        Game.Start();
        // Right is held from the countdown on, yet at Go! the player is still at 0, -3; only 1.1 s
        // later is the third figure 5 and the background rising.
        string screen = Game.Do("click Play", "wait 1", "hold right");
        Assert.Contains("text CountDown: 3", screen);
        Assert.Contains("music 321go playing", screen);
        Assert.Contains("text CountDown: 2", Game.Do("wait 1"));
        Assert.Contains("text CountDown: 1", Game.Do("wait 1"));
        screen = Game.Do("wait 1");
        Assert.Contains("text CountDown: Go!", screen);
        Assert.StartsWith("player 0.00 -3.00 0.00", PlayerLine(screen));
        Assert.DoesNotContain("length", screen);
        Assert.Equal(0f, Game.Find("BackGround").transform.position.y);
        screen = Game.Do("wait 1.1");
        Assert.DoesNotContain("CountDown", screen);
        Assert.Contains("music BGM playing", screen);
        Assert.Contains("live length4(Clone) x1", screen);
        Assert.Equal(5f, Game.Number(screen, "player", 3));
        Assert.True(Game.Find("BackGround").transform.position.y > 0f);
    }

    [Fact]
    public void PlayerRunsTurnsJumpsLandsAndDoubleJumpsOnce()
    {
        Game.Play();
        Transform player = Game.Find("Player").transform;
        string screen = Game.Do("hold right");
        Assert.Equal(5f, Game.Number(screen, "player", 3));
        Assert.Contains(" Run", PlayerLine(screen));
        // Facing is read from eulerAngles.y: 0 while running right, 180 after turning left.
        Assert.Equal(0f, player.eulerAngles.y);
        Assert.Equal(-5f, Game.Number(Game.Do("release right", "hold left"), "player", 3));
        Assert.Equal(180f, player.eulerAngles.y);
        // A jump arms the double jump and touching Ground clears it; the next jump's mid-air press
        // gives DoubleJump with the fourth figure between 7 and 8, and a third press is ignored,
        // so that figure drops below 0.
        Game.Do("release left", "press space");
        Assert.True(PlayerController.canDoubleJump);
        screen = Game.Do("wait 1");
        Assert.Contains(" Fall", PlayerLine(screen));
        Assert.True(player.position.y > -3f);
        screen = Game.Do("touch Ground", "wait 0.1");
        Assert.DoesNotContain("Fall", PlayerLine(screen));
        Assert.False(PlayerController.canDoubleJump);
        screen = Game.Do("press space", "wait 1", "press space");
        Assert.Contains(" DoubleJump", PlayerLine(screen));
        Assert.InRange(Game.Number(screen, "player", 4), 7f, 8f);
        screen = Game.Do("wait 1", "press space");
        Assert.True(Game.Number(screen, "player", 4) < 0f);
    }

    [Fact]
    public void PauseStopsTimeAndMusicAndResumesThreeWays()
    {
        string screen = Game.Play();
        string selected = screen.Split('\n').First(l => l.StartsWith("selected "));
        screen = Game.Do("press p");
        Assert.Contains("panel PauseMenu", screen);
        Assert.Contains("music BGM paused", screen);
        // BackGround's y serves as the clock: it must not move during a second of pause, and the
        // button selected before pausing must come back on resume.
        float y = Game.Find("BackGround").transform.position.y;
        Assert.Contains("selected Retry", Game.Do("hover Retry", "wait 1"));
        Assert.Equal(y, Game.Find("BackGround").transform.position.y);
        screen = Game.Do("press p");
        Assert.DoesNotContain("panel PauseMenu", screen);
        Assert.Contains("music BGM playing", screen);
        Assert.Contains(selected, screen);
        Assert.DoesNotContain("panel PauseMenu", Game.Do("press p", "press escape"));
        Assert.DoesNotContain("panel PauseMenu", Game.Do("press p", "click Resume"));
        Assert.EndsWith("\nquit", Game.Do("press p", "click Quit"));
    }

    [Fact]
    public void NoPauseOnceDeadOrWhileFading()
    {
        Game.Play();
        // Moving the player to y -7 kills it, as the game-over test also shows; 1.5 s after Play
        // the fade into the game scene is still running.
        Assert.DoesNotContain("panel PauseMenu", Game.Do("move Player 0 -7", "press p"));
        Game.Start();
        Assert.DoesNotContain("panel PauseMenu", Game.Do("click Play", "wait 1.5", "press p"));
    }

    [Fact]
    public void FloorsPassedRaiseScoreLevelAndSpeedUpToLevelFive()
    {
        Game.Play();
        string screen = Game.Do("touch ScoreTrigger");
        Assert.Contains("text ScoreText: Score: 1", screen);
        Assert.Contains("text LevelText: Level: 1", screen);
        // Score(4) after the first floor makes five floors, giving Level 2 and speed 2.4; twenty
        // more make 25, reaching Level 5 with speed 4.2.
        screen = Game.Score(4);
        Assert.Contains("text LevelText: Level: 2", screen);
        Assert.Contains("text SpeedText: Speed: 2.4", Game.Do("wait 0.1"));
        screen = Game.Score(20);
        Assert.Contains("text ScoreText: Score: 25", screen);
        Assert.Contains("text LevelText: Level: 5", screen);
        Assert.Contains("text SpeedText: Speed: 4.2", screen);
    }

    [Fact]
    public void HealthFollowsHitsAndRegeneratesOneEveryTenSeconds()
    {
        Game.Play();
        string screen = Game.Do("touch Spike");
        Assert.Contains("text HealthText: 4/5", screen);
        // The bar fills in proportion to health: 4 of 5 gives 0.80; each 10.1 s wait then gives
        // back one point, and at 5/5 the HealthReturn panel and text go away.
        Assert.Contains("image HealthBar 0.80", screen);
        Assert.Contains("panel HealthReturnBase", screen);
        screen = Game.Do("wait 5", "leave Spike", "touch Spike");
        Assert.Contains("text HealthText: 3/5", screen);
        Assert.Contains("text HealthReturnText: 9", screen);
        screen = Game.Do("wait 10.1");
        Assert.Contains("text HealthText: 4/5", screen);
        Assert.Contains("panel HealthReturnBase", screen);
        screen = Game.Do("wait 10.1");
        Assert.Contains("text HealthText: 5/5", screen);
        Assert.DoesNotContain("HealthReturn", screen);
    }

    [Fact]
    public void GameOverShowsTheScoreSavesItInTheRankingAndRemovesThePlayer()
    {
        Game.Play(3, 12, 7, 1, 9);
        // Two floors then a fall: the score 2 joins the saved 3, 12, 7, 1 and 9, and the ranking
        // keeps the five best, 12 / 9 / 7 / 3 / 2, dropping 1.
        string screen = Game.Do("touch ScoreTrigger", "wait 1.7", "touch ScoreTrigger", "move Player 0 -7");
        Assert.Contains(" Death", PlayerLine(screen));
        Assert.Contains("panel GameOver", screen);
        Assert.Contains("text EndScore: Score:2", screen);
        Assert.Contains("selected Restart", screen);
        Assert.Contains("music Gameover playing", screen);
        // The player line is still shown 0.9 s after death and gone by 1.1 s.
        Assert.Contains("player ", Game.Do("wait 0.9"));
        Assert.DoesNotContain("player ", Game.Do("wait 0.2"));
        screen = Game.Do("click BackToTitle", "wait 2", "click Ranking");
        Assert.Contains("text RankingText: 12 / 9 / 7 / 3 / 2", screen);
    }

    [Fact]
    public void RestartAfterGameOverStartsAFreshGame()
    {
        Game.Play();
        Game.Score(5);
        // Restart reloads scene 1 with score, level and health back at their starting values.
        string screen = Game.Do("move Player 0 -7", "click Restart", "wait 6");
        Assert.Contains("scene 1", screen);
        Assert.Contains("text ScoreText: Score: 0", screen);
        Assert.Contains("text LevelText: Level: 1", screen);
        Assert.Contains("text HealthText: 5/5", screen);
        Assert.DoesNotContain("GameOver", screen);
    }
}
