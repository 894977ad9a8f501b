/// <summary>
/// A UI page with only UIBoxBase's show and hide behaviour.
/// </summary>
public class DLPassSelectPanel : UIBoxBase
{
}
