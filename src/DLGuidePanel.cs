/*
 * Runs a tutorial overlay through timed coroutines. OnShow does nothing once section two is
 * finished. Otherwise, section one starts all swipe prompts at fixed seconds after show; each
 * prompt pauses the game and sets the expected gesture, and Update resumes play and hides the
 * prompts when the player makes that gesture. Section two runs when section one is done and
 * IsInSectionTwo is set. It starts the monster, dash and final steps, each of which acts only in
 * the "GameScreen" scene. The fake buttons chain the public Victory, MainMenu and PassSelect steps
 * from outside, and the begin button sets IsInSectionTwo for the next show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EnumDataDef;
using ArrayExtension;
using WeChatWASM;
using System;
using System.Collections;
using System.Collections.Generic;

public class DLGuidePanel : UIBoxBase
{
	private GameObject Left;
	private GameObject Right;
	private GameObject Up;
	private GameObject Down;
	private GameObject AwardSpace;
	private GameObject Victory;
	private GameObject MainMenu;
	private GameObject MonsterAttack;
	private GameObject PassSelect;
	private GameObject Dash;
	private GameObject Final;
	private UIImage DialogText;
	private UIButton FakeNextBtn;
	private UIButton FakeUseChartBtn;
	private UIButton FakeBeginGameBtn;
	private UIButton FakeDashBtn;
	/// <summary>
	/// Collects every step object so SetGameObjInactive can hide them all together.
	/// </summary>
	private List<GameObject> MoveList;
	/// <summary>
	/// The gesture Update waits for; steps that show no swipe prompt set it to None.
	/// </summary>
	private EGestureType gesture = EGestureType.Left;
	/// <summary>
	/// Passed to the running role's Dash when the sprint button is pressed.
	/// </summary>
	private int DashID = 20003;
	/// <summary>
	/// Once true, SetInactive hands control back to the player instead of locking it.
	/// </summary>
	private bool IsFinishAwardSpace = false;
	/// <summary>
	/// Update reacts to gestures only while this is true; FinishAwardSpace and the section-two
	/// branch clear it.
	/// </summary>
	private bool IsInSectionOne = false;
	static Action< bool > ez;
	private float stopTime;

	protected override void OnCreate()
	{
		base.OnCreate();
		Left = transform.Find( "Section/Left" ).gameObject;
		Right = transform.Find( "Section/Right" ).gameObject;
		Up = transform.Find( "Section/Up" ).gameObject;
		Down = transform.Find( "Section/Down" ).gameObject;
		AwardSpace = transform.Find( "Section/AwardSpace" ).gameObject;
		Victory = transform.Find( "Section/VictoryPanel" ).gameObject;
		MainMenu = transform.Find( "Section/MainMenuPanel" ).gameObject;
		MonsterAttack = transform.Find( "Section/MonsterAttack" ).gameObject;
		PassSelect = transform.Find( "Section/PassSelectPanel" ).gameObject;
		Dash = transform.Find( "Section/Dash" ).gameObject;
		Final = transform.Find( "Section/Final" ).gameObject;
		FakeNextBtn = GetElement<UIButton>( "Section/VictoryPanel/NextBtn(Fake)" );
		FakeNextBtn.OnBindEventClick( OnButtonClick );
		FakeUseChartBtn = GetElement<UIButton>( "Section/MainMenuPanel/UseCharactarBtn(Fake)" );
		FakeUseChartBtn.OnBindEventClick( OnButtonClick );
		FakeBeginGameBtn = GetElement<UIButton>( "Section/PassSelectPanel/BeginBtn(Fake)" );
		FakeBeginGameBtn.OnBindEventClick( OnButtonClick );
		FakeDashBtn = GetElement<UIButton>( "Section/Dash/SprintBtn" );
		FakeDashBtn.OnBindEventClick( OnButtonClick );
		MoveList = new List<GameObject>();
		MoveList.Add( Left );
		MoveList.Add( Right );
		MoveList.Add( Up );
		MoveList.Add( Down );
		MoveList.Add( AwardSpace );
		MoveList.Add( Victory );
		MoveList.Add( MainMenu );
		MoveList.Add( PassSelect );
		MoveList.Add( MonsterAttack );
		MoveList.Add( Dash );
		MoveList.Add( Final );
	}

	protected override void OnShow()
	{
		base.OnShow();

        // On a first game, input stays disabled until the first prompt re-enables it.
        if ( !DLGuideManager.Instance.SectionTwoFinish() )
		{
            if ( DLGuideManager.Instance.FirstInGame() )
			{
                PlayerControlManager.Instance.SetControllable( false );
			}
            if ( !DLGuideManager.Instance.SectionOneFinish() )
			{
				IsInSectionOne = true;
                DLGuideManager.Instance.IsInGestureGuide = true;
				// All delays count from OnShow, not from the previous step, so a step fires on
				// schedule whether or not the previous prompt was answered.
				StartCoroutine( LeftStep( 4.2f ) );
				StartCoroutine( RightStep( 6.5f ) );
				StartCoroutine( UpStep( 8.7f ) );
				StartCoroutine( DownStep( 11.4f ) );
				StartCoroutine( AwardSpaceStep( 13.0f ) );//打开领奖界面
				StartCoroutine( FinishAwardSpace( 14.0f ) ); //引导*结束
			}
			else if ( DLGuideManager.Instance.SectionOneFinish() && DLGuideManager.Instance.IsInSectionTwo )
			{
				IsInSectionOne = false;
				StartCoroutine( MonsterAttackStep( 1.0f ) );
				StartCoroutine( FinishMonsterAttack( 3.5f ) );
				StartCoroutine( DashStep( 9.3f ) );
				StartCoroutine( FinalStep( 17.0f ) );
				StartCoroutine( FinishAllStep( 20.5f ) );
            }
		}
	}

	private void OfficialPanel()
	{
		// Tests bit 0x02 of the control value; the masked result is 2 only when that bit is set.
		// The official-account panel appears only when the bit is set and WeChatGift is 0, and in
		// that case Victory is shown only after that panel hides.
		int state = SingletonNoMono<SystemCaller>.Instance.OfficialAccount_Control() & 0x02;
		if ( state == 2 && DataCenter.Instance.PlayerData.WeChatGift == 0 )
		{
			PlayerData pd = DataCenter.Instance.PlayerData;
			// Raises FinishJumpMenu to at least 1, keeping any larger value.
			if ( pd.FinishJumpMenu <= 0 ) pd.FinishJumpMenu = 1;
			pd.SaveConfigData();
			XCOfficialPanel XCOP = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<XCOfficialPanel>();
			if ( XCOP != null )
			{
				XCOP.OnOfficialHide = () => { Victory.SetActive( true ); };
				XCOP.Show();
			}
		}
		else
		{
			Victory.SetActive( true );
		}
	}

    protected override void OnHide()
	{
		base.OnHide();
		SetInactive();
        SetGameObjInactive();
	}

	private void Update()
	{
        // Requires the panel to be shown, the player's gesture to match the expected one, section
        // one to be active and the game not to be in the lottery state.
        if ( mIsShow && PlayerControlManager.Instance.pGesture == gesture && IsInSectionOne 
            && GameStateManager.Instance.pCurrentGS.pGameState!=EGameState.GSLottery )
		{
			// Resumes the pause set by the step coroutine, then hides the prompt; control stays
			// enabled until the award step finishes.
			TimeManager.Instance.GameResume();
			SetInactive();
		}
	}

	private void SetInactive()
	{
        // Acts only before section one is recorded as finished, so later calls leave the player's
        // control untouched.
        if ( !DLGuideManager.Instance.SectionOneFinish() )
		{
            SetGameObjInactive();
			if ( IsFinishAwardSpace )
			{
				PlayerControlManager.Instance.SetControllable( true );
			}
            else
            {
                PlayerControlManager.Instance.SetControllable(false);
            }
		}
	}

	public void SetGameObjInactive()
	{
		foreach( var go in MoveList )
		{
			// Hides any step that is active, so calling this repeatedly is harmless.
			if ( go.activeInHierarchy || go.activeSelf  )
			{
				go.SetActive( false );
			}
		}
	}

    protected override void OnButtonClick(GameObject go)
	{
		if ( FakeNextBtn.gameObject == go )
		{
			Hide();
			GameStateManager.Instance.ChangeGS<GSMain>();
		}
		else if ( FakeUseChartBtn.gameObject == go )
		{
			Hide();
			var dlPassSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPassSelectPanel>( null );
			if ( null != dlPassSelectPanel )
			{
				dlPassSelectPanel.Show();
				PassSelectStep();
			}
		}
		else if ( FakeBeginGameBtn.gameObject == go )
		{
			// The game state switch and the section-two flag happen only inside the GiftClickList
			// callback for the current pass's beforePass list, while Hide runs right away.
			UIManager.Instance.GiftClickList(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].beforePass, (flag) => 
			{
				GameStateManager.Instance.ChangeGS<GSGame>();
				DLGuideManager.Instance.IsInSectionTwo = true;
			} ) ;

			Hide();
		}
		else if ( FakeDashBtn.gameObject == go )
		{
			// Resumes the pause set by DashStep before dashing, then clears the prompt.
			TimeManager.Instance.GameResume();
			RoleService.Instance.GetRunningRole().Dash( DashID );
            SetGameObjInactive();
		}
	}

	private IEnumerator BeginBtnEffectOver()
	{
		yield return null;
		DataCenter.Instance.PassData.LastLevelGamePass = DataCenter.Instance.PassData.curGamePass;
		EnergyManager.Instance.EneryPassInfoAction();
	}

	private IEnumerator LeftStep( float time )
	{
		// Each swipe step enables input, records the expected gesture both here and on
		// DLGuideManager, shows its prompt and pauses the game; the next three steps follow the
		// same pattern.
		yield return new WaitForSeconds( time );
		PlayerControlManager.Instance.SetControllable( true );
		gesture = EGestureType.Left;
        DLGuideManager.Instance.GuideGesture = EGestureType.Left;
		Left.SetActive( true );
		TimeManager.Instance.GamePause();
	}

	private IEnumerator RightStep( float time )
	{
		yield return new WaitForSeconds( time );
		PlayerControlManager.Instance.SetControllable( true );
		gesture = EGestureType.Right;
		DLGuideManager.Instance.GuideGesture = EGestureType.Right;
		Right.SetActive( true );
		TimeManager.Instance.GamePause();
	}

	private IEnumerator UpStep( float time )
	{
		yield return new WaitForSeconds( time );
		PlayerControlManager.Instance.SetControllable( true );
		gesture = EGestureType.Up;
		DLGuideManager.Instance.GuideGesture = EGestureType.Up;
		Up.SetActive( true );
		TimeManager.Instance.GamePause();
	}

	private IEnumerator DownStep( float time )
	{
		yield return new WaitForSeconds( time );
		PlayerControlManager.Instance.SetControllable( true );
		gesture = EGestureType.Down;
		DLGuideManager.Instance.GuideGesture = EGestureType.Down;
		Down.SetActive( true );
		TimeManager.Instance.GamePause();
	}

    private IEnumerator AwardSpaceStep( float time )
    {
        yield return new WaitForSeconds( time );
        gesture = EGestureType.None;
        AwardSpace.SetActive( true );
    }

    /// <summary>
    /// Ends section one locally. Update stops reacting, the manager leaves gesture-guide mode, and
    /// SetInactive gives control back because IsFinishAwardSpace is now true.
    /// </summary>
    private IEnumerator FinishAwardSpace( float time )
    {
        yield return new WaitForSeconds( time );
        IsFinishAwardSpace = true;
        IsInSectionOne = false;
        DLGuideManager.Instance.IsInGestureGuide = false;
        SetInactive();
    }

    public void VictoryStep()
	{
		Show();
		OfficialPanel();
	}

	public void MainMenuStep()
	{
		Show();
		MainMenu.SetActive( true );
	}

	public void PassSelectStep()
	{
		Show();
		PassSelect.SetActive( true );
	}


	private IEnumerator MonsterAttackStep( float time )
	{
		yield return new WaitForSeconds( time );
		// Each section-two step checks the scene so it does nothing if the player has left the
		// game scene before the delay ends.
		if (SceneManager.GetActiveScene().name == "GameScreen")
		{
			gesture = EGestureType.None;
			MonsterAttack.SetActive( true );
		}
	}

	private IEnumerator FinishMonsterAttack( float time )
	{
		yield return new WaitForSeconds( time );
		if (SceneManager.GetActiveScene().name == "GameScreen")
		{
			SetGameObjInactive();
		}
	}
	private IEnumerator DashStep( float time )
	{
		yield return new WaitForSeconds( time );
		if (SceneManager.GetActiveScene().name == "GameScreen")
		{
			Dash.SetActive( true );
			TimeManager.Instance.GamePause();
		}
	}

	private IEnumerator FinalStep( float time )
	{
		yield return new WaitForSeconds( time );
		if (SceneManager.GetActiveScene().name == "GameScreen")
		{
			gesture = EGestureType.None;
			Final.SetActive( true );
		}
	}


	private IEnumerator FinishAllStep( float time )
	{
		yield return new WaitForSeconds( time );
		if (SceneManager.GetActiveScene().name == "GameScreen")
		{
			SetGameObjInactive();
            PlayerData pd = DataCenter.Instance.PlayerData;
            pd.FinishDLGuide = 1;
			// The skill button is revealed only after the whole guide completes.
			var gamePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGamePanel>();
			gamePanel.ShowSkillBtn();
		}
	}

}
