/// <summary>
/// A UI page that adds nothing to UIBoxBase's show and hide.
/// </summary>
public class DLPausePanel : UIBoxBase
{
}
