using Facebook.Unity;
using Fabric.Answers;
using SA.Common.Pattern;
using SA.Common.Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ManagerItemSong : SingletonMono<ManagerItemSong>
{
	public Sprite[] ListArtwork;
	public static int indexCurrentSong;
	public static int IDYourMusic = 19;
	
	public List<SongProperty> ListSong = new List<SongProperty>();
	public SongProperty YourSong = new SongProperty();
	public bool isUpload = false;
	
	#if UNITY_ANDROID
	private const string ANDROID_CLASS = "com.addcomponent.androidnative.NativeMusicUpload";
	#endif

	public void StartManager()
	{
		ListArtwork = new Sprite[SingletonMono<MenuManager>.Instance._ListSongTop.Count + 1];
		GetListSong();
		PlayMusic();
		if (indexCurrentSong >= 0)
		{
			SingletonMono<MenuManager>.Instance.selectSong(ListSong[indexCurrentSong], true, true);
		}
		else
		{
			SingletonMono<MenuManager>.Instance.selectSong(GameManager.CurrentSong, true, true);
		}
	}

	public void GetListSong()
	{
		ListSong.Clear();
		for (int i = 0; i < (SingletonMono<MenuManager>.Instance._ListSongTop.Count + 1); i++)
		{
			if (i > IDYourMusic)
			{
				ListSong.Add(SingletonMono<MenuManager>.Instance._ListSongTop[i - 1]);
				ListArtwork[i] = SingletonMono<MenuManager>.Instance.ReturnIcon(i - 1);
				ListSong[i].ArtWork = ListArtwork[i];
			}
			else if (i < IDYourMusic && SingletonMono<MenuManager>.Instance._ListSongTop[i] != null)
			{
				ListSong.Add(SingletonMono<MenuManager>.Instance._ListSongTop[i]);
				ListArtwork[i] = SingletonMono<MenuManager>.Instance.ReturnIcon(i);
				ListSong[i].ArtWork = ListArtwork[i];
			}
			else
			{
				SongProperty A = new SongProperty();
				A.Artist = string.Empty;
				A.Duration = 0;
				A.ID = IDYourMusic + 1;
				A.Name = SGLocalizationManager.GetString("T_UPLOAD");
				ListSong.Add(A);
				ListArtwork[i] = null;
			}
		}
	}

	public void UpdaeYourMusic(SongProperty yourSong)
	{
		YourSong = yourSong;
		isUpload = true;
		ListSong[IDYourMusic] = yourSong;
		ListSong[IDYourMusic].ArtWork = yourSong.ArtWork != null ? yourSong.ArtWork : ScrollItemSong.Instance.ImgArtworkDisc;
		for (int j = 0; j < ScrollItemSong.Instance.ListItemSong.Length; j++)
		{
			if (ScrollItemSong.Instance.ListItemSong[j]._contentID == IDYourMusic)
			{
				ScrollItemSong.Instance.ListItemSong[j].updateContent(ListSong[IDYourMusic]);
			}
		}
	}

	public SongProperty getListContent(int index)
	{
		return ListSong[index];
	}

	public int getListLength()
	{
		return ListSong.Count;
	}

	private void SuccessVideoAdsToUploadSong()
	{
		SingletonMono<MenuManager>.Instance.onUpload();
	}

	private void AgreeWatchVideoToUploadSong()
	{
		SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
		if (!checkUploadPermission())
		{
			Debug.Log("xxx AgreeWatchVideoToUploadSong");
			AdsManager.act = null;
			AdsManager.act = new UnityAction(SuccessVideoAdsToUploadSong);
			SingletonMono<AdsManager>.Instance.ShowReward(false);	
		}
	}

	private void AgreeChargeCoinsToUploadSong()
	{
		if (!checkUploadPermission())
		{
			SingletonMono<MenuManager>.Instance.onUpload();
		}
		SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
	}

	#region Event

	/// <summary>
	/// tap on upload
	/// </summary>
	public void HandleBtnUpload_Click()
	{
		if (!checkUploadPermission())
		{
			if (SingletonMono<CoinManager>.Instance.GetCoin() < 10)
			{
				SingletonMono<PopupConfirmPanel>.Instance.Active2Buttons(SGLocalizationManager.GetString("WATCH_VIDEO"), SGLocalizationManager.GetString("WATCH_ADS_GET_COINS"), false, SGLocalizationManager.GetString("AGREE"), SGLocalizationManager.GetString("CANCEL"), AgreeWatchVideoToUploadSong);		
			}
			else
			{
				SingletonMono<PopupConfirmPanel>.Instance.Active2Buttons(SGLocalizationManager.GetString("UPLOAD_MUSIC"), SGLocalizationManager.GetString("UPLOAD_USE"), false, SGLocalizationManager.GetString("AGREE"), SGLocalizationManager.GetString("CANCEL"), AgreeChargeCoinsToUploadSong);		
			}
		}
	}
	
	/// <summary>
	/// tap on track
	/// </summary>
	public void HandleBtnPlayItemSong_Click(ItemSong itemSong)
	{
		if (itemSong._contentID == IDYourMusic)
		{
			if (!checkCameraPermission())
			{
				SingletonMono<MenuManager>.Instance.goPlay();
			}

			// Facebook
			FB.LogAppEvent(
				"fb_mobile_level_achieved",
				99,
				new Dictionary<string, object>() {
					{ "song", itemSong.CurrentSong.Name },
					{ "song_index", itemSong.CurrentSong.ID }
				});
			// Answer
			Answers.LogLevelStart("99", new Dictionary<string, object> { { "song", itemSong.CurrentSong.Name }, { "song_index", itemSong.CurrentSong.ID.ToString() } });
		}
		else
		{
			if (SingletonMono<CoinManager>.Instance.CheckUnlockSong(itemSong.CurrentSong.ID))
			{
				if (!checkCameraPermission())
				{
					SingletonMono<MenuManager>.Instance.goPlay();
				}
			}
			else
			{
				if (SingletonMono<CoinManager>.Instance.GetCoin() >= itemSong.CurrentSong.Price)
				{
					SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("UNLOCK_SONG"), string.Format(SGLocalizationManager.GetString("UNLOCK_THIS_SONG"), itemSong.CurrentSong.Price), true, () =>
					{
						SingletonMono<CoinManager>.Instance.AddUnlockSong(itemSong.CurrentSong.ID);
						itemSong.updateContent(itemSong.CurrentSong);
						if (ConfigQuestManager.questCurrent != null)
						{
							if (ConfigQuestManager.questCurrent.id == 3)
							{
								SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false);
							}
							else
							{
								SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);		
							}
						}
						else
						{
							SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);		
						}
						
						SingletonMono<CoinManager>.Instance.AddCoin(-itemSong.CurrentSong.Price, false);
						// Facebook
						FB.LogAppEvent(
							"Unlock Song",
							null,
							new Dictionary<string, object>() {
								{ "song", itemSong.CurrentSong.Name },
								{ "song_index", itemSong.CurrentSong.ID.ToString() }
							});
						// Answer
						Answers.LogCustom("Unlock Song", new Dictionary<string, object> { { "song", itemSong.CurrentSong.Name }, { "song_index", itemSong.CurrentSong.ID.ToString() } });

						// Facebook: notify level achive
						int countUnlock = 0;
						for (int i = 0; i < SingletonMono<MenuManager>.Instance._ListSongTop.Count; i++)
						{
							if (!SingletonMono<MenuManager>.Instance._ListSongTop[i].isUnlocked)
							{
								countUnlock++;

								if (countUnlock > 1)
								{
									// Facebook
									FB.LogAppEvent(
										"fb_mobile_level_achieved",
										itemSong.CurrentSong.ID,
										new Dictionary<string, object>() {
											{ "song", itemSong.CurrentSong.Name },
											{ "song_index", itemSong.CurrentSong.ID.ToString() }
										});
									// Answer
									Answers.LogLevelStart(itemSong.CurrentSong.ID.ToString(), new Dictionary<string, object> { { "song", itemSong.CurrentSong.Name }, { "song_index", itemSong.CurrentSong.ID.ToString() } });
									break;
								}
							}
						}
					}, null, () =>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
					}, false, SGLocalizationManager.GetString("YES"), SGLocalizationManager.GetString("NO"));
				}
				else
				{
					SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("NOT_ENOUGH"), string.Format(SGLocalizationManager.GetString("UNLOCK_THIS_SONG"), itemSong.CurrentSong.Price), true, () =>
					{
                        SingletonMono<ShopNotePanel>.Instance.Active(false);
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false);
					}, null, () =>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
					}, false, SGLocalizationManager.GetString("BUY"), SGLocalizationManager.GetString("NO"));
				}

				int countLockSong = 0;
				for (int i = 0; i < SingletonMono<MenuManager>.Instance._ListSongTop.Count; i++)
				{
					if (!SingletonMono<MenuManager>.Instance._ListSongTop[i].isUnlocked)
					{
						countLockSong++;

						if (countLockSong > 1)
						{
							break;
						}
					}
				}

				if (countLockSong == 1) // But hasn't unlocked 
				{
					// Facebook
					FB.LogAppEvent(
						"fb_mobile_level_achieved",
						SingletonMono<MenuManager>.Instance._ListSongTop.Count,
						new Dictionary<string, object>() {
							{ "fb_success", "true" },
							{ "song", itemSong.CurrentSong.Name },
							{ "song_index", itemSong.CurrentSong.ID }
						});
					// Answer
					Answers.LogLevelEnd(SingletonMono<MenuManager>.Instance._ListSongTop.Count.ToString(), itemSong.CurrentSong.Price, true, new Dictionary<string, object> { { "song", itemSong.CurrentSong.Name }, { "song_index", itemSong.CurrentSong.ID.ToString() } });
				}

				if (countLockSong == 1) // But hasn't unlocked 
				{
					// Facebook
					FB.LogAppEvent(
						"fb_mobile_level_achieved",
						SingletonMono<MenuManager>.Instance._ListSongTop.Count,
						new Dictionary<string, object>() {
							{ "fb_success", "true" },
							{ "song", itemSong.CurrentSong.Name },
							{ "song_index", itemSong.CurrentSong.ID }
						});
					// Answer
					Answers.LogLevelEnd(SingletonMono<MenuManager>.Instance._ListSongTop.Count.ToString(), itemSong.CurrentSong.Price, true, new Dictionary<string, object> { { "song", itemSong.CurrentSong.Name }, { "song_index", itemSong.CurrentSong.ID.ToString() } });
				}
			}
			#endregion
		}
	}

	public void DisableIsplayingMusic()
	{
		for (int i = 0; i < ListSong.Count; i++)
		{
			ListSong[i].isPlaying = false;
		}
	}

	public void PlayMusic()
	{
		if (GameManager.CountSongYour == 0)
		{
			for (int i = 0; i < ListSong.Count; i++)
			{
				if (i != IDYourMusic)
				{
					if (ListSong[i].Filename.Equals(DataManager.GetString(SaveTag.SongSelected, string.Empty)))
					{
						indexCurrentSong = i;
						break;
					}
					else
					{
						if (i == ListSong.Count - 1)
						{
							indexCurrentSong = 0;
						}
					}
				}
			}
		}
		else
		{
			indexCurrentSong = int.MinValue;
		}
	}

	private void OnCameraGrantedAndPlay(bool isGranted)
	{
		if (isGranted)
		{
			SingletonMono<MenuManager>.Instance.goPlay();
		}
		else
		{
			if(PermissionsManager.ShouldShowRequestPermission(AN_Permission.CAMERA))
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 1);
			}
			else
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 2);
			}
		}
	}

	#region Control Permission Camera
	public bool checkCameraPermission()
	{
		if (!PermissionsManager.IsPermissionGranted(AN_Permission.CAMERA)) 
		{
			#if UNITY_ANDROID
			int count =  DataManager.GetInt(SaveTag.SHOW_REQUEST_CAMERA);
			bool isDisable = PermissionsManager.CheckDisableRequest(count, AN_Permission.CAMERA);
			if (!isDisable)
			{
				SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("P_CAM_PERMISSION"), SGLocalizationManager.GetString("POPUP_CONFIRM_6"), false,
					() =>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, 
							() =>
							{
								PermissionsManager.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
								PermissionsManager.Instance.OnCameraPermissionGranted += OnCameraGrantedAndPlay;
								PermissionsManager.Instance.RequestPermissions(AN_Permission.CAMERA);
							}
							);
					},
				null, null, false);
			}
			else
			{
				SingletonMono<PopupConfirmPanel>.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_3"), 
					()=>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, 
							()=>
							{
								PermissionsManager.OpenAppSetting();
							});
					});
			}
			#endif
			#if UNITY_IOS
			SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("P_CAM_PERMISSION"), SGLocalizationManager.GetString("POPUP_CONFIRM_6"), false, 
				() =>
				{
					SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, 
						() =>
						{
							PermissionsManager.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
							PermissionsManager.Instance.OnCameraPermissionGranted += OnCameraGrantedAndPlay;
							PermissionsManager.Instance.RequestPermissions(AN_Permission.CAMERA);
						}
						);
				});
			#endif
			return true;
		}
		return false;
	}

	public bool checkUploadPermission()
	{
		if (!PermissionsManager.IsPermissionGranted(AN_Permission.READ_EXTERNAL_STORAGE))
		{
			#if UNITY_ANDROID
			int count =  DataManager.GetInt(SaveTag.SHOW_REQUEST_STORAGE);
			bool isDisable = PermissionsManager.CheckDisableRequest(count, AN_Permission.READ_EXTERNAL_STORAGE);
			if (!isDisable)
			{
				SingletonMono<PopupConfirmPanel>.Instance.Active(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_4"), false,
					() =>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false,
							()=>
							{
								PermissionsManager.Instance.OnReadExternalPermissionGranted -= OnOpenMusicNativeUpload;
								PermissionsManager.Instance.OnReadExternalPermissionGranted += OnOpenMusicNativeUpload;
								PermissionsManager.Instance.RequestPermissions(AN_Permission.READ_EXTERNAL_STORAGE);
							});
					},
				null, null, false);
			}
			else
			{
				SingletonMono<PopupConfirmPanel>.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_2"), 
					()=>
					{
						SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, 
							()=>
							{
								PermissionsManager.OpenAppSetting();
							});
					});
			}
			#endif
			#if UNITY_IOS
			SingletonMono<PopupConfirmPanel>.Instance.Active(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_4"), false, 
				() =>
				{
					SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false,
						()=>
						{
							PermissionsManager.Instance.OnReadExternalPermissionGranted -= OnOpenMusicNativeUpload;
							PermissionsManager.Instance.OnReadExternalPermissionGranted += OnOpenMusicNativeUpload;
							PermissionsManager.Instance.RequestPermissions(AN_Permission.READ_EXTERNAL_STORAGE);
						});
				});
			#endif
			return true;
		}
		return false;
	}

	private void OnOpenMusicNativeUpload(bool isGranted)
	{
		if (isGranted)
		{
			#if UNITY_ANDROID
			using (AndroidJavaClass javaClass = new AndroidJavaClass(ANDROID_CLASS)) 
			{
				javaClass.CallStatic("openMusicNativeUpload");
			}
			#endif
		}
		else
		{
			if(PermissionsManager.ShouldShowRequestPermission(AN_Permission.READ_EXTERNAL_STORAGE))
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_STORAGE, 1);
			}
			else
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_STORAGE, 2);
			}
		}
	}
	#endregion
}
