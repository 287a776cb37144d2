/*
 * Keeps one instance as the global Instance and destroys any later duplicate's game object in
 * Awake. Exposes MatchMakingPlayer's player list by index, along with its count.
 */
using UnityEngine;

public class ManagerItemAvatarOnline : MonoBehaviour
{
    public static ManagerItemAvatarOnline Instance;

    public int limitLast;
    public int limitFirst;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    // Getter data list
    public PlayerInfo getListContent(int index)
    {
        return MatchMakingPlayer.Instance.listPlayerInfo[index];
    }
    public int getListLength()
    {
        return MatchMakingPlayer.Instance.listPlayerInfo.Count;
    }
}
