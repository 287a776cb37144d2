/*
 * Declares FriendRequestModel, a class with no members.
 */
using RestClient.Core.Common;
using RestClient.Core.Utils;
using UnityEngine;

public class FriendRequestModel
{
}
