/*
 * A concrete UnityEvent<bool> type, so Unity can serialize bool events in inspector fields.
 */
using System;
using UnityEngine.Events;

/// <summary>
/// Without this attribute Unity would not serialize or show fields of this event type.
/// </summary>
[Serializable]
public class BoolEvent : UnityEvent<bool>
{
}
