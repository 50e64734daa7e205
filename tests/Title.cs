/*
 * Presses start on the title screen and checks its timeline. The music fades and the screen
 * obscures first, the disclaimer triggers fire at three seconds, and main loads at eight. The
 * waits add up, so each check is at the sum of the waits before it.
 */
using UnityEngine;
using Xunit;

public class Title : Play
{
    [Fact]
    public void StartFadesTheMusicShowsTheDisclaimerAtThreeSecondsAndLoadsMainAtEight()
    {
        start title = Find<start>("start");
        Do("press start", "wait 1.5");
        // At 1.5 s the music volume is about half.
        Assert.InRange(title.music.volume, 0.45f, 0.55f);
        Assert.Contains("[screen] obscure", shown.ToString());

        Do("wait 1.4");
        Assert.DoesNotContain("disclaimer", shown.ToString());
        // At exactly 3.0 s the volume reaches 0 and the three disclaimer triggers print in order.
        Do("wait 0.1");
        Assert.Equal(0, title.music.volume);
        Assert.Contains("[t1] disclaimer\n[t2] disclaimer\n[headphones] disclaimer", shown.ToString().Replace("\r", ""));

        // At 7.9 s the title scene is still loaded, and at 8.0 s main replaces it.
        Do("wait 4.9");
        Assert.Equal("title", Engine.scene);
        Do("wait 0.1");
        Assert.Equal("main", Engine.scene);
        Assert.NotNull(GameObject.Find("detective"));
    }
}
