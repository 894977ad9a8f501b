/*
 * Displays loading progress and rotating tips. A loader calls SetLoadingPercentage with values
 * from 0 to 100, which drive both the slider and the percent text. LateUpdate swaps in a new tip
 * every two seconds unless the last GetTip call reported a first game through its out parameter,
 * which freezes the current tip.
 */
using CatLib;
using TNet;
using UnityEngine;
using UnityEngine.UI;

using Bid;

public class DLLoadingPanel : UIBoxBase
{
	private const string NEW_VERSION_IMAGE = "Image/NewVersionUI/{0}";
	private const float CHANGE_TIP_TIME = 2.0f;

	private Slider ProcessSlider;
	private UIImage Logo;
	private UIText mText;
	private float processNum = 0.0f;
	private UGUI.PlayTween pt;
	private UIText mTips;
	private float mTimePass = 0.0f;
	private bool mFristGame = false;
	private UIImage BG2, LOGO2;

	protected override void OnCreate()
	{
		base.OnCreate();
		ProcessSlider = transform.Find( "ProcessSlider" ).GetComponent<Slider>();
		Logo = GetElement<UIImage>( "Logo" );
		mText = GetElement<UIText>( "Process" );
		mTips = GetElement<UIText>( "Tips" );
		pt = Logo.GetComponent<UGUI.PlayTween>();
        BG2 = GetElement<UIImage>("BG2");
        LOGO2 = GetElement<UIImage>("Logo2");
	}

	protected override void OnShow()
	{
		base.OnShow();
		processNum = 0.0f;

		if ( null != Logo && null != pt )
			pt.Play( true );

		if ( null != mTips )
			mTips.SetText( CfgCollectorManager.Instance.pLoadingTipsCfgReader.pList.GetTip( out mFristGame ) );

		// Swaps in the alternate background and logo only when V_Image_Function returns 1.
		if (1 == SingletonNoMono<SystemCaller>.Instance.V_Image_Function())
        {
            BG2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(NEW_VERSION_IMAGE, "DLL_BG")));
            LOGO2.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(NEW_VERSION_IMAGE, "LOGO2")));
        }
	}

	public void SetLoadingPercentage( float process )
	{
		mText.SetText( process.ToString() + "%" );
		// Converts a percentage to the slider's 0–1 range; for example, 45 shows "45%" and sets
		// the slider to 0.45.
		processNum = process * 0.01f;
		ProcessSlider.value = processNum;
	}

	protected void LateUpdate()
	{
		// GetTip sets this through its out parameter; while it is true, the first tip stays on
		// screen.
		if ( mFristGame )
			return;

		mTimePass += TimeManager.deltaTime;

		if ( mTimePass >= CHANGE_TIP_TIME )
		{
			if ( null != mTips )
				mTips.SetText( CfgCollectorManager.Instance.pLoadingTipsCfgReader.pList.GetTip( out mFristGame ) );

			// Resetting to 0 instead of subtracting the interval drops any overshoot, so each tip
			// shows for at least two seconds.
			mTimePass = 0;
		}
	}
}
