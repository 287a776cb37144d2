using System.Runtime.InteropServices;
using UnityEngine;

public class PermissionNativeCode
{
#if UNITY_IOS
	[DllImport ("__Internal",EntryPoint="_requestPermissionCamera")]
	private static extern void _requestPermissionCamera ();

	[DllImport ("__Internal", EntryPoint="_requestPermissionMicrophone")]
	private static extern void _requestPermissionMicrophone ();

	[DllImport ("__Internal", EntryPoint="_requestPermissionPhoto")]
	private static extern void _requestPermissionPhoto ();


	[DllImport ("__Internal", EntryPoint="_requestPermissionNotification")]
	private static extern void _requestPermissionNotification ();

	[DllImport ("__Internal", EntryPoint="_requestSettingPrivacy")]
	private static extern void _requestSettingPrivacy ();
#endif

	public static void requestPermissionCamera ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
#if UNITY_IOS
			_requestPermissionCamera ();
#endif
		}
	}

	public static void requestPermissionMicrophone ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
#if UNITY_IOS
			_requestPermissionMicrophone ();
#endif
		}
	}

	public static void requestPermissionPhoto ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
#if UNITY_IOS
			_requestPermissionPhoto ();
#endif
		}
	}

	public static void requestPermissionNotification ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
#if UNITY_IOS
			_requestPermissionNotification ();
#endif
		}
	}

	public static void requestSettingPrivacy ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
#if UNITY_IOS
			_requestSettingPrivacy ();
#endif
		}
	}



}
