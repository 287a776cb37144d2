/*
 * UnityEvent type that carries one ChatFriendData argument.
 */
using UnityEngine.Events;

public class ReceiverMessageChat : UnityEvent<ChatFriendData> { }
