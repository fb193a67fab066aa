/*
 * Checks the merge rules, the input lock while cells move, the high-mark panel, the ad failure
 * paths, the back-key branches, the sound flags, when the upgrade pop-up steps in, and the JSON
 * helpers' null results. It uses the same GameTest helpers as the job facts. Each fact brings the
 * game to a scene, drives it with Run and Shoot, and asserts on the log text and the live objects.
 */
using PolyXXJSON;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Three_equal_cells_make_x4_and_a_cell_moved_up_into_a_gap_merges_again()
    {
        ToPlay();
        // A 4 on each side of column 1 and then a 4 between them: three equal cells make 4 × 4 =
        // 16 in column 1 and leave column 0 empty.
        Shoot(0, 4);
        Shoot(2, 4);
        Shoot(1, 4);
        Assert.Equal(new[] { 16 }, Column(1));
        Assert.Empty(Column(0));
        // The last 4, shot under column 3's 2, meets column 4's cells; the score rises by 8 and
        // then 32, giving 16 + 8 + 32 = 56, with 32 left in column 4 and 2 in column 3.
        Shoot(4, 8);
        Shoot(4, 4);
        Shoot(4, 8);
        Shoot(3, 2);
        Shoot(3, 4, 2);
        Assert.Equal(new[] { 32 }, Column(4));
        Assert.Equal(new[] { 2 }, Column(3));
        Assert.Equal("56", TextOf("Score"));
    }

    [Fact]
    public void Five_equal_cells_make_x8()
    {
        ToPlay();
        foreach (int value in new[] { 8, 4, 8, 16 }) Shoot(1, value);
        Shoot(2, 2);
        Shoot(2, 8);
        Shoot(0, 2);
        // A board where the two lowest cells of column 1 are both 8.
        for (int i = 0; i < InputController.Instance.blockCell.childCount; i++)
        {
            Cell cell = InputController.Instance.blockCell.GetChild(i).GetComponent<Cell>();
            // idCell is set directly, with no shot and no log line, to build that board.
            if (cell.posX == 1 && cell.posY == 4) cell.idCell = 8;
        }
        // Five 8s make 8 × 8 = 64, and the log must also contain the "error: vlon" line that this
        // branch writes.
        string shown = Shoot(0, 4, 2.5f);
        Assert.Equal(new[] { 64 }, Column(1));
        Assert.Contains("error: vlon", shown);
    }

    [Fact]
    public void No_shot_is_taken_while_a_cell_flies_or_cells_merge()
    {
        ToPlay();
        // Clicks on Column1 shortly after a shot, while it flies and while cells merge, are
        // dropped, so column 1 stays empty; the two 2s still merge to 4 in column 0.
        Shoot(0, 2, 0.05f);
        Run("click Column1", "wait 1.5");
        Assert.Empty(Column(1));
        Shoot(0, 2, 0.35f);
        Run("click Column1", "wait 1.5");
        Assert.Empty(Column(1));
        Assert.Equal(new[] { 4 }, Column(0));
    }

    [Fact]
    public void A_tile_above_the_best_mark_stops_time_on_the_congratulation_panel_until_OK()
    {
        ToPlay();
        // 2048 + 2048 = 4096 passes the stored max of 2047, so time freezes, the panel appears and
        // 4096 is saved as the new max; OK sets timeScale back to 1.
        Shoot(0, 2048);
        Shoot(0, 2048, 2.5f);
        Assert.True(Active("Congratulation"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("YOU GOT A 4096", TextOf("CongratulationText"));
        Assert.Equal(4096, PlayerPrefs.GetInt("max"));
        Run("click OK");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Congratulation"));
    }

    [Fact]
    public void Countdown_end_shows_an_interstitial_then_the_end_panel_with_its_settings_and_a_gift_tap_shows_an_interstitial()
    {
        ToPlay();
        StackToEnd(0);
        // When the countdown ends, an interstitial plays before the end panel, whose score matches
        // the game score.
        Assert.Contains("[ad] interstitial", Run("wait 2.5"));
        Assert.True(Active("EndPanel"));
        Assert.Equal(TextOf("Score"), TextOf("EndScore"));
        Run("click Settings");
        // The end panel's settings pause the game track, not the menu track.
        Assert.Contains("[sound] GameController: pause game music", Run("click Music"));
        Assert.Equal("music off", GameObject.Find("Music").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Polls in half-second steps, for up to 50 seconds, until a gift appears; on the end panel
        // a tap on it shows an interstitial, not a rewarded video.
        for (int i = 0; i < 100 && !Active("Gift(Clone)"); i++) Run("wait 0.5");
        string tapped = Run("click Gift(Clone)");
        Assert.Contains("[ad] interstitial", tapped);
        Assert.DoesNotContain("rewarded", tapped);
    }

    [Fact]
    public void A_video_closed_without_the_reward_ends_the_game()
    {
        ToPlay();
        StackToEnd(0);
        // The network closes the video without reporting the reward.
        Polymer.UPSDK.UPRewardDidGivenCallback = null;
        // With no reward reported, Yes leads to the end panel.
        Run("click Yes", "wait 0.5");
        Assert.True(Active("EndPanel"));
    }

    [Fact]
    public void Yes_without_a_ready_video_shows_please_wait_and_retries_until_one_is_ready()
    {
        ToPlay();
        StackToEnd(0);
        // A gift's video has just used up the loaded one.
        GoogleMobileAdsDemoScript.Instance.ShowRewardBasedVideo(ScoreController.Instance.destroyGift);
        // With no video loaded, Yes shows PleaseWait; within 1.2 seconds it is gone along with
        // both panels, as the retry gets a video.
        Run("click Yes");
        Assert.True(Active("PleaseWait"));
        Run("wait 1.2");
        Assert.False(Active("PleaseWait"));
        Assert.False(Active("ContinuePanel"));
        Assert.False(Active("EndPanel"));
    }

    [Fact]
    public void Back_key_closes_the_menu_rate_panel_says_No_on_the_continue_panel_goes_home_from_the_end_panel_and_two_quick_presses_quit_after_an_interstitial()
    {
        ToMenu();
        // Back closes the menu's rate panel and stays in the menu.
        Run("click Rate", "key escape", "wait 0.5");
        Assert.False(Active("RatePanel"));
        Assert.True(Active("Menu"));
        Run("click Play", "wait 0.2");
        StackToEnd(0);
        // Back on the continue panel shows an interstitial and opens the end panel, acting as No.
        Assert.Contains("[ad] interstitial", Run("key escape", "wait 0.5"));
        Assert.True(Active("EndPanel"));
        Run("click Replay", "wait 0.2");
        Shoot(0, 2);
        Assert.Contains("[ad] interstitial", Run("key escape", "wait 0.5"));
        Assert.True(Active("PausePanel"));
        Run("click Resume");
        StackToEnd(0);
        Run("wait 2.5");
        Assert.True(Active("EndPanel"));
        // Back on the end panel goes home to scene 1, with no pause panel left open.
        Assert.Contains("[scene] 1", Run("key escape", "wait 0.5"));
        Assert.True(Active("Menu"));
        Assert.False(Active("PausePanel"));
        // After three seconds in the menu, two back presses show an interstitial and then quit,
        // and the quit must be the last log line.
        string shown = Run("wait 3", "key escape", "key escape", "wait 0.5");
        Assert.Contains("[ad] interstitial", shown);
        Assert.EndsWith("[app] quit\n", shown.Replace("\r", ""));
    }

    [Fact]
    public void Music_flag_0_keeps_the_background_silent_until_switched_on_and_sound_off_silences_effects_and_clicks()
    {
        // With both flags off, a shot and a merge produce no looping track, no effect sounds and
        // no clicks.
        PlayerPrefs.SetInt("MUSIC", 0);
        PlayerPrefs.SetInt("SOUND", 0);
        string shown = ToPlay() + Shoot(0, 2) + Shoot(0, 2);
        Assert.DoesNotContain("(loop)", shown);
        Assert.DoesNotContain("SoundEffect", shown);
        Assert.DoesNotContain("SoundClick", shown);
        Run("click Pause", "wait 0.5", "click Settings");
        // Turning music on from the pause settings starts the game track.
        Assert.Contains("[sound] GameController: play game music (loop)", Run("click Music"));
    }

    [Fact]
    public void The_upgrade_pop_up_holds_the_seventh_action_after_the_splash_until_its_close()
    {
        ToPlay();
        // Six pause-and-resume rounds pass normally; the seventh pause shows the upgrade pop-up
        // instead, and closing it reveals the pause panel.
        for (int i = 0; i < 6; i++) Run("click Pause", "wait 0.6", "click Resume");
        Run("click Pause", "wait 0.6");
        Assert.True(Active("UpgradePopUp"));
        Assert.False(Active("PausePanel"));
        Run("click CloseUpgrade");
        Assert.False(Active("UpgradePopUp"));
        Assert.True(Active("PausePanel"));
    }

    [Fact]
    public void Json_helpers_give_null_for_text_that_is_not_json_and_for_a_root_of_the_other_kind()
    {
        // Text that is not JSON, and a root of the other kind, both give null.
        Assert.Null("not json".hashtableFromJson());
        Assert.Null("{\"a\": 1}".arrayListFromJson());
        Assert.Null("[1, 2]".hashtableFromJson());
    }
}
