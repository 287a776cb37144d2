/*
 * Declares a UnityEvent that carries a Boolean and a string constant that names a message.
 */
using System;
using UnityEngine.Events;

public class SwitchServiceUnityEvent : UnityEvent<Boolean>
{
}

public class GameSparksMessage
{
    public const string SWITCH_SERVICE_MESSAG = "SWITCH_SERVICE_MESSAG";
}
