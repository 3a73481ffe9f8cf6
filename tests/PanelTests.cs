/*
 * Checks the save-me countdown panel and the free-mode finish trigger against a fresh rule. The
 * constructor runs before each test. It builds the panel with its Widget and UiAnimation and opens
 * it with a price of 1000 and a callback that sets over. Tests then advance the clock with Frames
 * and check the time scale, the shown countdown, the coin balance and whether the callback fired.
 */
using BRAVONIA.UI;
using eeGames.Widget;
using UnityEngine;
using Xunit;

public class PanelTests : World
{
    CarParkGameRule rule;
    SaveMePanel panel;
    /// <summary>
    /// Set only by the SetWaitSaveMe callback, so true means the countdown ended the round.
    /// </summary>
    bool over;

    public PanelTests()
    {
        rule = Rule();
        panel = Make<SaveMePanel>(null, p =>
        {
            p.gameObject.AddComponent<Widget>().WidgetName = WidgetName.SaveMePanel;
            p.uiAnimation = Make<UiAnimation>(p);
        });
        panel.SetWaitSaveMe(1000, () => over = true);
    }

    [Fact]
    public void SaveMeFreezesTimeCountsDownAndBuyingPutsTheVehicleBack()
    {
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1000", panel.coinPriceText.text);
        Assert.Equal("5", panel.timeText.text);
        // Five 0.1 s frames move the display from 5 to 4, even though the time scale is 0.
        Frames(5);
        Assert.Equal("4", panel.timeText.text);
        rule.RecordPos(Child(null, "RestartPoint").transform);
        rule.userCar.transform.position = new Vector3(50, 0, 50);
        panel.OnCashBuy();
        // The shipped data starts at 1000 coins, so paying the 1000 price leaves nothing.
        Assert.Equal(0, Main.Sington().GetUserData().money);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Vector3.zero, rule.userCar.transform.position);
        // Six more seconds pass without the cancelled countdown firing.
        Frames(60);
        Assert.False(over);
    }

    [Fact]
    public void ShortOfCoinsTheCountdownRunsOutAndEndsTheRound()
    {
        // One coin short, so the purchase is refused and nothing is taken.
        Main.Sington().GetUserData().money = 999;
        panel.OnCashBuy();
        Assert.Equal(999, Main.Sington().GetUserData().money);
        // At 4.5 s the panel is still open; by 5.5 s the five-second countdown has ended the
        // round.
        Frames(45);
        Assert.True(panel.gameObject.activeSelf);
        Assert.False(over);
        Frames(10);
        Assert.True(over);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void APausedPanelDoesNotEndTheRound()
    {
        Frames(5);
        panel.Pause();
        // Pausing stops both the animation and the countdown, so the round never ends.
        Frames(60);
        Assert.False(panel.uiAnimation.doPlay);
        Assert.False(over);
        Assert.True(panel.gameObject.activeSelf);
    }

    [Fact]
    public void FreeModeFinishShowsTheRewardOnceThenTheResult()
    {
        FreeModeEndRewardPanelW reward = Make<FreeModeEndRewardPanelW>(null, w =>
        {
            w.WidgetName = WidgetName.FreeModeEndReewardPanel;
            w.uiAnimation = Make<UiAnimation>(w, a => a.playTime = 1);
        });
        reward.gameObject.SetActive(false);
        Widget result = Make<Widget>(null, w => w.WidgetName = WidgetName.ResultPanel);
        result.gameObject.SetActive(false);
        FreeModeSucceedTrigger trigger = Make<FreeModeSucceedTrigger>(null, t => t.triggerLayer = LayerMask.GetMask("Default"));
        Time.timeScale = 1;
        Enter(trigger, Cube(rule.userCar));
        Assert.True(reward.gameObject.activeSelf);
        Assert.False(result.gameObject.activeSelf);
        // Twelve 0.1 s frames pass the reward's one-second playTime, after which the result opens
        // and time freezes.
        Frames(12);
        Assert.True(result.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        reward.gameObject.SetActive(false);
        // The reward is hidden by hand, and it must not reopen on a second finish.
        Enter(trigger, Cube(rule.userCar));
        Assert.False(reward.gameObject.activeSelf);
    }
}
