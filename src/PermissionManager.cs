/*
 * Unity singleton that tracks camera, microphone, storage and notification permission flags and
 * requests them per platform. Android requests go through AndroidPermissionsManager via
 * RequestAndroidPermission; iOS requests go to PermissionNativeCode and their results come back as
 * strings through CallbackPermission, which updates the flag and calls the one pending iOS
 * callback. In the editor every request succeeds at once.
 */
using UnityEngine;

using VelneRen;
using System;
using VelneRen.IDImage;

public class PermissionManager : SingletonComponent<PermissionManager>
{
	private const string FIRST_REQUEST_PERMISSION_NOTIFICATION = "FirstRequestPermissionNotification";

	/// <summary>
	/// Starts true, is overwritten in Start from storage, and is cleared for good by
	/// CallFirstRequestPermissionNotification.
	/// </summary>
	public	   bool				_firstRequestNotification = true;
	private const  string			FIRST_REQUEST_PERMISSION_KEY = "PermissionFirst";
	private		   bool				_first = true;
    public bool cameraPermission { get; private set; }
    public bool microphonePermission { get; private set; }
    public bool storagePermission { get; private set; }
    public bool notificationPermission { get; private set; }
	public bool iOS_Checked { get; private set; }

	public const string ANDROID_CAMERA_PERMISSION = "android.permission.CAMERA";
	public const string ANDROID_MICROPHONE_PERMISSION = "android.permission.RECORD_AUDIO";
	public const string ANDROID_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    public const string ID_PERMISSION = "18021993";

    /// <summary>
    /// A single slot shared by camera, microphone and notification requests on iOS; each new
    /// request replaces the last one, and it is not cleared after use, so a later result of any
    /// type calls the same callback.
    /// </summary>
    private Action<bool> iOS_CallbackPermission;


	void Start()
	{
		this.gameObject.name = "PermissionManager";

		// Read and then saved as false at once, so _first is true only on the very first launch;
		// on later iOS launches the native camera and microphone prompts run here.
		_first				  = StorageManager.LoadBool(FIRST_REQUEST_PERMISSION_KEY, true);

		StorageManager.Save(FIRST_REQUEST_PERMISSION_KEY, false);
		_firstRequestNotification = StorageManager.LoadBool(FIRST_REQUEST_PERMISSION_NOTIFICATION, true);

		if( Application.platform == RuntimePlatform.Android )
        {
            cameraPermission = AndroidPermissionsManager.IsPermissionGranted(ANDROID_CAMERA_PERMISSION);
            microphonePermission = AndroidPermissionsManager.IsPermissionGranted(ANDROID_MICROPHONE_PERMISSION);
			storagePermission	 = AndroidPermissionsManager.IsPermissionGranted(ANDROID_STORAGE_PERMISSION);
        }
		else if( Application.platform == RuntimePlatform.IPhonePlayer ) 
		{
			if( !_first )
			{
				PermissionNativeCode.requestPermissionCamera();
				PermissionNativeCode.requestPermissionMicrophone();
			}

			// iOS storage is never requested, so the flag is set directly and IsAllow can pass
			// there.
			storagePermission = true;
		}
	}

	
	public void CallFirstRequestPermissionNotification()
	{
		StorageManager.Save(FIRST_REQUEST_PERMISSION_NOTIFICATION, false);
		_firstRequestNotification = false;
	}


	/// <summary>
	/// Notification permission is not part of this check.
	/// </summary>
	public bool IsAllow
	{
		get
		{
			return cameraPermission && microphonePermission && storagePermission;
		}
	}

    #region Camera
    public void RequestCameraPermission(Action<bool> callback)
    {
        // An already granted camera answers true at once, but the method still goes on to the
        // editor and Android branches below.
        if (callback != null)
        {
            if (cameraPermission)
                callback(true);
        }

		if( Application.isEditor )
		{
			cameraPermission = true;
			callback?.Invoke(true);

			return;
		}

		if (Application.platform == RuntimePlatform.Android)
        {
			this.RequestAndroidPermission(ANDROID_CAMERA_PERMISSION, (bool allow) =>
			{
				cameraPermission = allow;
				callback?.Invoke(allow);
			});
        }

		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( cameraPermission )
				return;

			iOS_CallbackPermission = callback;

			// After the first launch iOS is sent to the privacy settings instead of the native
			// prompt.
			if( !_first )
			{
				PermissionNativeCode.requestSettingPrivacy();
			}
			else
			{
				PermissionNativeCode.requestPermissionCamera();
			}
		}
    }
    #endregion

    #region Microphone
    public void RequestMicrophonePermission(Action<bool> callback)
    {
        if (callback != null)
        {
            if (microphonePermission)
                callback(true);
        }

		if( Application.isEditor )
		{
			microphonePermission = true;
			callback?.Invoke(true);

			return;
		}

		if (Application.platform == RuntimePlatform.Android)
        {
            this.RequestAndroidPermission(ANDROID_MICROPHONE_PERMISSION, (bool allow) => 
            {
                microphonePermission = allow;
                if (callback != null)
                    callback(allow);
            });
        }

		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( microphonePermission )
				return;

			iOS_CallbackPermission = callback;

			if( !_first )
			{
				PermissionNativeCode.requestSettingPrivacy();
			}
			else
			{
				PermissionNativeCode.requestPermissionMicrophone();
			}
		}
    }
    #endregion

	#region  Storage
	/// <summary>
	/// Only the editor and Android branches answer; on other platforms the callback is not invoked.
	/// </summary>
	public void RequestStoragePermission( Action<bool> callback)
	{
		if( Application.isEditor )
		{
			storagePermission = true;
			callback?.Invoke(true);

			return;
		}

		if (Application.platform == RuntimePlatform.Android)
        {
            this.RequestAndroidPermission(ANDROID_STORAGE_PERMISSION, (bool allow) => 
            {
                storagePermission = allow;
                if (callback != null)
                    callback(allow);
            });
        }
	}
	#endregion
	private void RequestAndroidPermission(string permission, Action<bool> callback)
    {
        // Both denial paths, plain and don't-ask-again, report false, so callers cannot tell them
        // apart.
        AndroidPermissionsManager.RequestPermission(new[] { permission }, new AndroidPermissionCallback(new Action<string>((grantedPermission) =>
        {
            callback?.Invoke(true);
        }), new Action<string>((deniedPermission) =>
        {
            callback?.Invoke(false);
        }), new Action<string>((deniedPermissionAndDontAskAgain) =>
        {
            callback?.Invoke(false);
        })));
    }

	/// <summary>
	/// Expects exactly one slash, as in Camera/true, which sets cameraPermission true and calls the
	/// pending callback with true; any status other than the exact text true counts as denied, and
	/// unknown types or malformed strings are ignored.
	/// </summary>
	public void CallbackPermission(string callbackString)
	{
		if( !string.IsNullOrEmpty(callbackString))
		{
			string[] arr				= callbackString.Split('/');
			
			if( arr.Length == 2 )
			{
				string	 permissionType	= arr[0];
				string	 status			= arr[1];


				if( permissionType == "Camera" )
				{
					cameraPermission = status == "true";
					if( iOS_CallbackPermission != null )
						iOS_CallbackPermission(cameraPermission);
				}


				if( permissionType == "Microphone" )
				{
					microphonePermission = status == "true";
					if( iOS_CallbackPermission != null )
						iOS_CallbackPermission(microphonePermission);
				}

				if( permissionType == "Notification" )
				{
					notificationPermission = status == "true";
					if( iOS_CallbackPermission != null )
						iOS_CallbackPermission(notificationPermission);
				}
			}
		}
	}


	/// <summary>
	/// Only stores the callback on iOS, where the result then arrives through CallbackPermission
	/// with type Notification; other non-editor platforms never call it.
	/// </summary>
	public void AddCallBackPermissionNotification( Action<bool> callback )
	{
		if( Application.isEditor )
		{
			notificationPermission = true;
			callback?.Invoke(true);

			return;
		}

		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			iOS_CallbackPermission = callback;
		}
	}
}
