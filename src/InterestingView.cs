/*
 * Builds the interest checklist: each toggle gets its label from InterestingConfig.INTERESTINGS by
 * position, then the player's saved indices switch the matching toggles on.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterestingView : BaseView
{
    [SerializeField] private List<InterestingToggle> interestingToggle;

    protected override void OnInit()
    {
        base.OnInit();
        InitData();
    }

    private void InitData()
    {
        for (int i = 0; i < interestingToggle.Count; i++)
        {
            interestingToggle[i].SetData(InterestingConfig.INTERESTINGS[i],false);
        }
        LoadIsInteresting();
    }

    /// <summary>
    /// Returns the positions of checked toggles, so toggles 0 and 2 checked gives [0, 2], the same
    /// index form LoadIsInteresting reads back.
    /// </summary>
    public List<int> GetIsInteresting()
    {
        var interestings = new List<int>();
        for (int i = 0; i < interestingToggle.Count; i++)
        {
            if (interestingToggle[i].CheckIsOn())
            {
                interestings.Add(i);
            }
        }

        return interestings;
    }

    public void LoadIsInteresting()
    {
        for (int i = 0; i < PlayerManager.Instance.Player.interestings.Length; i++)
        {
            interestingToggle[PlayerManager.Instance.Player.interestings[i]].SetInterestingToggle();
        }
    }
}
