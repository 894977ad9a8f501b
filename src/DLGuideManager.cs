/// <summary>
/// Holds guide flags and reads guide progress from player data. FinishJumpMenu above 0 ends section
/// one and makes FirstInGame false. Section two needs FinishDLGuide to equal exactly 1.
/// </summary>
public class DLGuideManager : SingletonNoMono<DLGuideManager>
{
    public bool IsInSectionTwo;
    public bool IsInGestureGuide;
    public EGestureType GuideGesture;

    public bool SectionOneFinish()
    {
        return DataCenter.Instance.PlayerData.FinishJumpMenu > 0;
    }

    public bool SectionTwoFinish()
    {
        return DataCenter.Instance.PlayerData.FinishDLGuide == 1;
    }

    public bool FirstInGame()
    {
        return DataCenter.Instance.PlayerData.FinishJumpMenu == 0;
    }
}
