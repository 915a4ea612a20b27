/*
 * Adds single components to empty objects and steps the player's clock, frames and touches by
 * hand. It checks the level clock's medal callbacks, the thousands separator on a Text, and the
 * camera pan bounded by the map edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that stand alone: the level clock, the thousands separator and the camera pan.</summary>
public class SmallPartsTests : GameTest
{
    /// <summary>
    /// Each of the four digits and its backup gets its own named rect, so the clock has every field
    /// it draws into.
    /// </summary>
    GameTimeManager Clock()
    {
        GameTimeManager clock = Add<GameTimeManager>("Clock");
        clock.FirstDigit = Rect("D1"); clock.FirstDigit_BackUp = Rect("D1b");
        clock.SecondDigit = Rect("D2"); clock.SecondDigit_backUp = Rect("D2b");
        clock.ThirdDigit = Rect("D3"); clock.ThirdDigit_backUp = Rect("D3b");
        clock.FourDigit = Rect("D4"); clock.FourDigit_backUp = Rect("D4b");
        return clock;
    }

    [Fact]
    public void ClockHandsOutTheMedalBandsInOrderAtTheirSecond()
    {
        GameTimeManager clock = Clock();
        clock.SetGoldenTime(2);
        clock.SetSilverTime(4);
        clock.SetBronzeTime(65);
        var fired = new List<string>();
        // The callbacks are static, so each one records the clock's reading at the moment it
        // fires.
        GameTimeManager.GoldTimeFinished = () => fired.Add("gold " + clock.GetCurrentTime());
        GameTimeManager.SilverTimeFinished = () => fired.Add("silver " + clock.GetCurrentTime());
        GameTimeManager.BronzeTimeFinsished = () => fired.Add("bronze " + clock.GetCurrentTime());

        // After 3.1 seconds only gold, at 2, has fired. Silver at 4 and bronze at 65 fire within
        // the next 63 seconds, and 65 seconds reads "1 : 5" as minutes and seconds (60 + 5).
        Player.Run(3.1f);
        Assert.Equal(new[] { "gold 0 : 2" }, fired);
        Player.Run(63f);
        Assert.Equal(new[] { "gold 0 : 2", "silver 0 : 4", "bronze 1 : 5" }, fired);
        NoErrors();
    }

    [Fact]
    public void SeparatorGroupsThousandsAndLeavesOtherTextAlone()
    {
        Text label = Add<Text>("Coins");
        label.gameObject.AddComponent<_3DigitSeperator>();
        label.text = "1234567";
        Player.Frame();
        Player.Frame();
        // 1234567 is grouped from the right into 1, 234 and 567, joined by " , ".
        Assert.Equal("1 , 234 , 567", label.text);
        label.text = "12a4";
        Player.Run(1.1f);
        // Text containing a letter is left as it is, and 999 is too short for a separator.
        Assert.Equal("12a4", label.text);
        Assert.Equal("999", _3DigitSeperator.ToFormattedThousands2("999"));
    }

    [Fact]
    public void CameraPansWithTheFingerAndStopsAtTheMapEdge()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.gameObject.AddComponent<CameraMove>();
        CameraMove.camHalfWidth = 10;
        CameraMove.camHalfHeight = 5;
        Player.Frame();
        Player.TouchScreen(TouchPhase.Began, Vector2.zero);
        Player.Frame();
        // Two hundred drags of −30 would carry the camera far past the edge. The final x above 6,
        // with x + 10 below 17.8, shows the pan was clamped.
        for (int i = 0; i < 200; i++)
        {
            Player.TouchScreen(TouchPhase.Moved, new Vector2(-30, 0));
            Player.Frame();
        }
        float x = camera.transform.position.x;
        Assert.True(x > 6 && x + 10 < 17.8f, "camera stopped at " + x);
        // An upward drag of 60 moves the camera to a negative y.
        Player.TouchScreen(TouchPhase.Moved, new Vector2(0, 60));
        Player.Frame();
        Assert.True(camera.transform.position.y < 0);
    }
}
