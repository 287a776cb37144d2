using UnityEngine;

/// <summary>
/// The red dot that tells of challenges received and not yet seen in the challenge panel. The
/// count survives a restart.
/// </summary>
public class ChallengeAlert : MonoBehaviour
{
    private const string KEY_NEW_CHALLENGES = "KEY_NEW_CHALLENGES";

    public static ChallengeAlert Instance;

    public GameObject dot;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        CheckActive();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Counts one more unseen challenge.
    /// </summary>
    public void ActiveNew()
    {
        PlayerPrefs.SetInt(KEY_NEW_CHALLENGES, PlayerPrefs.GetInt(KEY_NEW_CHALLENGES, 0) + 1);
    }

    /// <summary>
    /// Called when the challenges have been seen.
    /// </summary>
    public void ClearNew()
    {
        PlayerPrefs.SetInt(KEY_NEW_CHALLENGES, 0);
        CheckActive();
    }

    public void CheckActive()
    {
        dot.SetActive(PlayerPrefs.GetInt(KEY_NEW_CHALLENGES, 0) > 0);
    }
}
