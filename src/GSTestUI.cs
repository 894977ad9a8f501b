using UnityEngine;
using System;

public class GSTestUI : GameState
{
    public GSTestUI()
	{
		// Reports itself as the main game state, not a separate test state.
		mGameState = EGameState.GSMain;
	}
	
	protected override void OnGameStateInit()
    {
    	
		base.OnGameStateInit();
		// Builds the panel through the manager's current state, which may differ from this
		// instance.
		DLGamePanel p = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLGamePanel>(null, null);
		p.Show();
	}

	private void ReachFun(System.Object sender, System.Timers.ElapsedEventArgs e)
    {
    	
    }
 }
