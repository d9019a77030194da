/*
 * Builds the Splash and GamePlay scenes in code. Register stores one builder per scene name in
 * SceneManager.builders. A load calls that builder with SceneManager.building set, so nothing
 * wakes during the build, and the optional hook runs right after it. The load then activates root
 * objects in the order they were made, and each wakes its shown children, so soundManager wakes
 * before gameManager. The hidden roots gpUiManager and gpManager wake only when shown. All fields
 * are assigned during the build, before any Awake or OnEnable.
 */
using System;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds the game's two scenes as the Inspector would wire them. Each object is named after the
/// field that it fills, and is hidden where the code shows it itself.
/// </summary>
public static class Scenes
{
    // The enemies to kill in each level; 0 makes a driving level.
    static readonly int[] kills = { 2, 3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 7, 8 };

    /// <summary>
    /// built, when given, runs after each scene is built and before it wakes.
    /// </summary>
    public static void Register(Action built = null)
    {
        // Only these two names have builders, so loading any other scene fails when the load runs
        // at the end of the frame.
        SceneManager.builders["Splash"] = () => { Splash(); built?.Invoke(); };
        SceneManager.builders["GamePlay"] = () => { GamePlay(); built?.Invoke(); };
        ConsoliAds.Instance.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.game";
    }

    static void Splash()
    {
        Make<SplashVideo>("splash", null).sceneToLoad = "GamePlay";
    }

    static void GamePlay()
    {
        // SoundManager first: the menu handlers use SoundManager.instance when they wake.
        SoundManager sound = Make<SoundManager>("soundManager", null);
        // Each public AudioSource field of SoundManager gets its own child object and clip named
        // after the field, so printed sound lines carry the field name.
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            AudioSource source = Make<AudioSource>(field.Name, sound.gameObject);
            source.clip = new AudioClip { name = field.Name };
            field.SetValue(sound, source);
        }

        GameManager game = Make<GameManager>("gameManager", null);
        GameObject menus = game.gameObject;
        // Menus are hidden children of gameManager; the sliders and ticks under settingsDialogue
        // are built shown but sleep until it is shown.
        game.mainMenu = Make<MainMenuHandler>("mainMenu", menus, false).gameObject;
        game.ModeSelection = Make<ModeSelectionHandler>("ModeSelection", menus, false).gameObject;
        game.levelSelectionMainObject = Make("levelSelectionMainObject", menus, false);
        game.levelSelection = Enumerable.Range(0, 3).Select(i => Make<LevelSelectionScript>("levelSelection" + i, game.levelSelectionMainObject, false).gameObject).ToArray();
        game.weaponSelection = Make<WeaponSelection>("weaponSelection", menus, false).gameObject;
        game.rateUsDialogue = Make<RateUsHandler>("rateUsDialogue", menus, false).gameObject;
        game.aboutUsDialogue = Make("aboutUsDialogue", menus, false);
        game.storeDialogue = Make("storeDialogue", menus, false);
        Settings settings = Make<Settings>("settingsDialogue", menus, false);
        game.settingsDialogue = settings.gameObject;
        settings.musicSlider = Make<Slider>("musicSlider", game.settingsDialogue);
        // The listener drops the float and calls the handler with no argument. Slider raises it
        // only on a change, so 'musicSlider value 0.5' from 0 calls MusicSliderValueChanged once,
        // and repeating the command calls nothing.
        settings.musicSlider.onValueChanged.AddListener(value => settings.MusicSliderValueChanged());
        settings.soundSlider = Make<Slider>("soundSlider", game.settingsDialogue);
        settings.soundSlider.onValueChanged.AddListener(value => settings.SoundSliderValueChanged());
        settings.buttonsTick = Make("buttonsTick", game.settingsDialogue);
        settings.joyStickTick = Make("joyStickTick", game.settingsDialogue);
        game.camera = Make("camera", menus, false);

        GamePlayUiManager hud = Make<GamePlayUiManager>("gpUiManager", null, false);
        GameObject h = game.gpUiManager = hud.gameObject;
        hud.gunSprites = Enumerable.Range(1, 3).Select(i => new Sprite { name = "gun" + i }).ToArray();
        hud.switchGunButton = Make<Image>("switchGunButton", h);
        hud.firingControls = Group("firingControls", h, 3, false);
        hud.drivingControls = Group("drivingControls", h, 2, false);
        hud.specialControls = Group("specialControls", h, 2, false);
        hud.commonControls = Group("commonControls", h, 2, false);
        hud.dependantControls = Group("dependantControls", h, 3, false);
        hud.dependantControls[0].AddComponent<SimpleJoystick>();
        hud.map = Group("map", h, 1, false);
        hud.bulletsCountTextField = Make<Text>("bulletsCountTextField", h);
        hud.enemiesCountTextField = Make<Text>("enemiesCountTextField", h);
        hud.healthPacksField = Make<Text>("healthPacksField", h);
        hud.healthBar = Make<Image>("healthBar", h);
        hud.timerBar = Make<Image>("timerBar", h);
        hud.decreaseAmount = 0.01f;
        hud.healthPackButton = Make<Button>("healthPackButton", h);
        hud.realLoading = Make("realLoading", h, false);
        hud.dummyLoading = Make("dummyLoading", h, false);
        hud.pauseDialogue = Make<PauseHandler>("pauseDialogue", h, false).gameObject;
        hud.objectiveDialogue = Make<ObjectiveDialogueHandler>("objectiveDialogue", h, false).gameObject;
        hud.objectiveTextField = Make<Text>("objectiveTextField", hud.objectiveDialogue);
        hud.levelFailDialogue = Make<LevelEndHandler>("levelFailDialogue", h, false).gameObject;
        hud.levelCompleteDialogue = Make<LevelEndHandler>("levelCompleteDialogue", h, false).gameObject;
        hud.coinsText = Make<Text>("coinsText", hud.levelCompleteDialogue);
        hud.coinsToAdd = Make("coinsToAdd", hud.levelCompleteDialogue, false);
        Make<Text>("fpsDisplay", h).gameObject.AddComponent<FPSDisplay>();

        // Hidden root: its shown children fpsCam, myPlayer, weaponObjectsToHide0, mapCamera and
        // levelHandlerObj wake with it. They wake after GamePlayManager's own Awake and OnEnable,
        // since an object's components wake before its children.
        GamePlayManager gameplay = Make<GamePlayManager>("gpManager", null, false);
        GameObject g = game.gpManager = gameplay.gameObject;
        gameplay.gamePlayUiManager = gameplay.gpUiManager = hud;
        gameplay.fpsCam = Make("fpsCam", g);
        InputControl input = Make<InputControl>("myPlayer", g);
        gameplay.myPlayer = input.gameObject;
        // Commands to myPlayer try Transform, InputControl, Collider, FPSPlayer and PlayerFriends
        // in that order.
        gameplay.myPlayer.AddComponent<Collider>();
        gameplay.myPlayer.AddComponent<FPSPlayer>();
        gameplay.myPlayer.AddComponent<PlayerFriends>().friendsPositions = Group("friendsPositions", gameplay.myPlayer, 2, false);
        PlayerWeapons weapons = Make<PlayerWeapons>("weaponObjectsToHide0", g);
        // InputControl.FirePressed and ReloadPressed act on this WeaponBehavior, which sits beside
        // PlayerWeapons on weaponObjectsToHide0.
        input.weapon = weapons.gameObject.AddComponent<WeaponBehavior>();
        gameplay.weaponObjectsToHide = new[] { weapons.gameObject };
        Animation robot = Make<Animation>("robot", g, false);
        // CrossFade("ChangeToCar") sends ChangedToCar to every component on robot,
        // RobotSwitchingHandler among them; ChangeToRobot sends ChangedToFps.
        robot.AddClip("ChangeToCar", "ChangedToCar");
        robot.AddClip("ChangeToRobot", "ChangedToFps");
        robot.gameObject.AddComponent<RobotSwitchingHandler>();
        gameplay.robot = robot.gameObject;
        gameplay.car = Make<Collider>("car", g, false).gameObject;
        gameplay.car.AddComponent<Rigidbody>();
        gameplay.car.AddComponent<RCC_CarControllerV3>();
        gameplay.car.AddComponent<RCC_Settings>();
        foreach (string wheelName in new[] { "frontLeftWheel", "frontRightWheel" })
        {
            // Each front wheel is a shown child of the hidden car, and its RCC_WheelCollider
            // points at a WheelCollider on the same object.
            RCC_WheelCollider wheel = Make<RCC_WheelCollider>(wheelName, gameplay.car);
            wheel.wheelCollider = wheel.gameObject.AddComponent<WheelCollider>();
        }
        gameplay.rccCam = Make("rccCam", g, false);
        gameplay.mapCamera = Make<SmoothFollow>("mapCamera", g).gameObject;
        LevelCompleteCaller cutScene = Make<LevelCompleteCaller>("cutScenes0", g, false);
        cutScene.callLevelComplete = hud;
        gameplay.cutScenes = new[] { cutScene.gameObject };
        gameplay.levelHandlerObj = Make<LevelHandler>("levelHandlerObj", g);
        // One hidden child per entry of kills, in order, so levels[i] is level index i, which
        // LevelHandler looks up by GameConstants.currentLevel.
        gameplay.levelHandlerObj.levels = kills.Select((enemies, i) => Level(i, enemies, gameplay.levelHandlerObj.gameObject)).ToArray();
    }

    static LevelModel Level(int index, int enemies, GameObject levelHandler)
    {
        LevelModel level = Make<LevelModel>("level" + index, levelHandler, false);
        GameObject o = level.gameObject;
        // A level with enemies is shooting and one without is driving, never both; e.g. kills[2] =
        // 0 makes level2 a driving level, which also gets changeToCar2 and changeToRobot2.
        level.isShootingLevel = enemies > 0;
        level.isDrivingLevel = enemies == 0;
        level.totalEnemiesToKill = enemies;
        level.objectiveText = enemies > 0 ? "Kill " + enemies + " enemies" : "Drive the car to the robot point";
        level.startPosition = Make("startPosition" + index, o).transform;
        // Start positions step 10 along x, e.g. level 3 starts at (30, 0, 0).
        level.startPosition.position = new Vector3(index * 10, 0, 0);
        // Two shown friend positions, e.g. friendPositions3_0 and friendPositions3_1, which stay
        // asleep until their level is shown.
        level.friendPositions = Group("friendPositions" + index + "_", o, 2, true).Select(f => f.transform).ToArray();
        for (int i = 0; i < enemies; i++)
        {
            // Level 0's two enemies are enemy0_0 and enemy0_1, each a CharacterDamage that typed
            // ApplyDamage commands can hit.
            Make<CharacterDamage>("enemy" + index + "_" + i, o);
        }
        if (enemies == 0)
        {
            Make<ChangeToCarHandler>("changeToCar" + index, o);
            Make<ChangeToRobot>("changeToRobot" + index, o);
        }
        return level;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            // Parent first: SetActive picks its rule from the parent, and without one the object
            // would be handled as a root.
            o.transform.SetParent(parent.transform);
        }
        o.SetActive(active);
        return o;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        // The component is added after SetActive; since builds keep everything asleep, it still
        // gets Awake and OnEnable when the load activates the roots.
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Group(string field, GameObject parent, int count, bool active)
    {
        // Names count from 0, e.g. Group("map", h, 1, false) gives one hidden child, map0.
        return Enumerable.Range(0, count).Select(i => Make(field + i, parent, active)).ToArray();
    }
}
