/*
 * Drives the game through the shared GameTest helpers, with one fact per job. Run feeds script
 * steps such as "wait", "click", "key", "pause" and "focus" and returns the log text they
 * produced. The facts search that text for "[scene]", "[ad]", "[sound]", "[url]" and "[app]"
 * entries and also check the live UI objects. ToMenu, ToPlay and ToEnd bring the game to a scene
 * first, Shoot fires a value into a column, and Column reads that column back. Build adds objects
 * for scripts that no scene holds, and Host.Boot starts again over the same Data folder, so saved
 * preferences carry across.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PolyXXJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, run from the start's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Loading_fills_the_bar_over_three_seconds_then_opens_the_menu_with_one_splash()
    {
        // A three-second bar should be half full after 1.5 seconds (1.5 / 3 = 0.5), within 0.01.
        Run("wait 1.5");
        Assert.Equal(0.5, GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount, 0.01);
        // At 2.9 seconds in total the menu scene must not have loaded yet; the next 0.2 seconds
        // cross the three-second mark.
        string shown = Run("wait 1.4");
        Assert.DoesNotContain("[scene] 1", shown);
        shown = Run("wait 0.2", "wait 5");
        Assert.Contains("[scene] 1", shown);
        // Over the load and the five seconds after it, exactly one splash interstitial may appear.
        Assert.Equal(1, Count(shown, "[ad] interstitial"));
        Assert.True(Active("UpgradePopUp"));
        // An interstitial on coming to the front while loading leaves the splash's callbacks armed.
        Host.Boot(Data);
        // Coming back to the front one second into a fresh load must still end with the pop-up
        // shown and the overlay image switched off.
        Run("wait 1", "pause false", "focus true", "wait 4");
        Assert.True(Active("UpgradePopUp"));
        Assert.False(GoogleMobileAdsDemoScript.Instance.ovelayADS.GetComponent<Image>().enabled);
    }

    [Fact]
    public void First_run_turns_music_and_sound_on_with_no_high_score_and_keeps_them_across_restarts()
    {
        // A fresh Data folder gives both flags 1 and a best score of 0, and max starts at 2047,
        // which a 4096 tile later raises to 4096 in RuleTests.
        Assert.Equal(1, PlayerPrefs.GetInt("MUSIC"));
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
        Assert.Equal(0, ScoreController.Instance.GetHightScore());
        Assert.Equal(2047, PlayerPrefs.GetInt("max"));
        ScoreController.Instance.SetHightScore(96);
        PlayerPrefs.SetInt("SOUND", 0);
        // After the restart, the saved best score and sound flag must be read back instead of
        // going back to first-run values.
        Host.Boot(Data);
        Assert.Equal(96, ScoreController.Instance.GetHightScore());
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
    }

    [Fact]
    public void Menu_plays_its_music_shows_icons_from_the_flags_and_Play_opens_the_game_at_full_speed()
    {
        // Turning sound off while music stays on lets each icon be checked against its own flag.
        PlayerPrefs.SetInt("SOUND", 0);
        Assert.Contains("[sound] GameController: play menu music (loop)", ToMenu());
        Assert.Equal("music on", StartGameController.instance.music.sprite.name);
        Assert.Equal("sound off", StartGameController.instance.sound.sprite.name);
        // Time is frozen first, so the check proves that Play sets timeScale back to 1 rather than
        // just leaving it there.
        Time.timeScale = 0;
        string shown = Run("click Play", "wait 0.1");
        Assert.Contains("[scene] 2", shown);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Settings_toggle_the_panel_pause_and_resume_the_music_and_silence_clicks()
    {
        ToMenu();
        Run("click Settings");
        Assert.True(Active("SettingsPanel"));
        // Each Music click switches between pausing and unpausing the menu track, and the icon
        // sprite follows the flag.
        Assert.Contains("[sound] GameController: pause menu music", Run("click Music"));
        Assert.Equal("music off", GameObject.Find("Music").GetComponent<Image>().sprite.name);
        Assert.Contains("[sound] GameController: unpause menu music", Run("click Music"));
        // The tap that turns sound off still plays its own click; the later Settings click, with
        // sound off, must log no click.
        Assert.Contains("SoundClick: play click", Run("click Sound"));
        Assert.Equal("sound off", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.DoesNotContain("SoundClick", Run("click Settings"));
        Assert.False(Active("SettingsPanel"));
    }

    [Fact]
    public void Rate_dialog_lights_stars_up_to_the_tapped_one_and_opens_the_store_only_from_four()
    {
        ToMenu();
        Run("click Rate", "click Star4");
        // Tapping Star4 lights stars 1 to 4 and leaves star 5 dark.
        for (int i = 1; i <= 5; i++) Assert.Equal(i <= 4 ? "star light" : "star dark", GameObject.Find("Star" + i).GetComponent<Image>().sprite.name);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.syriro.block2048", Run("click RateNow"));
        // Three stars is below the threshold, so RateNow closes the panel without opening any URL.
        Run("click Star3");
        Assert.DoesNotContain("[url]", Run("click RateNow"));
        Assert.False(Active("RatePanel"));
        // Later also closes the panel, with no rating given.
        Run("click Rate", "click Later");
        Assert.False(Active("RatePanel"));
    }

    [Fact]
    public void Play_starts_the_wall_on_the_first_tap_and_flies_each_cell_under_the_column_with_a_new_one_waiting()
    {
        ToPlay();
        // The wall stands still until the first tap, and that shot starts it at speed 0.1.
        Assert.Equal(0, GameManager.Instance.speed);
        Assert.Contains("[sound] SoundEffect: play match", Shoot(2, 2));
        Assert.False(Active("TapToPlay"));
        Assert.Equal(0.1f, GameManager.Instance.speed);
        // The first cell lands at local (-63.5, -127) inside the blockCell holder.
        Assert.Equal(-127, InputController.Instance.blockCell.GetChild(0).localPosition.y);
        Assert.Equal(-63.5f, InputController.Instance.blockCell.GetChild(0).localPosition.x);
        Shoot(2, 4);
        // The second shot stacks under the first, so column 2 reads 2 and then 4.
        Assert.Equal(new[] { 2, 4 }, Column(2));
        // After the second shot, a single next cell waits in posStart.
        Assert.Equal(1, InputController.Instance.posStart.childCount);
    }

    [Fact]
    public void Merge_doubles_two_equal_cells_and_raises_the_score_and_the_saved_high_score()
    {
        ToPlay();
        // Two 8s in column 0 make 16, which is both the score and the new best, so the high-score
        // sound plays and the floating effect reads "+ 16".
        Shoot(0, 8);
        string shown = Shoot(0, 8);
        Assert.Equal(new[] { 16 }, Column(0));
        Assert.Equal("16", InputController.Instance.blockCell.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("16", TextOf("Score"));
        Assert.Equal("16", TextOf("HighScore"));
        Assert.Equal(16, ScoreController.Instance.GetHightScore());
        Assert.Contains("play merge", shown);
        Assert.Contains("play new high score", shown);
        Assert.Equal("+ 16", InputController.Instance.transformEffect.GetChild(0).GetComponent<Text>().text);
        // The shot 4 eats the 4 on its left and the 16 below that moves up: each then merges on its own side.
        int[][] columns = { new[] { 2, 16 }, new[] { 128, 4, 16 }, new[] { 64 }, new[] { 2, 8 } };
        // Column x+1 receives the values of columns[x] in the listed order.
        for (int x = 0; x < 4; x++) foreach (int value in columns[x]) Shoot(x + 1, value);
        // The expected 72 is the earlier 16 plus 8 from the 4s, 32 from the 16s and 16 from the 8s
        // (8 + 32 + 16 = 56).
        Shoot(3, 4, 2.5f);
        Assert.Equal(new[] { 2 }, Column(1));
        Assert.Equal(new[] { 128, 32 }, Column(2));
        Assert.Equal(new[] { 64, 16 }, Column(3));
        Assert.Equal(new[] { 2 }, Column(4));
        Assert.Equal("72", TextOf("Score"));
    }

    [Fact]
    public void Wall_drifts_down_is_pushed_up_by_a_landing_and_stops_at_the_end_line_with_a_screenshot_and_countdown()
    {
        ToPlay();
        Shoot(0, 2);
        // BlockWar is the moving wall, and its local y is sampled before and after each step.
        Transform wall = InputController.Instance.BlockWar.transform;
        float y = wall.localPosition.y;
        Run("wait 2");
        // Two seconds of drift must lower the wall by more than 15 units.
        Assert.True(wall.localPosition.y < y - 15);
        y = wall.localPosition.y;
        // A landing must push the wall back above its drifted height.
        Shoot(3, 4, 0.3f);
        Assert.True(wall.localPosition.y > y);
        // Once the stack reaches the end line, the game stops at speed 0, saves
        // CameraScreenshot.png into Data and opens the continue panel.
        StackToEnd(5);
        Assert.True(Active("ContinuePanel"));
        Assert.Equal(0, GameManager.Instance.speed);
        Assert.True(File.Exists(Path.Combine(Data, "CameraScreenshot.png")));
        Image cooldown = GameObject.Find("Cooldown").GetComponent<Image>();
        float fill = cooldown.fillAmount;
        Run("wait 1");
        // The countdown loses half its fill per second, so it empties in about two seconds;
        // RuleTests waits 2.5 seconds for the end panel.
        Assert.Equal(fill - 0.5, cooldown.fillAmount, 0.02);
    }

    [Fact]
    public void Yes_continues_without_the_lower_cells_and_the_second_game_over_goes_to_the_end_panel()
    {
        ToPlay();
        StackToEnd(3);
        // Yes plays the rewarded video and, after the reward, removes the lower cells and restarts
        // the wall at 0.1.
        string shown = Run("click Yes", "wait 0.5");
        Assert.Contains("[ad] rewarded video reward1", shown);
        Assert.False(Active("ContinuePanel"));
        // Only 2, 4 and 2 remain in column 3 once the lower cells are gone.
        Assert.Equal(new[] { 2, 4, 2 }, Column(3));
        Assert.Equal(0.1f, GameManager.Instance.speed);
        // The continue offer is not repeated: the second end goes straight to the end panel, whose
        // board shows the 720x1280 screenshot sprite.
        StackToEnd(3);
        Run("wait 0.5");
        Assert.False(Active("ContinuePanel"));
        Assert.True(Active("EndPanel"));
        Assert.Equal("720x1280", GameObject.Find("Board").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Back_key_pauses_after_an_interstitial_resumes_closes_rate_returning_to_pause_and_quits_in_the_menu()
    {
        ToPlay();
        Shoot(0, 2);
        // In play, the first back press shows an interstitial before the pause panel opens and the
        // wall stops.
        Assert.Contains("[ad] interstitial", Run("key escape", "wait 0.5"));
        Assert.True(Active("PausePanel"));
        Assert.Equal(0, GameManager.Instance.speed);
        // A second back press resumes the wall at 0.1.
        Run("key escape", "wait 0.5");
        Assert.False(Active("PausePanel"));
        Assert.Equal(0.1f, GameManager.Instance.speed);
        // With the rate dialog open inside pause, back closes only that dialog, and the next back
        // press resumes play.
        Run("click Pause", "wait 0.5", "click Rate", "key escape", "wait 0.5");
        Assert.False(Active("RatePanel"));
        Run("key escape", "wait 0.5");
        Assert.False(Active("PausePanel"));
        Assert.Equal(0.1f, GameManager.Instance.speed);
        // In the menu, back quits the app.
        Run("click Pause", "wait 0.5", "click Home", "wait 0.2");
        Assert.Contains("[app] quit", Run("key escape", "wait 0.5"));
    }

    [Fact]
    public void Home_and_Replay_leave_the_pause_and_end_panels()
    {
        ToPlay();
        Shoot(0, 2);
        // Replay reloads scene 2 with an empty board and brings back the tap prompt.
        Assert.Contains("[scene] 2", Run("click Pause", "wait 0.5", "click Replay", "wait 0.2"));
        Assert.True(Active("TapToPlay"));
        Assert.Empty(Column(0));
        // The 2.5-second wait outlasts the countdown, so the end panel is up; Home then loads
        // scene 1.
        StackToEnd(0);
        Run("wait 2.5");
        Assert.True(Active("EndPanel"));
        Assert.Contains("[scene] 1", Run("click Home", "wait 0.2"));
        Assert.True(Active("Menu"));
    }

    [Fact]
    public void Gift_comes_after_ten_seconds_follows_a_drag_plays_a_video_when_tapped_and_is_gone_after_five()
    {
        ToMenu();
        // There is no gift after 5.5 seconds in the menu, and one appears within the next 0.6
        // seconds as a clone under gifttrans.
        Run("wait 5.5");
        Assert.False(Active("Gift(Clone)"));
        Run("wait 0.6");
        Transform gift = GameObject.Find("Gift(Clone)").transform;
        Assert.Equal("gifttrans", gift.parent.gameObject.name);
        // Dragging to screen point (460, 740) must place the gift at local (100, 100).
        Run("drag Gift(Clone) 460 740");
        Assert.Equal(100, gift.localPosition.x, 0.01);
        Assert.Equal(100, gift.localPosition.y, 0.01);
        // Tapping the gift plays a rewarded video, and five seconds later the gift is gone.
        Assert.Contains("[ad] rewarded video reward1", Run("click Gift(Clone)"));
        Run("wait 5");
        Assert.False(Active("Gift(Clone)"));
    }

    [Fact]
    public void Ads_start_the_sdk_with_a_banner_and_run_the_action_after_an_interstitial_under_the_overlay()
    {
        // Within the first 0.1 seconds the SDK reports a successful init and shows banner1 at the
        // bottom.
        string shown = Run("wait 0.1");
        Assert.Contains("actionForSdkInitFinish Callback r: True", shown);
        Assert.Contains("[ad] banner at bottom banner1", shown);
        Assert.Contains("actionForSdkBannerDidShow Callback at: banner1", shown);
        ToPlay();
        Image overlay = GoogleMobileAdsDemoScript.Instance.ovelayADS.GetComponent<Image>();
        // Pause shows inter1 under the overlay, which keeps the pause panel hidden; 0.1 seconds
        // later both switch back.
        Assert.Contains("[ad] interstitial inter1", Run("click Pause"));
        Assert.True(overlay.enabled);
        Assert.False(Active("PausePanel"));
        Run("wait 0.1");
        Assert.False(overlay.enabled);
        Assert.True(Active("PausePanel"));
        Run("wait 1");
        // A full background-and-return cycle shows inter1 exactly once, not once for each pause or
        // focus event.
        Assert.Equal(1, Count(Run("pause true", "focus false", "pause false", "focus true", "wait 1"), "[ad] interstitial inter1"));
        Run("wait 2");
        // Losing focus on its own shows no ad.
        Assert.DoesNotContain("[ad]", Run("focus false", "wait 1"));
    }

    [Fact]
    public void Audio_loops_the_track_of_each_scene_and_SoundManager_fires_its_clips_once_each()
    {
        Assert.Contains("[sound] GameController: play game music (loop)", ToPlay());
        // SoundManager gets its own object, an audio source and seven named clips, each set by
        // field name through Scenes.Set.
        Build(() =>
        {
            GameObject go = new GameObject("Sounds");
            SoundManager.Instance = go.AddComponent<SoundManager>();
            Scenes.Set(SoundManager.Instance, "audiosource", go.AddComponent<AudioSource>());
            foreach (string clip in new[] { "BG1Sound", "BG2Sound", "ButtonClickSound", "GameOverSound", "MatchSound", "MergeSound", "New_HighScoreSound" })
            {
                Scenes.Set(SoundManager.Instance, clip, new AudioClip { name = clip });
            }
        });
        SoundManager sounds = SoundManager.Instance;
        Run();
        sounds.bg1();
        sounds.bg2();
        sounds.buttonclick();
        sounds.gameover();
        sounds.match();
        sounds.merge();
        sounds.new_highscore();
        // Seven calls, one per clip, must produce exactly seven one-shot log lines.
        Assert.Equal(7, Count(Run(), "[sound] Sounds: one-shot "));
    }

    [Fact]
    public void Share_opens_the_android_share_sheet_and_Rate_Us_the_store_page()
    {
        ToEnd();
        string shown = Run("click Share", "wait 0.1");
        // Share builds an ACTION_SEND text/plain intent with a subject and the store link as text,
        // wraps it in a chooser with its title, and starts it from the current Unity activity.
        Assert.Contains("[activity] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser("
            + "android.content.Intent.setAction(android.content.Intent.ACTION_SEND).setType(text/plain)"
            + ".putExtra(android.content.Intent.EXTRA_SUBJECT, Share)"
            + ".putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.syriro.block2048), Download it now:))", shown);
        // Rate Us opens the market: link, not the https link that the menu's rate dialog uses.
        Assert.Contains("[url] market://details?id=com.syriro.block2048", Run("click RateUs"));
    }

    [Fact]
    public void Screenshot_is_saved_as_a_png_in_the_data_folder_and_shown_on_the_end_panel()
    {
        ToEnd();
        // Reaching the end saves the screenshot into Data, and the end panel's board shows it as a
        // 720x1280 sprite.
        Assert.True(File.Exists(Path.Combine(Data, "CameraScreenshot.png")));
        Assert.Equal("720x1280", GameObject.Find("Board").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Json_helpers_turn_tables_into_json_and_json_back_into_lists_and_tables()
    {
        // A Hashtable goes through toJson and back through hashtableFromJson with its string value
        // unchanged.
        Hashtable back = new Hashtable { ["id"] = "inter1" }.toJson().hashtableFromJson();
        Assert.Equal("inter1", back["id"]);
        // Dictionary output has no spaces and keeps "0" as a string.
        Assert.Equal("{\"zone\":\"0\"}", new Dictionary<string, string> { ["zone"] = "0" }.toJson());
        Assert.Equal("a", "[\"a\"]".arrayListFromJson()[0]);
    }

    [Fact]
    public void Small_effects_pulse_turn_slide_fade_keep_and_place_as_their_scripts_say()
    {
        ToPlay();
        Transform tapToPlay = GameObject.Find("TapToPlay").transform;
        Run("wait 1");
        // The tap prompt pulses to scale 0.8 one second in and back to 1 a second later, each
        // within 0.05.
        Assert.Equal(0.8, tapToPlay.localScale.x, 0.05);
        Run("wait 1");
        Assert.Equal(1, tapToPlay.localScale.x, 0.05);
        GameObject panel = null, number = null;
        // Build creates objects for scripts that no scene holds and wires their fields by hand.
        Build(() =>
        {
            panel = new GameObject("Panel");
            panel.SetActive(false);
            TestRotationSetting setting = new GameObject("SettingButton").AddComponent<TestRotationSetting>();
            setting.panelsetting = panel;
            setting.btn = setting.gameObject;
            // Number goes through Host.Prefab and is the object that cube1 clones, later found as
            // Number(Clone).
            number = Host.Prefab(new GameObject("Number"));
            number.AddComponent<Text>();
            new GameObject("Cube").AddComponent<cube1>().text = number;
            GameObject target = new GameObject("Target");
            target.transform.localPosition = new Vector3(50, 0, 0);
            MoveObj mover = new GameObject("Mover").AddComponent<MoveObj>();
            mover.obj = target;
            mover.gameobj = mover.transform;
            GameObject tweened = new GameObject("Tweened");
            tweened.transform.localPosition = new Vector3(5, 5, 0);
            tweened.AddComponent<dotweentest>();
            new GameObject("Master").AddComponent<GameMaster>();
        });
        TestRotationSetting rotation = GameObject.Find("SettingButton").GetComponent<TestRotationSetting>();
        // The panel starts hidden and must be shown after two Setting calls; a third call hides
        // it.
        rotation.Setting();
        rotation.Setting();
        Assert.True(panel.activeSelf);
        Run("wait 1.1");
        // After 1.1 seconds the button's rotation is (0, 0, -1, 0), which is a half turn about z.
        Assert.Equal(new Quaternion(0, 0, -1, 0), rotation.transform.localRotation);
        rotation.Setting();
        Assert.False(panel.activeSelf);
        GameObject.Find("Cube").GetComponent<cube1>().EffectNumber();
        Transform copy = GameObject.Find("Number(Clone)").transform;
        Run("wait 1.1");
        // The clone reaches y = -100 after 1.1 seconds and is gone after another 1.1 seconds.
        Assert.Equal(-100, copy.localPosition.y);
        Run("wait 1.1");
        Assert.False(Active("Number(Clone)"));
        // By this point the mover has reached (200, 0, 0), the tweened object sits at the origin,
        // and GameMaster has brought up GameController.
        Assert.Equal(new Vector3(200, 0, 0), GameObject.Find("Mover").transform.position);
        Assert.Equal(Vector3.zero, GameObject.Find("Tweened").transform.position);
        Assert.True(Active("GameController"));
        // Reflection reads GameMaster's private spawn point field, which must hold (107, 1, 116).
        Assert.Equal(new Vector3(107, 1, 116), typeof(GameMaster).GetField("_playerSpawnPointPos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameObject.Find("Master").GetComponent<GameMaster>()));
    }

    [Fact]
    public void Older_controllers_freeze_time_toggle_their_panels_and_load_scenes()
    {
        // Builds the older controllers with their panels hidden, a click clip, and a box tagged
        // BoxEndGame.
        Build(() =>
        {
            PlayGameController play = new GameObject("OldPlay").AddComponent<PlayGameController>();
            play.TapToPlayButton = new GameObject("OldTap").AddComponent<Button>();
            HomeMenu home = new GameObject("OldHome").AddComponent<HomeMenu>();
            home.ContainSettingPanel = new GameObject("HomeSettings");
            home.ContainSettingPanel.SetActive(false);
            PauseGameController pause = new GameObject("OldPause").AddComponent<PauseGameController>();
            Scenes.Set(pause, "audiosource", pause.gameObject.AddComponent<AudioSource>());
            Scenes.Set(pause, "ButtonClickSound", new AudioClip { name = "click" });
            pause.ContainSettingPanel = new GameObject("PauseSettings");
            pause.ContainSettingPanel.SetActive(false);
            new GameObject("Box").tag = "BoxEndGame";
        });
        // Time is already frozen right after the build.
        Assert.Equal(0, Time.timeScale);
        GameObject.Find("OldPlay").GetComponent<PlayGameController>().TapToPlay();
        Assert.False(Active("OldTap"));
        GameObject.Find("OldHome").GetComponent<HomeMenu>()._Setting();
        Assert.True(Active("HomeSettings"));
        GameObject.Find("OldPause").GetComponent<PauseGameController>()._Setting();
        Assert.True(Active("PauseSettings"));
        // Host.Send passes OnCollisionEnter2D a hit with the tagged box, which must play the click
        // one-shot and load scene 3.
        Host.Send("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find("Box") });
        string shown = Run("wait 0.1");
        Assert.Contains("[sound] OldPause: one-shot click", shown);
        Assert.Contains("[scene] 3", shown);
        // ExitGame quits the app.
        GameObject.Find("OldPlay").GetComponent<PlayGameController>().ExitGame();
        Assert.Contains("[app] quit", Run());
    }
}
