/*
 * Inspector-serializable UnityEvent that hands its listeners a ContactData.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class FoundOpponent : UnityEvent<ContactData>
{
    
}
