/*
 * Panel that starts with its skill button hidden, shows it on request, and resumes game time after
 * a reward.
 */
using UnityEngine;

public class DLGamePanel : UIBoxBase
{
    private GameObject mSkillBtn;

    protected override void OnCreate()
    {
        base.OnCreate();
        mSkillBtn = transform.Find("SkillBtn").gameObject;
        // Hidden until ShowSkillBtn is called.
        mSkillBtn.SetActive(false);
    }

    public void ShowSkillBtn()
    {
        mSkillBtn.SetActive(true);
    }

    /// <summary>
    /// The run goes on after a reward.
    /// </summary>
    public void GetGift()
    {
        TimeManager.Instance.GameResume();
    }
}
