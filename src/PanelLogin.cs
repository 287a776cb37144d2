  /*
   * Drives the PvP login panel, where the player sets a display name and an avatar, from Facebook
   * or from an uploaded image, before going on to matchmaking or gender selection. OnEnable
   * registers HandleUploadComplete as the picker's upload callback and builds the shared crop
   * SpriteRenderer once; OnDisable clears that callback. LoginComplete, once a Facebook ID is
   * known, fetches the profile picture and sets OnlineManager.IsLoginComplete. BtnNext_Click
   * checks the name, uploads the cropped image if one was picked while the panel was enabled,
   * saves the name and avatar status, fades the panel out and routes on. The isUpload flag links
   * HandleUploadComplete to BtnNext_Click.
   */
  using DG.Tweening;
  using Facebook.Unity;
  using Firebase.Analytics;
  using GameSparks.Api.Requests;
  using System;
  using UnityEngine;
  using UnityEngine.UI;

  public class PanelLogin : MonoBehaviour
  {
    #region MEMBER VARIABLE
    public CanvasGroup CanvasGroupLogin;
    public Image ImgBorderAvatar;
    public Image ImgAvatar;
    public Image ImgUploadAvatar;
    public Image ImgMove;
    public Button BtnLoginFB;
    public Button BtnNext;
    public Button BtnUpload;
    public GameObject AnimLoadingAvatar;
    public Sprite SpriteIconLogo;
    public Sprite SpriteAvatarFB;
    public InputField InputFieldDisplayName;

    #endregion


    #region METHOD UNITY
    /// <summary>
    /// Fades the panel in over one second with input blocked, enables input only when the fade
    /// completes, then runs onDone.
    /// </summary>
    public void TurnOnPanel(Action onDone = null)
    {
      CanvasGroupLogin.gameObject.SetActive(true);
      CanvasGroupLogin.alpha = 0.0f;
      CanvasGroupLogin.interactable = false;

      CanvasGroupLogin.DOFade(1.0f, 1.0f).OnComplete(() =>
      {
        CanvasGroupLogin.interactable = true;
        CanvasGroupLogin.gameObject.SetActive(true);

        if (onDone != null)
        {
          onDone();
          onDone = null;
        }
      });
    }

    /// <summary>
    /// True only after HandleUploadComplete in the current enable cycle; OnEnable resets it, and
    /// BtnNext_Click uploads a crop only while it is set.
    /// </summary>
    private bool isUpload;

    void OnEnable()
    {
      // Plain assignment replaces any earlier handler, so while this panel is enabled only it
      // receives picked images.
      OnlineManager.Instance.PickerController.OnActionUploadComplete =
        new Action<Sprite>((Sprite obj) =>
        {
          HandleUploadComplete(obj);
        });

      // Both screens are reported in sequence; the later call leaves the login screen as the
      // current one.
      FirebaseAnalytics.SetCurrentScreen("PVP_Facebook", "Scr_PVP_Facebook");
      FirebaseAnalytics.SetCurrentScreen("PVP_Login", "Scr_PVP_Login");

      isUpload = false;
      // With no stored avatar, Next stays locked until an upload or SwitchLogin(true) unlocks it.
      if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar == null)
      {
        BtnNext.interactable = false;
      }
      else
      {
        ImgAvatar.sprite = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar;
      }

      BlackPanel.Stop();

      // The crop renderer is created once and kept on DragImage, so later enables reuse it. It is
      // scaled evenly by size_canvas and handed to CropSprite as the object to crop. A scene
      // object named "SaveCrop" must exist, or the Find result is null and the transform access
      // throws.
      if (OnlineManager.Instance.DragImage.SpriteRendererCrop == null)
      {
        var go = new GameObject("SpriteRendererCrop");
        go.AddComponent<SpriteRenderer>();
        go.transform.SetParent(GameObject.Find("SaveCrop").transform);
        go.transform.localScale = new Vector3(OnlineManager.Instance.DragImage.size_canvas, OnlineManager.Instance.DragImage.size_canvas, OnlineManager.Instance.DragImage.size_canvas);
        OnlineManager.Instance.DragImage.SpriteRendererCrop = go.GetComponent<SpriteRenderer>();
        OnlineManager.Instance.CropSprite.spriteToCrop = OnlineManager.Instance.DragImage.SpriteRendererCrop.gameObject;
        OnlineManager.Instance.DragImage.BtnRotate.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Mirrors TurnOnPanel but fades out in 0.25 s and deactivates the object at the end; it is
    /// forced active first so the fade is visible.
    /// </summary>
    public void TurnOffPanel(Action onDone = null)
    {
      CanvasGroupLogin.gameObject.SetActive(true);
      CanvasGroupLogin.alpha = 1.0f;
      CanvasGroupLogin.interactable = false;

      CanvasGroupLogin.DOFade(0.0f, 0.25f).OnComplete(() =>
      {
        CanvasGroupLogin.interactable = false;
        CanvasGroupLogin.gameObject.SetActive(false);

        if (onDone != null)
        {
          onDone();
          onDone = null;
        }
      });
    }

    /// <summary>
    /// true shows the Facebook sprite in full colour, unlocks Next, fills the name from userinfo
    /// and hides the upload and crop controls. false shows the sprite tinted (130, 122, 141) and
    /// locks Next; it leaves StatusAvatar and the upload button as they were.
    /// </summary>
    public void SwitchLogin(bool isLogin, Sprite sprite)
    {
      if (isLogin)
      {
        OnlineManager.Instance.StatusAvatar = StatusAvatar.UseFacebook;
        ImgBorderAvatar.gameObject.SetActive(true);
        AnimLoadingAvatar.gameObject.SetActive(false);
        ImgUploadAvatar.gameObject.SetActive(false);
        ImgAvatar.sprite = sprite;
        ImgAvatar.color = Color.white;
        BtnLoginFB.interactable = true;
        BtnLoginFB.gameObject.SetActive(true);
        BtnNext.interactable = true;
        InputFieldDisplayName.text = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userName;

        BtnUpload.gameObject.SetActive(false);
        OnlineManager.Instance.DragImage.BtnRotate.gameObject.SetActive(false);
        ImgMove.gameObject.SetActive(false);
      }
      else
      {
        ImgBorderAvatar.gameObject.SetActive(true);
        ImgBorderAvatar.enabled = true;
        AnimLoadingAvatar.gameObject.SetActive(false);
        ImgAvatar.sprite = sprite;
        BtnNext.interactable = false;
        BtnLoginFB.gameObject.SetActive(true);
        BtnNext.gameObject.SetActive(true);

        ImgAvatar.color = new Color32(130, 122, 141, 255);
        OnlineManager.Instance.DragImage.BtnRotate.gameObject.SetActive(false);
        ImgMove.gameObject.SetActive(false);
      }
    }

    public void BtnLoginFB_Click()
    {
      // GetIconFacebook disables this button while the picture loads, so this check blocks a
      // second login during that time.
      if (BtnLoginFB.interactable)
      {
        SingletonPersistent<GameSparksLoginManager>.Instance.CallFBLogin();
        FirebaseAnalytics.LogEvent("PVP_Facebook_Click");
      }
    }

    public void BtnNext_Click()
    {
      if (BtnNext.interactable)
      {
        // An empty name shows a localized notice and returns before anything is saved.
        if (string.IsNullOrEmpty(InputFieldDisplayName.text))
        {
          SingletonMono<PopupConfirmPanel>.Instance.Active(
           "NOTICE",
            SGLocalizationManager.GetString("MSG_INPUT_NAME"), false,
             () =>
             {
               SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
             });
          return;
        }

        if (OnlineManager.Instance.StatusAvatar == StatusAvatar.UserUpload)
        {
          // Crops through CropSprite, copies the cropped region into a new texture and sends it as
          // the avatar.
          if (isUpload)
          {
            Sprite newSp = OnlineManager.Instance.CropSprite.cropSprite();
            SingletonPersistent<GameSparksLoginManager>.Instance.UploadAvatarData(ReturnTexture(newSp));
          }
        }

        SingletonPersistent<GameSparksLoginManager>.Instance.ChangedisplayName(this.InputFieldDisplayName.text);

        // The avatar status is sent to the server and also written to the local userinfo, so both
        // agree right away.
        SingletonPersistent<GameSparksLoginManager>.Instance.SetStatusAvatar((int)OnlineManager.Instance.StatusAvatar);
        SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.StatusAvatar = (int)OnlineManager.Instance.StatusAvatar;

        TurnOffPanel();

        // If sharing is accepted and gender editing is off, the finding screen opens and a match
        // request is sent; otherwise the top bar hides and gender selection opens.
        if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.acceptShare == 1 && !OnlineManager.Instance.TopBarManager.isAllowEditGender)
        {
             OnlineManager.Instance.PanelFinding.ActiveFinding(
            SGLocalizationManager.GetString("SEARCH_FINDING1"),
            SGLocalizationManager.GetString("SEARCH_FINDING2"));
          OnlineManager.Instance.SendRequest();
        }
        else
        {
          OnlineManager.Instance.TopBarManager.TurnOffPanel();
          OnlineManager.Instance.PanelSelectSex.TurnOnPanel();

        }

      }
    }

    /// <summary>
    /// Sizes the texture from the sprite rect and reads pixels from the sprite's source texture at
    /// CropSprite.RectCroppedSprite. SetPixels needs exactly width*height colours, so both rects
    /// must match: a 256x256 crop gives 65,536 colours. The source texture must be readable for
    /// GetPixels.
    /// </summary>
    Texture2D ReturnTexture(Sprite sprite)
    {
      Texture2D newText;

      newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);

      Color[] pix = sprite.texture.GetPixels((int)OnlineManager.Instance.CropSprite.RectCroppedSprite.x,
       (int)OnlineManager.Instance.CropSprite.RectCroppedSprite.y,
       (int)OnlineManager.Instance.CropSprite.RectCroppedSprite.width,
       (int)OnlineManager.Instance.CropSprite.RectCroppedSprite.height);

      newText.SetPixels(pix);
      newText.Apply();

      return newText;
    }

    public void BtnUpload_Click()
    {
      OnlineManager.Instance.PickerController.OnPressShowPicker();
    }

    /// <summary>
    /// Runs through the picker callback. It marks the avatar as uploaded, loads the sprite into the
    /// drag view and the crop renderer, restores full colour, unlocks Next, swaps the upload button
    /// for the move hint and sets isUpload.
    /// </summary>
    public void HandleUploadComplete(Sprite spr)
    {

      OnlineManager.Instance.StatusAvatar = StatusAvatar.UserUpload;
      OnlineManager.Instance.DragImage.ImgUpload.sprite = spr;

      OnlineManager.Instance.DragImage.SpriteRendererCrop.sprite = spr;
      OnlineManager.Instance.DragImage.SpriteRendererCrop.gameObject.AddComponent<BoxCollider2D>();

      OnlineManager.Instance.DragImage.ImgUpload.SetNativeSize();
      OnlineManager.Instance.DragImage.ImgUpload.gameObject.SetActive(true);

      OnlineManager.Instance.DragImage.SetUpImage();

      ImgAvatar.color = Color.white;

      BtnNext.interactable = true;
      BtnUpload.gameObject.SetActive(false);
      ImgMove.gameObject.SetActive(true);
      this.isUpload = true;
    }

    void OnDisable()
    {
      // After both assignments no handler remains on the picker.
      OnlineManager.Instance.PickerController.OnActionUploadComplete =
        new Action<Sprite>(delegate (Sprite a)
      {
      });

      OnlineManager.Instance.PickerController.OnActionUploadComplete = null;
    }
    #endregion


    public void LoginComplete()
    {
      // With no Facebook ID the login is marked incomplete and no picture is requested.
      if (string.IsNullOrEmpty(SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.fbID))
      {
        OnlineManager.Instance.IsLoginComplete = false;
      }
      else
      {
        this.GetIconFacebook(SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.fbID);

        FirebaseAnalytics.LogEvent("PVP_Facebook_Success");
      }
    }

    private void GetIconFacebook(string id)
    {
      // Shows the loader and locks the Facebook button until the picture returns. If the result
      // has no texture, neither is reset.
      AnimLoadingAvatar.gameObject.SetActive(true);
      BtnLoginFB.interactable = false;

      FB.API("/" + id + "/picture?type=square&height=512&width=512",
      HttpMethod.GET, (IGraphResult result) =>
      {
        if (result.Texture != null)
        {
          Texture2D profilePic = result.Texture;
          if (profilePic != null)
          {
            // Covers the whole texture, pivot at the centre, 100 pixels per unit. It is only
            // stored here; ImgAvatar is not changed.
            this.SpriteAvatarFB = Sprite.Create(result.Texture, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2(0.5f, 0.5f), 100f);
          }

          AnimLoadingAvatar.gameObject.SetActive(false);
          OnlineManager.Instance.IsLoginComplete = true;
        }
      });
    }
  }
