/*
 * Drives one row of an EnhancedScroller song list: it fills the row from a SongProperty, swaps
 * lock and play sprites, and animates the row while its song is playing. SetData sets the full row
 * and its click handlers, while RefreshCellView, when the scroller reuses the cell, only replaces
 * Value from MenuManager's list and updates the playing state and colours. A tap on the play
 * button goes through OnPlay. OnPlay checks for an internet connection once and then for camera
 * permission. It then stops the preview and runs goPlay, which loads the clip in a coroutine and,
 * through the scene-change effect, reaches PlayGame. PlayGame writes the chosen song into
 * GameManager and loads the "Filter" scene. The static builders create SongProperty values from
 * the song config and the saved rank, score and favourite data.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using SA.Common.Pattern;
using TagLib;

public class SongSelect : EnhancedScrollerCellView
{
	[HideInInspector]
	public SongProperty Value = new SongProperty();
	public Image[] componentColorChange;
	public Text numberTxt;
	public Text nameTxt;
	public Text artistTxt;
	public Text durationTxt;
	public Text bestScoreTxt;
	public Text rankTxt;
	public Text starRequiredTxt;
	public Image rankImg;
	public Image favoriteImg;
	public Image playingImg;

	public Button btnPlay;
	public Image lockImg;
	public Image filterModelIcon;
	public Sprite home_lock_spr;
	public Sprite home_play_spr;
	public Sprite border_lock_spr;
	public Sprite border_select_spr;
	public Sprite play_lock_spr;
	public Sprite play_unlock_spr;

	public GameObject bg_model;

	private Image background;
	private RectTransform nameRect;
	/// <summary>
	/// Set by Deactive and cleared by Change; while it is true, Click ignores taps.
	/// </summary>
	public bool isDeactive;

	public int ID { get; set; }
	public bool IsUnlocked
	{
		get
		{
			return Value.isUnlocked;
		}
	}

	/// <summary>
	/// Stores the row's own Image for SfxBegin and SfxCancel to tint, and the name's RectTransform,
	/// which Update moves for the scrolling name.
	/// </summary>
	private void Awake()
	{
		background = GetComponent<Image>();
		UpdateColor();
		nameRect = nameTxt.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Detaches the handlers that SetData adds at runtime.
	/// </summary>
	void OnDestroy()
	{
		this.GetComponent<Button>().onClick.RemoveListener(Click);
		btnPlay.onClick.RemoveListener(OnPlay);
	}

	/// <summary>
	/// The scroller calls this when the cell shows entry dataIndex. Only Value, the playing marker,
	/// a 1-second colour fade and the name position change; texts, lock sprites and listeners stay
	/// as the last SetData left them.
	/// </summary>
	public override void RefreshCellView()
	{
		Value = MenuManager.Instance._listSongData[dataIndex];
		if (Value.isPlaying)
		{
			songSelectBegin();
		}
		else
		{
			songSelectCancel();
		}
		UpdateColor(true);
		if (!Value.isPlaying)
		{
			// Resets the scrolling offset so the name of a row that isn't playing starts at the
			// left again.
			nameRect.anchoredPosition = new Vector2(0, nameRect.anchoredPosition.y);
		}
	}

	private void Start()
	{
		UpdateColor();
	}

	/// <summary>
	/// Lock state picks every sprite and visible element below, then Change fills the texts and the
	/// listeners are rewired to match.
	/// </summary>
	public void SetData(SongProperty data)
	{
		Value = data;
		if(data.isUnlocked)
		{
			lockImg.gameObject.SetActive(false);
			starRequiredTxt.gameObject.SetActive(false);
			favoriteImg.gameObject.SetActive(true);
			componentColorChange[0].sprite = home_play_spr;
			componentColorChange[1].sprite = border_select_spr;
			btnPlay.image.sprite = play_unlock_spr;
			filterModelIcon.gameObject.SetActive(true);
			bg_model.SetActive(true);
		}
		else
		{
			lockImg.gameObject.SetActive(true);
			starRequiredTxt.gameObject.SetActive(true);
			favoriteImg.gameObject.SetActive(false);
			componentColorChange[0].sprite = home_lock_spr;
			componentColorChange[1].sprite = border_lock_spr;
			btnPlay.image.sprite = play_lock_spr;
			filterModelIcon.gameObject.SetActive(false);
			bg_model.SetActive(false);
		}
		
		// -1 means the song has no star requirement, and starRequiredTxt keeps its previous text.
		if(data.StarRequire != -1)
		{
			starRequiredTxt.text = string.Format(SGLocalizationManager.GetString("STAR_UNLOCK"), data.StarRequire);
		}

		// Change reads IsUnlocked, which depends on Value, so Value has to be assigned to data
		// before this call, as the first line does.
		Change(data.Filename, data.Number, data.Name, data.BestScore, data.Artist, data.Duration, data.Rank, data.isFavorite, data.Path, data.Extension, data.isUserUploaded);
		if (data.isPlaying)
		{
			SfxBegin();
			songSelectBegin();
		}
		else
		{
			SfxCancel();
			songSelectCancel();
		}

		// Each handler is removed before it is added, so repeated SetData calls on a recycled cell
		// never stack duplicates. An unlocked row gets Click and OnPlay; a locked row's play
		// button gets only OnCLickBlockMusic.
		if (IsUnlocked)
		{
			GetComponent<Button>().onClick.RemoveListener(Click);
			GetComponent<Button>().onClick.AddListener(Click);
			//block click music
			btnPlay.onClick.RemoveListener(OnCLickBlockMusic);
			btnPlay.onClick.RemoveListener(OnPlay);
			btnPlay.onClick.AddListener(OnPlay);
		}
		else
		{
			GetComponent<Button>().onClick.RemoveListener(Click);
			btnPlay.onClick.RemoveListener(OnPlay);
			//block click music
			btnPlay.onClick.RemoveListener(OnCLickBlockMusic);
			btnPlay.onClick.AddListener(OnCLickBlockMusic);
		}
		// Instant recolour, run once Value holds data, so the black or theme choice for element 0
		// follows its isPlaying.
		UpdateColor();
	}

	/// <summary>
	/// Resets the marker's tweens, snaps it to a fixed spot tilted -30 degrees, and rotates it to
	/// -10 degrees over 0.125 s. After a 0.125 s delay it rotates to 20 degrees over 0.25 s with
	/// ping-pong looping.
	/// </summary>
	private void songSelectBegin()
	{
		if(playingImg != null)
		{
			playingImg.gameObject.SetActive(true);
			LeanTween.cancel(playingImg.gameObject);
			playingImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-54.74f, -2.9f);
			playingImg.transform.localEulerAngles = new Vector3(0f, 0f, -30f);
			LeanTween.rotate(playingImg.GetComponent<RectTransform>(), -10f, 0.125f);
			LTDescr ltDescr = LeanTween.rotate(playingImg.GetComponent<RectTransform>(), 20f, 0.25f);
			ltDescr.delay = 0.125f;
			ltDescr.loopType = LeanTweenType.pingPong;
		}
	}

	/// <summary>
	/// The null check lets rows without a marker skip both hiding it and cancelling its tweens.
	/// </summary>
	private void songSelectCancel()
	{
		if (playingImg != null)
		{
			playingImg.gameObject.SetActive(false);
			LeanTween.cancel(playingImg.gameObject);
		}
	}

	/// <summary>
	/// Element 0 turns black when the song isn't playing and takes
	/// GameManager.CurrentComponentColor when it is; every other element always takes that colour.
	/// Each image keeps its own alpha. With isSlow set, iTween fades to the colour over 1 second
	/// instead of assigning it at once.
	/// </summary>
	public void UpdateColor(bool isSlow = false)
	{
		if (isSlow)
		{
			for (int i = 0; i < componentColorChange.Length; i++)
			{
				if (i > 0)
				{
					iTween.ColorTo(componentColorChange[i].gameObject, iTween.Hash("color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, componentColorChange[i].color.a), "time", 1, "includechildren", false));
				}
				else
				{
					if (!Value.isPlaying)
					{
						iTween.ColorTo(componentColorChange[i].gameObject, iTween.Hash("color", new Color(0, 0, 0, componentColorChange[i].color.a), "time", 1, "includechildren", false));
					}
					else
					{
						iTween.ColorTo(componentColorChange[i].gameObject, iTween.Hash("color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, componentColorChange[i].color.a), "time", 1, "includechildren", false));
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < componentColorChange.Length; i++)
			{
				if (i > 0)
				{
					componentColorChange[i].color = new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, componentColorChange[i].color.a);
				}
				else
				{
					if (!Value.isPlaying)
					{
						componentColorChange[i].color = new Color(0f, 0f, 0f, componentColorChange[i].color.a);
					}
					else
					{
						componentColorChange[i].color = new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, componentColorChange[i].color.a);
					}
				}
			}
		}
	}

	/// <summary>
	/// Scrolling name: while the song plays, the name moves 1 unit left per frame, so its speed
	/// depends on frame rate. When x reaches minus its own width it has fully left, and it jumps to
	/// 428.1 to come back in from the right; for example, a 300-wide name wraps at x = -300.
	/// </summary>
	private void Update()
	{
		if(Value.isPlaying)
		{
			nameRect.anchoredPosition = new Vector2(nameRect.anchoredPosition.x - 1, nameRect.anchoredPosition.y);
			if (nameRect.anchoredPosition.x <= -nameRect.sizeDelta.x)
			{
				nameRect.anchoredPosition = new Vector2(428.1f, nameRect.anchoredPosition.y);
			}
		}
	}

	/// <summary>
	/// Builds a row for a bundled song: TagLib reads the duration from the file at PathMusicAssets
	/// + fileName, and DataManager supplies rank, best score and favourite under keys made of a
	/// SaveTag prefix plus the file name.
	/// </summary>
	public static SongProperty GetInstantGameSongIOS(int index, ConfigSongItem song)
	{
		string path = StreamHelper.PathMusicAssets + song.fileName;
		TagLib.File tagReader = TagLib.File.Create(path);
		int tmpRank = DataManager.GetInt(SaveTag.SONG_RANK + song.fileName, 0);
		int tmpScore = DataManager.GetInt(SaveTag.SONG_BESTSCORE + song.fileName, 0);
		int tmpDuration;
		tmpDuration = (int)tagReader.Properties.Duration.TotalSeconds;
		bool tmpIsFavorite = DataManager.GetBool(SaveTag.SONG_FAVORITE + song.fileName, false);
		string tmpName = (!String.IsNullOrEmpty(tagReader.Tag.Title)) ? tagReader.Tag.Title : (!String.IsNullOrEmpty(DataManager.GetString(SaveTag.SONG_NAME + song.fileName, string.Empty))) ? DataManager.GetString(SaveTag.SONG_NAME + song.fileName, string.Empty) : Path.GetFileNameWithoutExtension(path);
		// The tag's first performer comes first; without one, the saved artist string is used, or
		// an empty string.
		string tmpArtist = (!String.IsNullOrEmpty(tagReader.Tag.FirstPerformer)) ? tagReader.Tag.FirstPerformer : DataManager.GetString(SaveTag.SONG_ARTIST + song.fileName, string.Empty);
		SongExtension tmpExtension = Supports.getExtension(Path.GetExtension(path));
		// The name passed in is the configured song._name, and isUserUploaded is false.
		return new SongProperty(index, song._name, tmpScore, tmpArtist, tmpDuration, tmpRank, song.starRequired, tmpIsFavorite, false, path, song.fileName, tmpExtension);
	}

	/// <summary>
	/// Sorts a copy of the configured songs by starRequired, lowest first, and takes the entry at
	/// index, so index is a position in that order and must lie within the array bounds. The result
	/// is always marked unlocked.
	/// </summary>
	public static SongProperty GetInstantGameSongAndroid(int index)
	{
		ConfigSongItem[] tmp = SGConfigManager.configSong.Records.ToArray();
		Array.Sort(tmp, delegate(ConfigSongItem x, ConfigSongItem y)
		{
			// For example, requirements 5, 0 and 10 sort to 0, 5, 10. Array.Sort is not stable, so
			// songs with equal requirements have no fixed order.
			return System.Convert.ToInt32(x.starRequired).CompareTo(System.Convert.ToInt32(y.starRequired));
		});
		ConfigSongItem song = tmp[index];
		// Any extension string other than exactly "MP3" is treated as OGG.
		SongExtension ex = (song.songExtension.Equals("MP3")) ? SongExtension.MP3 : SongExtension.OGG;
		MusicHardCode mscHdCode = new MusicHardCode(song.fileName, song._name, song.artist, song.duration, StreamHelper.PathMusicAssets + song.fileName, ex);
		int rank = DataManager.GetInt(SaveTag.SONG_RANK + mscHdCode.filename, 0);
		string path = mscHdCode.path;
		int bestScore = DataManager.GetInt(SaveTag.SONG_BESTSCORE + mscHdCode.filename, 0);
		int duration = mscHdCode.duration;
		bool isFavorite = DataManager.GetBool(SaveTag.SONG_FAVORITE + mscHdCode.filename, false);
		string name = mscHdCode.name;
		string artist = mscHdCode.artist;
		SongExtension extension = mscHdCode.extension;
		SongProperty song2 = new SongProperty();
		song2.ID = index;
		song2.Filename = mscHdCode.filename;
		song2.BestScore = bestScore;
		song2.Duration = duration;
		song2.isFavorite = isFavorite;
		song2.Name = name;
		song2.Artist = artist;
		song2.Extension = extension;
		song2.isUserUploaded = false;
		song2.Rank = rank;
		song2.Number = index;
		song2.Path = path;
		song2.StarRequire = song.starRequired;
		song2.isUnlocked = true;
		return song2;
	}

	/// <summary>
	/// Updates every Value field except ID, StarRequire, isUnlocked and isPlaying, clears
	/// isDeactive, and shows again the texts that Deactive hid.
	/// </summary>
	public void Change(string filename, int num, string name, int bestScore, string artist, int duration, int rank, bool favorite, string path, SongExtension extension, bool isUserUpload, AudioClip clip = null)
	{
		isDeactive = false;
		Value.Filename = filename;
		Value.Number = num;
		Value.Name = name;
		Value.Artist = artist;
		Value.BestScore = bestScore;
		Value.Duration = duration;
		Value.Rank = rank;
		Value.Path = path;
		Value.isFavorite = favorite;
		Value.Extension = extension;
		Value.isUserUploaded = isUserUpload;
		if (!nameTxt.gameObject.activeSelf)
		{
			nameTxt.gameObject.SetActive(true);
		}
		if (!durationTxt.gameObject.activeSelf)
		{
			durationTxt.gameObject.SetActive(true);
		}
		if (!bestScoreTxt.gameObject.activeSelf)
		{
			bestScoreTxt.gameObject.SetActive(true);
		}
		// The favourite icon returns only for unlocked rows, in line with SetData hiding it when
		// the row is locked.
		if (!favoriteImg.gameObject.activeSelf && IsUnlocked)
		{
			favoriteImg.gameObject.SetActive(true);
		}
		numberTxt.text = Value.Number.ToString();
		artistTxt.text = Value.Artist;
		// A score of 0 shows a dash; otherwise "N0" adds group separators, so 12345 becomes
		// "12,345" in an English culture.
		if (bestScore == 0)
		{
			bestScoreTxt.text = "-";
		}
		else
		{
			bestScoreTxt.text = bestScore.ToString("N0");
		}
		TimeSpan time = TimeSpan.FromSeconds(duration);
		// Minutes without padding and two-digit seconds: 185 s shows "3:05". TimeSpan.Minutes
		// leaves out hours, so 3700 s shows "1:40".
		durationTxt.text = string.Format("{0:D1}:{1:D2}", time.Minutes, time.Seconds);
		if (Value.Rank == 0)
		{
			if (rankImg.gameObject.activeSelf)
			{
				rankImg.gameObject.SetActive(false);
			}
		}
		else
		{
			rankImg.gameObject.SetActive(true);
			rankImg.sprite = SpriteRepository.Instance.GetMenuUISprite("home_star");
			// The star image is one texture width per rank step; with a 40-pixel texture, rank 3
			// is 120 wide.
			rankImg.rectTransform.sizeDelta = new Vector2(rankImg.sprite.texture.width * Value.Rank, rankImg.rectTransform.sizeDelta.y);
		}

		if (Value.isFavorite)
		{
			favoriteImg.sprite = SpriteRepository.Instance.GetMenuUISprite("favorite_1_button");
		}
		else
		{
			favoriteImg.sprite = SpriteRepository.Instance.GetMenuUISprite("favorite_2_button");
		}
		// Names of 39 or more characters keep their first 39 and get "..." added, so a
		// 45-character name becomes 42. A name of exactly 39 also gets the suffix.
		if (Value.Name.Length >= 39)
		{
			nameTxt.text = Value.Name.Remove(39, Value.Name.Length - 39).Insert(39, "...");
		}
		else
		{
			nameTxt.text = Value.Name;
		}

		// For a bundled, unlocked song, the row shows the filter icon of its configured
		// unlockModel when that is above 0. User uploads hide the model background and the icon.
		if (!isUserUpload)
		{
			if(filterModelIcon != null && IsUnlocked)
			{
				filterModelIcon.gameObject.SetActive(true);
				ConfigSongItem tmp = SGConfigManager.configSong.GetSongByFilename(Value.Filename);
				if (tmp != null)
				{
					if (tmp.unlockModel > 0)
					{
						Sprite icon = SingletonMono<UIFilterLoadIcon>.Instance.GetIcon(tmp.unlockModel, true);
						filterModelIcon.sprite = icon;
					}
				}					
			}
		}
		else
		{
			this.bg_model.SetActive(false);
			if (filterModelIcon != null && IsUnlocked)
			{
				filterModelIcon.gameObject.SetActive(false);
			}
		}
	}

	public void ChangeNumber(int num)
	{
		Value.Number = num;
		numberTxt.text = Value.Number.ToString();
	}

	/// <summary>
	/// -1 keeps the current rank and only redraws the stars, sized the same way as in Change.
	/// </summary>
	public void UpdateRank(int rank = -1)
	{
		if (rank != -1)
		{
			Value.Rank = rank;
		}
		if (Value.Rank == 0)
		{
			if (rankImg.gameObject.activeSelf)
			{
				rankImg.gameObject.SetActive(false);
			}
		}
		else
		{
			rankImg.gameObject.SetActive(true);
			rankImg.sprite = SpriteRepository.Instance.GetMenuUISprite("home_star");
			rankImg.rectTransform.sizeDelta = new Vector2(rankImg.sprite.texture.width * Value.Rank, rankImg.rectTransform.sizeDelta.y);
		}
	}

	/// <summary>
	/// Hides the name, score, duration, rank and favourite and blocks Click until the next Change.
	/// </summary>
	public void Deactive()
	{
		isDeactive = true;
		if (nameTxt.gameObject.activeSelf)
		{
			nameTxt.gameObject.SetActive(false);
		}
		if (bestScoreTxt.gameObject.activeSelf)
		{
			bestScoreTxt.gameObject.SetActive(false);
		}
		if (durationTxt.gameObject.activeSelf)
		{
			durationTxt.gameObject.SetActive(false);
		}
		if (rankImg.gameObject.activeSelf)
		{
			rankImg.gameObject.SetActive(false);
		}
		if (favoriteImg.gameObject.activeSelf)
		{
			favoriteImg.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Highlights the row with the theme colour. Names of 16 or more characters get their full text
	/// back, without "...", so the scrolling name shows all of it.
	/// </summary>
	public void SfxBegin()
	{
		background.color = new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, 0.266666669f);
		if (Value.Name.Length >= 16)
		{
			nameTxt.text = Value.Name;
		}
	}

	/// <summary>
	/// StopAllCoroutines also ends a LoadClipCoroutine still running on this component. Then the
	/// name position resets, the background goes dark, and the name is cut again as in Change.
	/// </summary>
	public void SfxCancel()
	{
		StopAllCoroutines();
		nameRect.anchoredPosition = new Vector2(0, nameRect.anchoredPosition.y);
		background.color = new Color(0f, 0f, 0f, 0.266666669f);
		if (Value.Name.Length >= 39)
		{
			nameTxt.text = Value.Name.Remove(39, Value.Name.Length - 39).Insert(39, "...");
		}
		else
		{
			nameTxt.text = Value.Name;
		}
	}

	/// <summary>
	/// Every 0.1 s it divides SongManager's current time by the clip length and stops once the
	/// ratio reaches 1.
	/// </summary>
	IEnumerator timerPlay()
	{
		float length = GameManager.CurrentClip.length;
		while (true)
		{
			float amount = SingletonMono<SongManager>.Instance.GetCurrentTime() / length;
			if (amount >= 1f)
			{
				amount = 1f;
				break;
			}
			yield return new WaitForSeconds(.1f);
		}
		yield return null;
	}
	
	/// <summary>
	/// Attached only to unlocked rows; while the row is deactivated, taps do nothing.
	/// </summary>
	private void Click()
	{
		if (!isDeactive)
		{
			MenuManager.Instance.selectSong(Value,true, true);
            Debug.Log("???");
        }
    }

    /// <summary>
    /// Sets the flag only when the "newUser" PlayerPrefs string is empty or missing.
    /// </summary>
    void OnCLickBlockMusic()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("newUser")))
        {
            MenuManager.Instance.isClickBlockMusic = true;
        }
    }

	/// <summary>
	/// Checks in order before playing: a one-time internet check, then camera permission, then the
	/// preview stops and the clip loads.
	/// </summary>
	void OnPlay()
	{
        Debug.Log("SongSelect: on Tap Play Button");
        // The flag is 0 until a check succeeds and is then saved as 1, so later taps skip the
        // connection test.
        if(PlayerPrefs.GetInt("InternetConnection",0) == 0)
        {
            if (!TestConnection.CheckConnection())
            {
                // Without a connection, the only action the popup offers is quitting the app.
                PopupConfirmPanel.Instance.Active(SGLocalizationManager.GetString("LOADING_WIFI_TITLE"), SGLocalizationManager.GetString("LOADING_WIFI_CONTENT"),
                    false, () =>
                    {
                        Application.Quit();
                    }, null, null, false, string.Empty, string.Empty
                    );
                return;
            }
            PlayerPrefs.SetInt("InternetConnection", 1);
        }
       
        // Without permission, the tap shows a dialog and returns. Play continues in
        // OnCameraGrantedAndPlay once the user grants access.
        bool isPermissionGranted = PermissionsManager.IsPermissionGranted(AN_Permission.CAMERA);
        if (!isPermissionGranted)
        {
            int isShowRequestPermission = DataManager.GetInt(SaveTag.SHOW_REQUEST_CAMERA, 0);
            // OnCameraGrantedAndPlay stores 1 or 2 in SHOW_REQUEST_CAMERA. CheckDisableRequest
            // uses it to decide whether the system prompt can still appear; if it can't, the user
            // is sent to the app settings.
            bool isDisableRequest = PermissionsManager.CheckDisableRequest(isShowRequestPermission, AN_Permission.CAMERA);
            if (!isDisableRequest)
            {
                PopupConfirmPanel.Instance.Active(SGLocalizationManager.GetString("P_CAM_PERMISSION"), SGLocalizationManager.GetString("POPUP_CONFIRM_6"),
                   false, () =>
                    {
                        PopupConfirmPanel.Instance.StopWithEffect(true, () =>
                        {
                            // Unsubscribing before subscribing means repeated taps leave exactly
                            // one handler.
                            Singleton<PermissionsManager>.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
                            Singleton<PermissionsManager>.Instance.OnCameraPermissionGranted += OnCameraGrantedAndPlay;
                            Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.CAMERA });
                        });
                    }, null, null, false, string.Empty, string.Empty
               );
            }
            else
            {
                PopupConfirmPanel.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_3"), () =>
                {
                    PopupConfirmPanel.Instance.StopWithEffect(true, () =>
                    {
                        PermissionsManager.OpenAppSetting();
                    });
                }, null, null, false, string.Empty, string.Empty
                    );
            }
            return;
        }

        // Every branch below fades the preview out over 0.5 s and calls goPlay, whatever the
        // unlockModel state.
        ConfigSongItem song = SGConfigManager.configSong.GetSongByFilename(this.Value.Filename);
        if (song != null)
        {
            if (song.unlockModel > 0)
            {
                bool isUnlock = SingletonMono<GameManager>.Instance.IsUnlockModel(song.unlockModel);
                if (isUnlock)
                {
                    SongManager.Instance.StopWithEffect(0.5f);
                    goPlay();
                }
                else
                {
                    SongManager.Instance.StopWithEffect(0.5f);
                    goPlay();
                }
            }
            else
            {
                SongManager.Instance.StopWithEffect(0.5f);
                goPlay();
            }
        }
        else
        {
            SongManager.Instance.StopWithEffect(0.5f);
            goPlay();
        }
	}

	/// <summary>
	/// Blocks input while the clip loads. If the load fails the callback gets null, and
	/// GameManager.CurrentClip keeps its previous clip. The scene-change effect then calls
	/// PlayGame.
	/// </summary>
	void goPlay()
    {
		LoadingPanel.Instance.Show();
		IgnorePanel.Active();
		LoadClip(Value.isUserUploaded, Value.Filename, delegate (AudioClip clip) {
			LoadingPanel.Instance.Stop();
			IgnorePanel.Stop();
			Debug.Log("SongSelect: Load Clip Completed");
			IgnorePanel.Stop();
			if (clip != null)
				GameManager.CurrentClip = clip;
			Sounds.PlaySound(SoundAudio.ChangeScene);
			SingletonMono<Shurikens>.Instance.Active(ShurikenType.CHANGE_SCENE, PlayGame);
		});
	}

	void PlayGame()
	{
		// Stops the scrolling name and any coroutines on this row before the scene changes.
		SfxCancel();

		MenuManager.Instance.cancelRotateDisc();

		DataManager.SetString(SaveTag.SongSelected, Value.Filename);
		GameManager.CurrentSong = Value;
		if (GameManager.CurrentSong.isUserUploaded)
		{
			// User uploads of 120 s or more get secondLeft = Duration - 90, so a 200 s song gives
			// 110. Shorter uploads and all bundled songs get 0.
			if(GameManager.CurrentSong.Duration >= 120)
            {
				GameManager.isSongDurationOver2Mins = true;
				GameManager.secondLeft = GameManager.CurrentSong.Duration - 90;
			}
            else
            {
				GameManager.isSongDurationOver2Mins = false;
				GameManager.secondLeft = 0;
			}
		}
		else
        {
			GameManager.isSongDurationOver2Mins = false;
			GameManager.secondLeft = 0;
		}
		SingletonMono<SongManager>.Instance.Stop();
		GameManager.CurrentScene = GameScene.PLAY_SOLO;
		GameManager.CurrentGameType = GameType.Solo;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Filter");
	}

	public void LoadClip(bool isFromUser, string fileName, System.Action<AudioClip> onLoadingCompleted)
	{
		StartCoroutine(LoadClipCoroutine(isFromUser, fileName, onLoadingCompleted));
	}

	private IEnumerator LoadClipCoroutine(bool isFromUser, string filename, System.Action<AudioClip> onLoadingCompleted)
	{
		string FilePath = string.Empty;
		if (!isFromUser)
		{
			FilePath = Application.streamingAssetsPath + "/Song/" + filename;
		}
		else
		{
			FilePath = "file://" + filename;
		}

		WWW request = new WWW(FilePath);
		yield return request;
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));

		if (request.error != null)
		{
			Debug.LogError(request.error);
			if (onLoadingCompleted != null)
			{
				onLoadingCompleted(null);
			}
		}
		else
		{
			if (onLoadingCompleted != null)
			{
				// User uploads are decoded as MPEG; bundled songs use the overload that takes no
				// audio type.
				if (isFromUser == false)
				{
					onLoadingCompleted(request.GetAudioClip(false));
				}
				else
				{
					onLoadingCompleted(request.GetAudioClip(false, true, AudioType.MPEG));
				}
			}
		}
		Destroy(request.GetAudioClip());
		request.Dispose();
		request = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Unsubscribes itself first, so each request is answered once. When granted, it plays only
	/// songs found in the config. When denied, it stores 1 if the system still allows the request
	/// again and 2 otherwise, for OnPlay to read on the next tap.
	/// </summary>
	private void OnCameraGrantedAndPlay(bool isGranted)
    {
		Singleton<PermissionsManager>.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
		if (isGranted == true)
		{
			ConfigSongItem song = SGConfigManager.configSong.GetSongByFilename(this.Value.Filename);
			if (song != null)
			{
				SongManager.Instance.Stop();
				goPlay();
			}
		}
		else
		{
			if (PermissionsManager.ShouldShowRequestPermission(AN_Permission.CAMERA))
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 1);
			}
			else
			{
				DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 2);
			}
		}
	}
}
