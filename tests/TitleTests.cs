using Xunit;

public class TitleTests
{
    [Fact]
    public void PlayFadesOutLoadsTheGameAndFadesBackIn()
    {
        Game.Start();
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
