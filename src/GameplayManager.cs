/*
 * Connects gameplay events to the player, vehicle and UI. OnEnable subscribes to static events
 * from the player, enemies, weapons, level handler, UI buttons and dialogs, and most handlers
 * forward to InputControl or GamePlayUiManager. It also runs the switch between on foot, robot and
 * car, moving each one to another's transform, toggling which is active, and waiting one second
 * before each animation. Awake runs before OnEnable subscribes, so friend objects are cached
 * before SetStartPositions can arrive.
 */
using System.Collections;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{

    public GameObject fpsCam;
    public GameObject myPlayer;

    private InputControl playerInputControl;
    private FPSPlayer playerController;
    private PlayerFriends playerFriends;

    public GameObject robot;
    private Animation robotAnims;
    public GameObject[] weaponObjectsToHide;
    public GamePlayUiManager gamePlayUiManager;
    public GameObject car;
    public GameObject rccCam;
    /// <summary>
    /// enemiesKilledSoFar starts at -1, so the EnemyDied call made in Start for shooting levels
    /// brings it to 0 and shows the initial count; totalEnemiesToKill starts at 0.
    /// </summary>
    private int totalEnemiesToKill, enemiesKilledSoFar = -1;

    /// <summary>
    /// Friend objects from PlayerFriends, filled in Awake.
    /// </summary>
    private GameObject[] friendsPosition;
    private Transform playerCurrentPosition;

    public LevelHandler levelHandlerObj;
    public GameObject mapCamera;

    /// <summary>
    /// A second GamePlayUiManager reference, used for loading, pause controls and the health-pack
    /// button.
    /// </summary>
    public GamePlayUiManager gpUiManager;
    public GameObject[] cutScenes;

    private void OnEnable()
    {
        GameConstants.isDrivingMode = false; 
        FPSPlayer.UpdateHealthPoints += UpdateHealthPoints;
        FPSPlayer.ShowHpButton += ShowHpButton;
        CharacterDamage.EnemyDied += EnemyDied;
        WeaponBehavior.UpdateBulletsCount += UpdateBulletsCount;
        LevelHandler.SetTotalEnemiesToKill += SetTotalEnemiesToKill;
        LevelHandler.SetLevelType += SetLevelType;
        LevelHandler.SetStartPositions += SetStartPositions;
        LevelHandler.SetObjectiveText += SetObjectiveText;
        ChangeToCarHandler.ShowChangeToCarButton += ShowChangeToCarButton;
        ChangeToRobot.ShowChangeToRobotButton += ShowChangeToRobotButton;
        GamePlayUiManager.ShowCutScene += ShowCutScene;
        GamePlayUiManager.OnFirePressed += OnFirePressed;
        GamePlayUiManager.OnTogglePressed += OnTogglePressed;
        GamePlayUiManager.OnReloadPressed += OnReloadPressed;
        GamePlayUiManager.OnSprintPressed += OnSprintPressed;
        GamePlayUiManager.OnWalkPressed += OnWalkPressed;
        GamePlayUiManager.OnGrenadePressed += OnGrenadePressed;
        GamePlayUiManager.OnSwitchGunsPressed += OnSwitchGunsPressed;
        GamePlayUiManager.OnChangeToCarPressed += OnChangeToCarPressed;
        GamePlayUiManager.OnChangeToRobotPressed += OnChangeToRobotPressed;
        GamePlayUiManager.StopCarEngine += StopCarEngine;
        GamePlayUiManager.OnHealthPackPressed += OnHealthPackPressed;
        RobotSwitchingHandler.SetRobotControls += SetRobotControls;
        ObjectiveDialogueHandler.ShowControls += ShowControls;
        LevelEndHandler.OnNextPressed += OnNextPressed;
        LevelEndHandler.OnRestartPressed += OnRestartPressed;
        PauseHandler.OnRestartPressed += OnRestartPressed;
        PauseHandler.ShowGameControls += ShowGameControls;

    }

    private void OnDisable()
    {
        GamePlayUiManager.OnFirePressed -= OnFirePressed;
        GamePlayUiManager.OnTogglePressed -= OnTogglePressed;
        GamePlayUiManager.OnReloadPressed -= OnReloadPressed;
        GamePlayUiManager.OnSprintPressed -= OnSprintPressed;
        GamePlayUiManager.OnWalkPressed -= OnWalkPressed;
        GamePlayUiManager.OnGrenadePressed -= OnGrenadePressed;
        GamePlayUiManager.OnSwitchGunsPressed -= OnSwitchGunsPressed;
        GamePlayUiManager.OnChangeToCarPressed -= OnChangeToCarPressed;
        GamePlayUiManager.OnChangeToRobotPressed -= OnChangeToRobotPressed;
        GamePlayUiManager.StopCarEngine -= StopCarEngine;
        GamePlayUiManager.OnHealthPackPressed -= OnHealthPackPressed;
        GamePlayUiManager.ShowCutScene -= ShowCutScene;
        RobotSwitchingHandler.SetRobotControls -= SetRobotControls;
        FPSPlayer.UpdateHealthPoints -= UpdateHealthPoints;
        FPSPlayer.ShowHpButton -= ShowHpButton;
        CharacterDamage.EnemyDied -= EnemyDied;
        WeaponBehavior.UpdateBulletsCount -= UpdateBulletsCount;
        LevelHandler.SetTotalEnemiesToKill -= SetTotalEnemiesToKill;
        LevelHandler.SetLevelType -= SetLevelType;
        LevelHandler.SetStartPositions -= SetStartPositions;
        LevelHandler.SetObjectiveText -= SetObjectiveText;
        ObjectiveDialogueHandler.ShowControls -= ShowControls;
        ChangeToCarHandler.ShowChangeToCarButton -= ShowChangeToCarButton;
        ChangeToRobot.ShowChangeToRobotButton -= ShowChangeToRobotButton;
        LevelEndHandler.OnNextPressed -= OnNextPressed;
        LevelEndHandler.OnRestartPressed -= OnRestartPressed;

        PauseHandler.OnRestartPressed -= OnRestartPressed;
        PauseHandler.ShowGameControls -= ShowGameControls;
    }

    private void Awake()
    {
        // Sets the starting weapon from the gun chosen in the menu; element 0 must carry
        // PlayerWeapons.
        weaponObjectsToHide[0].GetComponent<PlayerWeapons>().firstWeapon = GameConstants.currentGun;
        playerInputControl = myPlayer.GetComponent<InputControl>();
        robotAnims = robot.GetComponent<Animation>();
        playerController = myPlayer.GetComponent<FPSPlayer>();
        playerFriends = myPlayer.GetComponent<PlayerFriends>();
        GetFriendsCurrentPosition();
    }

    private void Start()
    {
        // Calls EnemyDied without a kill, lifting the counter from -1 to 0 so the display starts
        // at zero.
        if (levelHandlerObj.isShootingLevel)
        {
            EnemyDied();
        }
    }

    void OnFirePressed(bool condition)
    {
        playerInputControl.FirePressed(condition);
    }

    void OnTogglePressed()
    {
        playerInputControl.TogglePressed();
    }

    void OnReloadPressed(bool check)
    {
        playerInputControl.ReloadPressed(check);
    }

    void OnSprintPressed(bool check)
    {
        // Sprint also holds forward, so sprinting always moves the player ahead.
        playerInputControl.SprintButtonPressed(check);
        playerInputControl.ForwardButtonPressed(check);
    }

    void OnWalkPressed(bool check)
    {
        playerInputControl.ForwardButtonPressed(check);
    }

    void OnGrenadePressed()
    {
        playerInputControl.GrendadePressed();
    }

    void OnSwitchGunsPressed(int gunNumber)
    {
        playerInputControl.SwitchGunsPressed(gunNumber);
    }

    /// <summary>
    /// Starts the car-to-robot switch: it hides the pressed button and controls, places the robot
    /// at the car with its yaw turned 90 degrees less, turns off the car and its camera, and after
    /// a second plays ChangeToRobot.
    /// </summary>
    void OnChangeToRobotPressed(GameObject obj)
    {
        obj.SetActive(false);
        gamePlayUiManager.HideControls();
        playerCurrentPosition = car.transform;
        robot.transform.position = playerCurrentPosition.position;
        robot.transform.eulerAngles = new Vector3(0, playerCurrentPosition.eulerAngles.y - 90, 0);
        robot.SetActive(true);
        SetRccControls(false);
        StartCoroutine(SwitchToRobot());
    }

    IEnumerator SwitchToRobot()
    {
        yield return new WaitForSeconds(1);
        robotAnims.CrossFade("ChangeToRobot");
    }

    /// <summary>
    /// Starts the switch from foot to car: it hides the crosshair and weapons, places the robot at
    /// the player with a yaw 90 degrees less than the camera's, and after a second plays
    /// ChangeToCar; the car is placed when SetRobotControls(true) arrives.
    /// </summary>
    void OnChangeToCarPressed(GameObject obj)
    {
        obj.SetActive(false);
        playerController.crosshairEnabled = false;
        playerController.OffCrossHair();
        playerCurrentPosition = myPlayer.transform;
        robot.transform.position = playerCurrentPosition.position;
        robot.transform.eulerAngles = new Vector3(0, fpsCam.transform.eulerAngles.y - 90, 0);
        robot.SetActive(true);
        for (int i = 0; i < weaponObjectsToHide.Length; i++)
        {
            weaponObjectsToHide[i].SetActive(false);
        }
        gamePlayUiManager.HideControls();
        StartCoroutine(SwitchToCar());
    }

    IEnumerator SwitchToCar()
    {
        yield return new WaitForSeconds(1);
        robotAnims.CrossFade("ChangeToCar");
    }

    /// <summary>
    /// Handles the RobotSwitchingHandler event. With false, the player is put at the car's
    /// transform, crosshair and weapons return, and level complete shows two seconds later. With
    /// true, the car moves to the robot with yaw +90, undoing the -90 used when the robot was
    /// placed, and driving controls appear. Either way the robot hides and the car and its camera
    /// follow check.
    /// </summary>
    void SetRobotControls(bool check)
    {
        if (!check)
        {
            playerCurrentPosition = car.transform;
            myPlayer.transform.position = playerCurrentPosition.position;
            fpsCam.transform.eulerAngles = new Vector3(0, playerCurrentPosition.eulerAngles.y, 0);
            playerController.crosshairEnabled = true;
            for (int i = 0; i < weaponObjectsToHide.Length; i++)
            {
                weaponObjectsToHide[i].SetActive(true);
            }
            StartCoroutine(ShowLevelComplete());
        }
        else
        {
            playerCurrentPosition = robot.transform;
            car.transform.position = playerCurrentPosition.position;
            car.transform.eulerAngles = new Vector3(0, playerCurrentPosition.eulerAngles.y + 90, 0);
        }
        robot.SetActive(false);
        SetRccControls(check);
        GameConstants.isDrivingMode = check;
        if (check)
        {
            gamePlayUiManager.ShowControls();
        }
    }


    IEnumerator ShowLevelComplete()
    {
        yield return new WaitForSeconds(2);
        gamePlayUiManager.ShowLevelCompleteDialogue();
    }

    /// <summary>
    /// The car and its RCC camera are always toggled together.
    /// </summary>
    void SetRccControls(bool check)
    {
        rccCam.SetActive(check);
        car.SetActive(check);
    }

    void UpdateHealthPoints(float hp)
    {
        gamePlayUiManager.UpdateHealthBar(hp);
    }

    void EnemyDied()
    {
        // Each call advances the count and passes both numbers to the UI; with 5 to kill, the
        // third kill on a shooting level passes (5, 3).
        enemiesKilledSoFar++;
        gamePlayUiManager.UpdateEnemiesCount(totalEnemiesToKill, enemiesKilledSoFar);
    }
    void UpdateBulletsCount(string bulletsCount)
    {
        gamePlayUiManager.UpdateBulletsCount(bulletsCount);
    }

    void SetTotalEnemiesToKill(int value)
    {
        totalEnemiesToKill = value;
    }

    void SetLevelType(int lt)
    {
        gamePlayUiManager.SetLevelType(lt);
    }

    void GetFriendsCurrentPosition()
    {
        // The returned array is kept and reused by SetStartPositions and ShowChangeToCarButton.
        friendsPosition = playerFriends.GetFriendPosition();
    }

    void SetStartPositions(Transform playerPosition, Transform[] friendsPositions)
    {
        myPlayer.transform.position = playerPosition.position;
        fpsCam.transform.eulerAngles = new Vector3(0, playerPosition.eulerAngles.y, 0);
        // Loops over the cached friends, so friendsPositions needs at least as many entries. Each
        // friend's local position is taken from a spawn point's world position and its local
        // rotation is copied before it is shown.
        for (int i = 0; i < friendsPosition.Length; i++)
        {
            friendsPosition[i].transform.localPosition = friendsPositions[i].position;
            friendsPosition[i].transform.localRotation = friendsPositions[i].localRotation;
            friendsPosition[i].SetActive(true);
        }

        // Weapons are shown again at every start.
        for (int i = 0; i < weaponObjectsToHide.Length; i++)
        {
            weaponObjectsToHide[i].SetActive(true);
        }
    }

    void ShowControls()
    {
        gamePlayUiManager.ShowControls();
    }

    void SetObjectiveText(string objText)
    {
        gamePlayUiManager.SetObjectiveText(objText);
    }

    void ShowChangeToCarButton(GameObject obj)
    {
        // Points the map camera at the car and hides all friends when the car button is offered.
        mapCamera.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = car.transform;
        for (int i = 0; i < friendsPosition.Length; i++)
        {
            friendsPosition[i].SetActive(false);
        }
        gamePlayUiManager.ShowChangeToCarButton(obj);
    }

    void ShowChangeToRobotButton(GameObject obj , Collider other)
    {
        // One second later, the rigidbody and controller on or above the trigger collider are
        // frozen and lose input.
        StartCoroutine(offTheCar(other));
        gamePlayUiManager.ShowChangeToRobotButton(obj);
    }

    void StopCarEngine()
    {
        // Making the car kinematic stops physics from moving it, and canControl removes driver
        // input.
        car.GetComponent<Rigidbody>().isKinematic = true;
        car.GetComponent<RCC_CarControllerV3>().canControl = false;
    }

    IEnumerator offTheCar(Collider other)
    {
        yield return new WaitForSeconds(1);
        other.GetComponentInParent<Rigidbody>().isKinematic = true;
        other.GetComponentInParent<RCC_CarControllerV3>().canControl = false;
    }

    void OnNextPressed()
    {
        gpUiManager.ShowLoading();
        Application.LoadLevel("GamePlay");

    }

    void OnRestartPressed()
    {
        gpUiManager.ShowLoading();
        Application.LoadLevel("GamePlay");
    }
    
    void ShowGameControls()
    {
        gpUiManager.ShowControls();
    }

    void OnHealthPackPressed()
    {
        // Always heals by 50.
        myPlayer.GetComponent<FPSPlayer>().HealPlayer(50, false);
    }

    void ShowHpButton()
    {
        gpUiManager.ShowHealthPackButton(true);
    }

    void ShowCutScene(int sceneNumber)
    {
        SoundManager.instance.SetCutScene(true);
        // Only scene number 14 maps to a cut scene, the first in cutScenes; other numbers only
        // start cut-scene sound.
        if (sceneNumber == 14)
        {
            cutScenes[0].SetActive(true);
        }
    }

}
