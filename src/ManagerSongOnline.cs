/*
 * Exposes GameManager's online song list by index and count through a static Instance that each
 * Awake overwrites, so the copy that wakes last wins.
 */
using UnityEngine;
using WMG_ScrollRect;

public class ManagerSongOnline : MonoBehaviour
{
    public static ManagerSongOnline Instance;
    void Awake()
    {
        Instance = this;
    }

    // Getter data list
    public SongProperty getListContent(int index)
    {
        return GameManager.Instance.ListSongOnline[index];
    }
    public int getListLength()
    {
        return GameManager.Instance.ListSongOnline.Count;
    }
}
