/*
 * Empty MonoBehaviour with no members, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsHandler : MonoBehaviour
{
}
