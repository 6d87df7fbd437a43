/*
 * Runs one level. Start loads the hero prefab, sets which physics layers ignore each other, spawns
 * and starts the hero, wires the camera and UI panels, and shows the intro panel. Play stays
 * frozen because _onPause starts true, until LevelGo clears it. Each unpaused Update counts
 * TotalTime down, moves the camera, paces footstep sounds, and turns arrow keys or drags into hero
 * run commands. Level objects report keys, time prizes, the exit and deaths back here; these
 * update the panels and end the game through the win or lose panel. DigoLife handles saving, lives
 * and navigation.
 */
using UnityEngine;
using IxradexFramework.Helpers;

public class LevelContoller : MonoBehaviour
{
    public float TotalTime = 30;
    /// <summary>
    /// ShowPausePanel and ShowTutorialPanel set this again; HidePausePanel, HideTutorialPanel and
    /// LevelGo clear it.
    /// </summary>
    private bool _onPause = true;

    public bool Tutorial = false;
    public bool CanMoveUp = true;
    public bool CanMoveRight = true;
    public bool CanMoveDown = true;
    public bool CanMoveLeft = true;

    public Vector2 StartPosition = new Vector2(0.0f, 0.0f);
    public HeroMoveDirection HeroRunDir = HeroMoveDirection.Right;

    public LevelCameraLogic CameraLogic;

    public ExitLogic ExitLogic;

    public PanelPauseUI PanelPause;
    public PanelLoseUI PanelLose;
    public PanelWinUI PanelWin;
    public PanelTutorialUI PanelTutorial;
    public PanelActionUI PanelAction;
    public PanelIntroUI PanelIntro;

    private AudioSource _audio;
    public AudioClip AudioClick;
    public AudioClip AudioKeyCollected;
    public AudioClip AudioTimeCollected;
    public AudioClip AudioRollStartCollected;

    public AudioClip AudioBlow1;
    public AudioClip AudioHurryUp;
    public AudioClip AudioTimeTick;
    public AudioClip AudioGameLose;
    public AudioClip AudioGameWin;
    public AudioClip AudioButtonTap;
    public AudioClip AudioJumpYo;
    public AudioClip AudioHeroMove;
    /// <summary>
    /// Footstep pacing: while on, Update plays AudioHeroMove every 0.2 s of grounded movement.
    /// </summary>
    private bool _soundHeroModeOn = false;
    private float _soundHeroMoveStepTime = 0.2f;
    private float _soundHeroMoveTime;

    private GameObject _heroPref;
    private int _goldKeyCollected;
    private HeroMan _hero;
    private bool _gameIsEnd = false;
    private bool _inited = false;

    /// <summary>
    /// One-shot guards, so restart, the lose panel and the exit event each take effect only once
    /// per level load.
    /// </summary>
    private bool _inRestartDo = false;
    private bool _isShowedLosePanel = false;
    private bool _isHeroOnExit = false;

    private bool _fingerDown = false;
    private bool _androInMove = false;
    private Vector3 fingerStart = Vector2.zero;
    private Vector3 fingerEnd = Vector2.zero;
    private Vector2 _currTapPos = Vector2.zero;


	void Awake ()
    {
        DigoLife.Init();
        // Hands DigoLife a callback that runs BackPressed.
        DigoLife.ScreenInit(delegate()
        {
            BackPressed();
        });
    }

    void Start ()
    {
        _audio = GetComponent<AudioSource>();

        InitPrefabs();

		// IgnoreLayerCollision changes Unity's global layer collision matrix, so these pairs stop
		// colliding for every object on those layers, not only this level's objects.
		Physics.IgnoreLayerCollision(8, 10, true);

		Physics.IgnoreLayerCollision(11, 8, true);
		Physics.IgnoreLayerCollision(11, 10, true);

		Physics.IgnoreLayerCollision(12, 10, true);
		Physics.IgnoreLayerCollision(12, 11, true);
		Physics.IgnoreLayerCollision(12, 8, true);

		Physics.IgnoreLayerCollision(13, 10, true);
		Physics.IgnoreLayerCollision(13, 12, true);

		Physics.IgnoreLayerCollision(14, 8, true);
		Physics.IgnoreLayerCollision(14, 9, true);
		Physics.IgnoreLayerCollision(14, 10, true);
		Physics.IgnoreLayerCollision(14, 11, true);
		Physics.IgnoreLayerCollision(14, 12, true);
		Physics.IgnoreLayerCollision(14, 13, true);

		Physics.IgnoreLayerCollision(15, 8, true);
		Physics.IgnoreLayerCollision(15, 10, true);
		Physics.IgnoreLayerCollision(15, 12, true);
		Physics.IgnoreLayerCollision(15, 13, true);

        // StartPosition.x becomes world X and StartPosition.y becomes world Z, because
        // GenerateHero places the hero on the ground plane.
        _hero = GenerateHero(StartPosition.x, StartPosition.y);
        _hero.Init(this);

        _hero.SetMightMoveDir(CanMoveUp, CanMoveRight, CanMoveDown, CanMoveLeft);
        _hero.FixPosition();
        _hero.NextMove(HeroRunDir);

        // Init has to come first so the camera's starting height is captured before the first
        // placement.
        CameraLogic.Init();
        CameraLogic.UpdateCameraPos(_hero, false);

        PanelWin.Init(this);
        PanelLose.Init(this);
        PanelPause.Init(this);

        if (PanelTutorial != null)
            PanelTutorial.Init(this);

        PanelAction.Init(this);
        PanelIntro.Init(this);
        PanelAction.UpdateTime(TotalTime);

        // In non-tutorial levels the panel is destroyed and the reference nulled, so the null
        // checks in BackPressed and ShowTutorialPanel skip it afterwards.
        if(!Tutorial && PanelTutorial != null)
        {
            Destroy(PanelTutorial.gameObject);
            PanelTutorial = null;
        }

        PanelIntro.InitLevelData();
        PanelIntro.Show();

        OnScreenSizeChange();

        DigoLife.OnScreenLoaded();

        // OnApplicationPause does nothing until this is set.
        _inited = true;
	}

    private void InitPrefabs()
    {
        _heroPref = Resources.Load("Prefabs/HeroPref", typeof(GameObject)) as GameObject;
    }

    public HeroMan GenerateHero(float x, float y)
    {
        // The clone is spawned at the origin with no parent, so the local position set next is
        // also its world position, with Y fixed at 0.
        GameObject heroObj = Instantiate(_heroPref, Vector3.zero, Quaternion.identity) as GameObject;
        heroObj.transform.localPosition = new Vector3(x, 0, y);
        heroObj.transform.localScale = Vector3.one;
        HeroMan hero = heroObj.GetComponent<HeroMan>();
        return hero;
    }

    /// <summary>
    /// This acts only while play is running. Going to background shows the pause panel and sets
    /// _onPause, so the matching resume call returns early and does not show the panel a second
    /// time.
    /// </summary>
    public void OnApplicationPause(bool pausing)
    {
        if (!_inited)
            return;

        if (_onPause || _gameIsEnd)
            return;

        DigoLife.GameLife.OnApplicationPause(pausing);
        ShowPausePanel();
    }

    private void OnScreenSizeChange()
    {
        DisplayHelper.UpdateScreenSacle();
    }

    void OnDestroy()
    {
        
    }

    public void SoundClick()
    {
        _audio.PlayOneShot(AudioClick);
    }

    public void SoundDoorOpen1()
    {
    }
    public void SoundDoorClose1()
    {
    }

    public void SoundHurryUp()
    {
        _audio.PlayOneShot(AudioHurryUp);
    }

    public void SoundTimeTick()
    {
        _audio.PlayOneShot(AudioTimeTick);
    }

    public void SoundGroundButtonClick1()
    {
        _audio.PlayOneShot(AudioButtonTap);
    }

    public void SoundButtonJumpClick()
    {
        _audio.PlayOneShot(AudioButtonTap);
    }

    public void SoundWin()
    {
        _audio.PlayOneShot(AudioGameWin);
    }

    public void SoundLose()
    {
        _audio.PlayOneShot(AudioGameLose);
    }

    public void SoundGoldKey()
    {
        _audio.PlayOneShot(AudioKeyCollected);
    }

    public void SoundPrizeTime()
    {
        _audio.PlayOneShot(AudioTimeCollected);
    }

    public void SoundExitActivated()
    {
    }

    public void SoundTrapHlop()
    {
    }

    public void SoundHeroJump()
    {
        _audio.PlayOneShot(AudioJumpYo);
    }

    public void SoundRollStart()
    {
        _audio.PlayOneShot(AudioRollStartCollected);
    }

    private void SoundHeroMoveDo()
    {
        _audio.PlayOneShot(AudioHeroMove);
    }

    /// <summary>
    /// Repeated calls while footsteps are already on are ignored, so the timer is not restarted.
    /// Starting it at the step time makes the first footstep play on the next grounded Update.
    /// </summary>
    public void SoundHeroMovePlay()
    {
        if (_soundHeroModeOn)
            return;

        _soundHeroModeOn = true;
        _soundHeroMoveTime = _soundHeroMoveStepTime;
    }

    public void SoundHeroMoveStop()
    {
        _soundHeroModeOn = false;
    }

    public void DoTest()
    {

    }

    #region BACK
    /// <summary>
    /// Back-action priority: ignored while the intro is shown; otherwise it closes the tutorial,
    /// pauses a running game, or closes the pause panel. In any other state, including the win and
    /// lose panels, it goes to the map.
    /// </summary>
    void BackPressed()
    {
        if (PanelIntro.IsShowed)
            return;

        if (PanelTutorial != null && PanelTutorial.IsShowed)
        {
            HideTutorialPanel();
            return;
        }

        if (!PanelPause.IsShowed && !_gameIsEnd)
        {
            ShowPausePanel();
            return;
        }


        if (PanelPause.IsShowed)
        {
            HidePausePanel();
            return;
        }
        

        if (PanelLose.IsShowed)
        {
            GoToMap();
            return;
        }

        if (PanelWin.IsShowed)
        {
            GoToMap();
            return;
        }

        GoToMap();
    }

    public void GoToMap()
    {
        DigoLife.GoToMap(false);
    }

    /// <summary>
    /// _inRestartDo blocks a second navigation request. A non-tutorial restart with no lives left
    /// (LivesLeft of 0 or below) goes to the map instead of reloading the level.
    /// </summary>
    public void RestartLevel(bool withLiveDie)
    {
        if (_inRestartDo)
            return;
        _inRestartDo = true;

        if (Tutorial)
            DigoLife.GoToTutorialLevel();
        else
        {
            if (DigoLife.UserState.LivesLeft() <= 0)
                DigoLife.GoToMap(false);
            else
                DigoLife.GoToLevel();
        }
    }

    private void ShowPausePanel()
    {
        _onPause = true;
        PanelPause.Show();
    }

    public void HidePausePanel()
    {
        PanelPause.Hide();
        _onPause = false;
    }

    /// <summary>
    /// This costs one life and saves the game before showing the panel. dieNum is -1 for a time-out
    /// and carries the death animation number otherwise.
    /// </summary>
    private void ShowLosePanel(bool isTimeEnd, int dieNum)
    {
        if (_isShowedLosePanel)
            return;
        _isShowedLosePanel = true;
        _gameIsEnd = true;
        DigoLife.UserState.LiveDied();
        DigoLife.SaveGame();

        if (isTimeEnd)
            PanelLose.SetAsTimeEnd();
        else
            PanelLose.SetAsDieEnd(dieNum);

        SoundLose();
        PanelLose.Show();
    }

    /// <summary>
    /// This method has no guard of its own; OnHeroInExit prevents it from running twice through
    /// _isHeroOnExit.
    /// </summary>
    private void ShowWinPanel()
    {
        _gameIsEnd = true;
        SoundWin();
        PanelWin.Show();
    }

    public void ShowTutorialPanel(int step)
    {
        if (PanelTutorial == null)
            return;

        _onPause = true;
        PanelTutorial.Show(step);
    }

    public void HideTutorialPanel()
    {
        PanelTutorial.Hide();
        _onPause = false;
    }
    #endregion

    /// <summary>
    /// In tutorial levels, showing step 1 sets _onPause again right away, so play waits until that
    /// panel is hidden.
    /// </summary>
    public void LevelGo()
    {
        _onPause = false;

        _isShowedLosePanel = false;

        if(Tutorial)
            ShowTutorialPanel(1);
    }

    /// <summary>
    /// Pickups and spawners choose between these checks. RollstoneStarterLogic stops on either
    /// pause or game end. JumperLogic and RollstoneLogic check only the pause, so they keep
    /// animating and rolling after a win or loss.
    /// </summary>
    public bool IsGameNotUpdating()
    {
        return _gameIsEnd || _onPause;
    }

    public bool IsGameOnPause()
    {
        return _onPause;
    }

    public bool IsGameEnd()
    {
        return _gameIsEnd;
    }

    #region EVENT
    public void OnHeroInExit()
    {
        if (_isHeroOnExit)
            return;

        _isHeroOnExit = true;

        // Passes -1 as the level number in the tutorial.
        _hero.WinAnimation(Tutorial ? -1 : DigoLife.UserState.LevelNumber);

        if (Tutorial)
            DigoLife.UserState.IsTutorialCompleted = true;
        else
            DigoLife.OnLevelCompleted(DigoLife.UserState.LevelNumber);

        DigoLife.SaveGame();

        ShowWinPanel();
    }

    public void NextToWin()
    {
        GoToMap();
    }

    void OnTimeEnd()
    {
        // Ignored once the game has ended, so a time-out after a win or a death changes nothing.
        if (_gameIsEnd)
            return;

        _hero.LoseTimeAnimation();       
        ShowLosePanel(true, -1);
    }

    public void OnHeroDie(int loseAnimNum)
    {
        // Only the first death counts; later OnHeroDie calls, such as a second hazard touched in
        // the same frame, return here.
        if (_gameIsEnd)
            return;

        _hero.LoseBadAnimation(loseAnimNum);
        ShowLosePanel(false, loseAnimNum);
    }

    public void OnMoneyCollected()
    {

    }

    public void OnGoldKeyCollected()
    {
        SoundGoldKey();

        _goldKeyCollected += 1;
        PanelAction.ShowGoldKey(_goldKeyCollected);

        // From the third key on, the exit is activated and the panel told that all keys are
        // collected.
        if(_goldKeyCollected >= 3)
        {
            ExitLogic.Activate();
            PanelAction.OnAllKeysCollected();
            SoundExitActivated();
        }
    }

    public void OnPrizeTimeCollected(PrizeTimes addTime)
    {
        SoundPrizeTime();

        // 5 seconds is also used for any PrizeTimes value without a case below. Example: Second15
        // with 12.3 s left gives 27.3 s.
        float addTimeSeconds = 5;

        switch (addTime)
        {
            case PrizeTimes.Second5:
                addTimeSeconds = 5;
                break;
            case PrizeTimes.Second15:
                addTimeSeconds = 15;
                break;
            case PrizeTimes.Second30:
                addTimeSeconds = 30;
                break;
        }

        TotalTime += addTimeSeconds;

        PanelAction.OnAddTime(addTime);
    }

    public void SetActionArrowIdle()
    {
        PanelAction.TouchMove(MoveDirection.None);
    }


    
    #endregion

    void Update()
    {
        // DigoLife.Update runs every frame, even while paused or after the game has ended.
        DigoLife.Update();

        if (_onPause)
            return;

        if (_gameIsEnd)
            return;

        TotalTime -= Time.deltaTime;
        PanelAction.UpdateTime(TotalTime);

        // When time runs out in mid-jump, the loss is deferred: the countdown stays at 0, the rest
        // of Update still runs, and the check repeats every frame until the hero lands, unless the
        // game ends first.
        if (TotalTime <= 0)
        {
            TotalTime = 0;
            PanelAction.UpdateTime(TotalTime);

            if (!_hero.InJump())
            {
                OnTimeEnd();
                return;
            }
        }

        CameraLogic.UpdateCameraPos(_hero, true);

        // Footsteps are paced only while the hero is not jumping; the timer does not advance in
        // the air.
        if (_soundHeroModeOn && !_hero.InJump())
        {
            _soundHeroMoveTime += Time.deltaTime;
            if (_soundHeroMoveTime >= _soundHeroMoveStepTime)
            {
                SoundHeroMoveDo();
                _soundHeroMoveTime = 0;
            }
        }

        // The else-if chain takes one arrow per frame, in the order Up, Down, Left, Right.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _hero.DoRunUp();
            PanelAction.TouchMove(MoveDirection.Up);
        }
        else
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _hero.DoRunDown();
            PanelAction.TouchMove(MoveDirection.Down);
        }
        else
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _hero.DoRunLeft();
            PanelAction.TouchMove(MoveDirection.Left);
        }
        else
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            _hero.DoRunRight();
            PanelAction.TouchMove(MoveDirection.Right);
        }

        // On touch devices Unity reports the first touch as mouse button 0 by default, so this
        // path handles both mouse drags and finger swipes.
        if (Input.GetMouseButtonDown(0))
        {
            fingerStart = Input.mousePosition;
            fingerEnd = Input.mousePosition;
            _fingerDown = true;
        }

        if (Input.GetMouseButton(0) && _fingerDown)
        {
            fingerEnd = Input.mousePosition;

            // Either axis passing the tolerance triggers a swipe, and the larger axis picks the
            // direction. For example, a drag of +40 x and -15 y that passes the tolerance counts
            // as right. When both axes are equal, the drag counts as vertical.
            if (Mathf.Abs(fingerEnd.x - fingerStart.x) > GestHelpers.SwipeTolerance ||
                Mathf.Abs(fingerEnd.y - fingerStart.y) > GestHelpers.SwipeTolerance)
            {
                if (Mathf.Abs(fingerStart.x - fingerEnd.x) > Mathf.Abs(fingerStart.y - fingerEnd.y))
                {
                    if (fingerEnd.x - fingerStart.x > 0)
                    {
                        //right swipe
                        _hero.DoRunRight();
                        PanelAction.TouchMove(MoveDirection.Right);
                    }
                    else
                    {
                        //left swipe
                        _hero.DoRunLeft();
                        PanelAction.TouchMove(MoveDirection.Left);
                    }
                }
                else
                {
                    if (fingerEnd.y - fingerStart.y > 0)
                    {
                        //up swipe
                        _hero.DoRunUp();
                        PanelAction.TouchMove(MoveDirection.Up);
                    }
                    else
                    {
                        //down swipe
                        _hero.DoRunDown();
                        PanelAction.TouchMove(MoveDirection.Down);
                    }
                }
                // Moving the start point to the current point lets one continuous drag fire
                // several swipes; an L-shaped drag gives right, then up.
                fingerStart = fingerEnd;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            fingerStart = Vector2.zero;
            fingerEnd = Vector2.zero;
            _fingerDown = false;
        }
    }

    void OnGUI()
    {
        DigoLife.OnGUI();
    }

}
