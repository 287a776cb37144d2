using System;

/// <summary>
/// Serializable lets instances of this class be serialized along with their public fields.
/// </summary>
[Serializable]
public class MissionChellenge
{
    public int indexMission;
    public int highScore;
    public int totalFail;
    public int totalPass;
    public int coinMission;
    public bool isPass;
    public bool isRecive;
    public string titleMission;
    public string contentMission;
    public string contentFail; 
    public EnumTickMission Condition_1;
    public EnumTickMission Condition_2;

    public MissionChellenge()
    {
    }

    /// <summary>
    /// Copies ten values onto the matching fields without checking them. It leaves Condition_1 and
    /// Condition_2 unchanged, so SetCondition must also be called to set up a mission fully.
    /// </summary>
    public void SetValue(int indexmission, int highscore, int totalfail, int totalpass, int coinmission,
        bool ispass, bool isrecive, string titlemission, string contentmission, string contentfail
        )
    {
        this.indexMission = indexmission;
        this.highScore = highscore;
        this.totalFail = totalfail;
        this.totalPass = totalpass;
        this.coinMission = coinmission;
        this.isPass = ispass;
        this.isRecive = isrecive;
        this.titleMission = titlemission;
        this.contentMission = contentmission;
        this.contentFail = contentfail;
    }

    /// <summary>
    /// Sets both conditions together, and each call overwrites both.
    /// </summary>
    public void SetCondition(EnumTickMission condition_1, EnumTickMission condition_2)
    {
        this.Condition_1 = condition_1;
        this.Condition_2 = condition_2;
    }

}

/// <summary>
/// Nothing in this class keeps the three summary fields consistent with ListMission.
/// </summary>
[Serializable]
public class JsonMissionData
{
    public int cointMissionGiffBox;
    public int countMissionPass;
    public bool isCompleteMission;
    /// <summary>
    /// Starts as an empty list, so a new instance can be added to without a null check.
    /// </summary>
    public System.Collections.Generic.List<MissionChellenge> ListMission = new System.Collections.Generic.List<MissionChellenge>();
   
    public JsonMissionData() { }

}
