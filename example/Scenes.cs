/*
 * The start's scenes, built as the engine would load the game's scene files: 0 loading, 1 menu,
 * 2 play, with every reference the scripts read set, art and sounds as named placeholders (a cell's
 * sprite is named after its value). Canvas units are screen pixels (the canvas is scaled 0.01 and
 * the camera shows 12.8 world units of height).
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Stands in for the scene's pointer event triggers: what a tap, a press, a release or a
/// drag on this object calls.</summary>
public class Pointer : MonoBehaviour
{
    /// <summary>
    /// Commands.Touch calls these, and a field left null is skipped. The play columns set only down
    /// and up, while the gift sets drag, endDrag and click.
    /// </summary>
    public Action down, up, drag, endDrag, click;
}

public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps the list at exactly three entries in the order the game loads them:
        // index 0 Loading, 1 Menu, 2 Play. Calling Register twice does not duplicate them.
        Host.Scenes.Clear();
        Host.Scenes.Add(Loading);
        Host.Scenes.Add(Menu);
        Host.Scenes.Add(Play);
    }

    static void Loading()
    {
        // Each scene builder makes its own camera and canvas through Canvas().
        Transform canvas = Canvas();
        GameObject controller = new GameObject("GameController");
        controller.AddComponent<Dontdestroy>();
        AudioSource background = controller.AddComponent<AudioSource>();
        controller.AddComponent<ScoreController>().prefabsGift = GiftPrefab();
        AudioControl audio = controller.AddComponent<AudioControl>();
        audio.clipBG = new[] { Clip("menu music"), Clip("game music") };
        audio.buttonclick = Clip("click");
        audio.game_over = Clip("game over");
        audio.match = Clip("match");
        audio.merge = Clip("merge");
        audio.new_highscore = Clip("new high score");
        // The background source sits on GameController itself. Effects and clicks get child
        // objects, so each of the three sounds has its own AudioSource.
        audio.audioBG = background;
        audio.audioEffect = Node("SoundEffect", controller.transform).AddComponent<AudioSource>();
        audio.audioClick = Node("SoundClick", controller.transform).AddComponent<AudioSource>();

        GameObject ads = new GameObject("Ads");
        GoogleMobileAdsDemoScript ad = ads.AddComponent<GoogleMobileAdsDemoScript>();
        ad.idBanner = "banner1";
        ad.idInter = "inter1";
        ad.idReward = "reward1";
        Image overlay = Picture("overlayADS", ads.transform, "overlay");
        // Only the Image is disabled; the overlay GameObject stays active, and that GameObject is
        // what the ad script receives.
        overlay.enabled = false;
        ad.ovelayADS = overlay.gameObject;
        GameObject popUp = Panel("UpgradePopUp", ads.transform);
        ad.upgradePopUp = popUp;
        // Listeners run in the order they are added, so the pop-up is hidden before Xads is
        // called.
        Click("CloseUpgrade", popUp.transform, () => popUp.SetActive(false), ad.Xads);

        Image bar = Picture("LoadingBar", canvas, "loading bar");
        bar.fillAmount = 0;
        // The bar starts empty, and the Loading component is handed this same Image as its red
        // field.
        bar.gameObject.AddComponent<Loading>().red = bar;
    }

    static void Menu()
    {
        Transform canvas = Canvas();
        StartGameController menu = new GameObject("Menu").AddComponent<StartGameController>();
        // Every button in this scene gets this listener first and its own action second.
        UnityAction click = menu._ButtonEnterTriger;
        Click("Play", canvas, click, menu._PlayGameButton);
        Click("Rate", canvas, click, menu._RateButton);
        Click("Settings", canvas, click, menu._SettingButton);
        // The out arguments write straight into the menu's music and sound fields, so the icons
        // end up on the Music and Sound buttons of this panel.
        menu.ContainSettingPanel = Settings(canvas, click, menu.BtMusic, menu.BtSound, out menu.music, out menu.sound);
        // Icons returns the off sprite at index 0 and the on sprite at index 1.
        menu.musicSprite = Icons("music");
        menu.soundSprite = Icons("sound");
        // The selector picks which RateGame method the Later button calls: Later here, LaterPause
        // in the play scene.
        menu.RateGamePanel = RatePanel(canvas, click, rate => rate.Later);
        Node("gifttrans", canvas);
    }

    static void Play()
    {
        Transform canvas = Canvas();
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        InputController input = new GameObject("InputController").AddComponent<InputController>();
        UnityAction click = game._ButtonEnterTriger;

        // Positions are canvas units, and the canvas is scaled 0.01. The wall at y 350 is 3.5
        // world units up, and EndLine at -850 inside it sits at canvas y -500.
        Transform wall = Node("Wall", canvas, 0, 350).transform;
        GameObject blockWar = Node("BlockWar", wall);
        blockWar.AddComponent<Image>().sprite = Sprite("wall");
        // GameManager's blockWall is a private serialized field, so it is set through reflection,
        // like every Set call below.
        Set(game, "blockWall", blockWar);
        input.BlockWar = blockWar;
        input.blockCell = Node("Cells", blockWar.transform).transform;
        input.blockCellDestroy = Node("Merged", blockWar.transform).transform;
        input.transformEffect = Node("Effects", blockWar.transform).transform;
        input.PosEndGame = Node("EndLine", wall, 0, -850).transform;
        input.posStart = Node("Next", canvas, 0, -560).transform;
        // The six columns are centred on x 0: x = (i - 2.5) * sizeCell, so column 0 is at -2.5 *
        // sizeCell and column 5 at +2.5 * sizeCell.
        for (int i = 0; i < 6; i++)
        {
            // A for loop shares one variable across its iterations. Without this copy, every
            // lambda would read its final value 6 instead of its own column.
            int column = i;
            float x = (i - 2.5f) * input.sizeCell;
            // The cast relies on Node's transform being a RectTransform. Each wall anchor shares
            // its x with the tap column below it.
            input.transWall.Add((RectTransform)Node("Anchor" + i, blockWar.transform, x, 0).transform);
            // The tap targets sit at y -560, the same row as the Next position where the waiting
            // cell appears.
            Pointer tap = Node("Column" + i, canvas, x, -560).AddComponent<Pointer>();
            tap.down = () => input.PoiterDown(column);
            tap.up = () => input.PoiterUp(column);
            input.transBlock.Add((RectTransform)tap.transform);
        }

        GameObject cell = new GameObject("Cell");
        Cell cellScript = cell.AddComponent<Cell>();
        cellScript.renderCell = cell.AddComponent<Image>();
        // The loop adds 13 sprites named "2" to "8192", so spriteRen[k] holds the sprite for
        // 2^(k+1): [0] is "2" and [12] is "8192".
        for (int value = 2; value <= 8192; value *= 2) cellScript.spriteRen.Add(Sprite("" + value));
        input.cellPrefabs = Host.Prefab(cell);
        input.effectScore = Host.Prefab(new GameObject("ScoreText"));
        input.effectScore.AddComponent<Text>();
        input.effectCell = Host.Prefab(new GameObject("CellEffect"));
        input.effectCell.AddComponent<ParticleSystemRenderer>();

        Set(input, "scoreText", Label("Score", canvas, "0", -200, 580));
        Set(input, "highScoreText", Label("HighScore", canvas, "0", 200, 580));
        // TapToPlay is a Button with no listeners here; the game reaches it through
        // TapToPlayButton.
        GameObject tapToPlay = Click("TapToPlay", canvas);
        tapToPlay.AddComponent<Text>().text = "TAP TO PLAY";
        tapToPlay.AddComponent<ScaleText>().text = tapToPlay;
        game.TapToPlayButton = tapToPlay.GetComponent<Button>();
        Click("Pause", canvas, click, input.ResumeButtonADS);
        Node("gifttrans", canvas);

        GameObject pause = Panel("PausePanel", canvas);
        game.PauseMenuGamePanel = pause;
        // The same pause panel is given to both GameManager and InputController.
        Set(input, "PauseMenuGamePanel", pause);
        Set(input, "highscoretextPause", Label("HighScorePause", pause.transform, "0"));
        Click("Resume", pause.transform, click, input.PlayButton);
        Click("Home", pause.transform, click, game._Homebutton);
        Click("Replay", pause.transform, click, game._ReplayButton);
        Click("Rate", pause.transform, click, game._Ratebutton);
        Click("Settings", pause.transform, click, game._Settingbutton);
        game.ContainSettingPanel = Settings(pause.transform, click, game.BtMusic, game.BtSound, out game.music, out game.sound);
        game.musicSprite = Icons("music");
        game.soundSprite = Icons("sound");
        game.RateGamePanel = RatePanel(canvas, click, rate => rate.LaterPause);

        GameObject yesOrNo = Panel("ContinuePanel", canvas);
        game.ContinuePanel = yesOrNo;
        Set(input, "YesOrNoPanel", yesOrNo);
        Click("Yes", yesOrNo.transform, click, input.YesButton);
        Click("No", yesOrNo.transform, click, input.NOButtonADS);
        Image cooldown = Picture("Cooldown", yesOrNo.transform, "cooldown");
        cooldown.gameObject.AddComponent<RotationScript>().cooldown = cooldown;
        // The please-wait panel is built inactive and is reachable only through InputController's
        // private field.
        Set(input, "PanelPlsWait", Panel("PleaseWait", canvas));
        GameObject congratulation = Panel("Congratulation", canvas);
        Set(input, "CongratetulationPanel", congratulation);
        Set(input, "TextCongratetulation", Label("CongratulationText", congratulation.transform, ""));
        Click("OK", congratulation.transform, click, input.Congratetulation);

        GameObject end = Panel("EndPanel", canvas);
        input.panelEndgame = end;
        Set(input, "ScoretextEndGame", Label("EndScore", end.transform, "0"));
        // With a null sprite the board image starts empty, and it is the same Image the Screenshot
        // writes to below.
        input.anh = Picture("Board", end.transform, null);
        Share share = end.AddComponent<Share>();
        EndGame endGame = end.AddComponent<EndGame>();
        Click("Share", end.transform, click, share.OnAndroidTextSharingClick);
        Click("RateUs", end.transform, click, share.RateUs);
        Click("Home", end.transform, click, game._Homebutton);
        Click("Replay", end.transform, click, game._ReplayButton);
        Click("Settings", end.transform, click, endGame._SettingButton);
        // The end panel has its own settings panel, with its own music and sound icons on EndGame.
        endGame.ContainSettingPanel = Settings(end.transform, click, endGame.BtMusic, endGame.BtSound, out endGame.music, out endGame.sound);
        endGame.musicSprite = Icons("music");
        endGame.soundSprite = Icons("sound");

        Screenshot screenshot = new GameObject("Screenshot").AddComponent<Screenshot>();
        // Camera.main is read after Canvas() has made this scene's tagged camera.
        screenshot.myCamera = Camera.main;
        screenshot.screenShot = input.anh;
    }

    static GameObject GiftPrefab()
    {
        GameObject gift = new GameObject("Gift");
        GiftControl control = gift.AddComponent<GiftControl>();
        control.giftBoxtrans = gift.transform;
        Picture("Box", gift.transform, "gift box");
        Pointer pointer = gift.AddComponent<Pointer>();
        // The handlers are wired on the gift's root object, which is registered as a prefab below.
        pointer.drag = control.DragBox;
        pointer.endDrag = control.EndragBox;
        pointer.click = control.ClickGift;
        return Host.Prefab(gift);
    }

    static GameObject RatePanel(Transform parent, UnityAction click, Func<RateGame, UnityAction> later)
    {
        GameObject panel = Panel("RatePanel", parent);
        RateGame rate = panel.AddComponent<RateGame>();
        rate.RateGamePanel = panel;
        rate.starLight = Sprite("star light");
        rate.starDark = Sprite("star dark");
        rate.btStar = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            int star = i;
            // Each star object is both a Button, whose listener passes its index 0 to 4 to
            // ControlStar, and an Image that starts on the dark sprite.
            rate.btStar[i] = Click("Star" + (i + 1), panel.transform, click, () => rate.ControlStar(star)).AddComponent<Image>();
            rate.btStar[i].sprite = rate.starDark;
        }
        Click("Later", panel.transform, click, later(rate));
        Click("RateNow", panel.transform, click, rate.RateLink);
        return panel;
    }

    static GameObject Settings(Transform parent, UnityAction click, UnityAction music, UnityAction sound, out Image musicIcon, out Image soundIcon)
    {
        GameObject panel = Panel("SettingsPanel", parent);
        musicIcon = Click("Music", panel.transform, click, music).AddComponent<Image>();
        soundIcon = Click("Sound", panel.transform, click, sound).AddComponent<Image>();
        return panel;
    }

    static Transform Canvas()
    {
        // The tag is what Camera.main looks for. A size of 6.4 spans 12.8 world units of height,
        // which is 1280 canvas units at the 0.01 scale.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 6.4f;
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.localScale = new Vector3(.01f, .01f, 1);
        return canvas.transform;
    }

    static GameObject Node(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local values, and the local position is set explicitly right
        // after.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Node(name, parent);
        // Panels start inactive, so GameObject.Find and the show command skip them and everything
        // under them until the game activates them.
        panel.SetActive(false);
        return panel;
    }

    static GameObject Click(string name, Transform parent, params UnityAction[] calls)
    {
        GameObject go = Node(name, parent);
        Button button = go.AddComponent<Button>();
        // Listeners are added in argument order, which is the order a click runs them.
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return go;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    static Text Label(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        Text label = Node(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Sprite[] Icons(string name)
    {
        return new[] { Sprite(name + " off"), Sprite(name + " on") };
    }

    static Sprite Sprite(string name)
    {
        // Each call makes a new Sprite, so two sprites with the same name are still different
        // objects.
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        // Only instance fields that are not public and are declared on the target's own type are
        // found. A misspelled name gives null from GetField, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
