/*
 * One selectable game entry; its id also serves as the icon lookup key.
 */
using UnityEngine;

public class SelectGameData
{
    public string id;
    public string name;
    public GameType gameType;
}
