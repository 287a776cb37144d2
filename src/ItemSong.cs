/*
 * Drives one disc in a looping song carousel. Each item places itself from its slot index, slides
 * by a given distance over a set number of frames with easing, and, on crossing a boundary, jumps
 * to the far end and takes the content next to its neighbour's, so a fixed set of items cycles
 * through a longer song list. Content, lock state, upload-slot controls and a scale that grows
 * near the centre come from ManagerItemSong, CoinManager and ScrollItemSong. The item near x = 0
 * becomes active: it fills the shared name, index and artist texts, draws on top, and, once it is
 * neither touched nor sliding, selects its song through MenuManager and saves its file name. The
 * lastSong and nextSong links must be set so that neighbour content IDs can be read during
 * wrapping.
 */
using System;
using CommonUnity;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One carousel slot. ItemSongID is its fixed slot position, while _contentID is the song list
/// index it shows at the moment.
/// </summary>
public class ItemSong : MonoBehaviour
{
    public int                ItemSongID;
    public ItemSong           lastSong;
    public ItemSong           nextSong;
    public Image              ImgActive;
    public Image              ImgBG;
    public Image              ImgArtWork;
    public Image              ImgLock;
    public Image              ImgPlay;
    public Button             BtnItemSelect;
    public Text               TextDuration;
    public Text               TextArtist;

    public Text               TextValueBestScore;
    public GameObject         GBBestScore;


    //Your Song
    public Text   TextUpload          ;
    public Button BtnUploadMini       ;
    public Button BtnUploadNormal     ;

    /// <summary>
    /// Set while this item is centred and has already triggered song selection. It is cleared once
    /// the item leaves the centre window, so selection runs again only on a later arrival.
    /// </summary>
    public         bool           isActive;
    /// <summary>
    /// Index into ManagerItemSong's list. It stays in 0..length-1 because each update path wraps
    /// it.
    /// </summary>
    public int                    _contentID;
    private        Vector2        _canvasMaxPos; // bounds of the Canvas
    private        Vector2        _unitPos; // size of the items 
    private        Vector2        _lowerBoundPos; // the lower center
    private        Vector2        _upperBoundPos; // the upper center
    private        Vector2        _shiftBoundPos;
    private        Vector3        _slidingDistance; // because it's very difficult to slide the items to the correct place smoothly……
    private        Vector3        _slidingDistanceLeft;
    private        Vector3        _originalLocalScale;
    private        bool           _keepSliding;
    private        int            _slidingFramesLeft;

    public     SongProperty       CurrentSong;
    /// <summary>
    /// Write-only. Setting this to false makes Update stop stepping, and any remaining distance is
    /// not applied.
    /// </summary>
    public bool keepSliding
    {
        set { _keepSliding = value; }
    }
    void Start()
    {
        // Layout values are cached before initialPosition runs, because that method reads _unitPos
        // and its scaling reads _upperBoundPos and _originalLocalScale.
        _canvasMaxPos = ScrollItemSong.Instance.canvasMaxPos_L;
        _unitPos = ScrollItemSong.Instance.unitPos_L;
        _lowerBoundPos = ScrollItemSong.Instance.lowerBoundPos_L;
        _upperBoundPos = ScrollItemSong.Instance.upperBoundPos_L;
        _shiftBoundPos = ScrollItemSong.Instance.shiftBoundPos_L;
        _originalLocalScale = transform.localScale;
        initialPosition(ItemSongID);
        // RunAction is passed a check that MenuManager's instance exists and an action that loads
        // content and evaluates the centre state.
        this.RunAction(() => SingletonMono<MenuManager>.Instance != null, () =>
                                {
                                    initialContent();
                                    HandleActiveItem();
                                });

    }

    private void initialContent()
    {
        // With a saved current index, slots 0..4 show index-2..index+2, with wraparound. With no
        // saved index, or one that is 0, the centre slot shows song 0.
        if (ManagerItemSong.indexCurrentSong > 0)
        {
            switch (ItemSongID)
            {
                case 0:
                    // Example with a list length of 10 and index 1: 1-2 = -1 is negative, so this
                    // becomes 10+1-2 = 9.
                    if (ManagerItemSong.indexCurrentSong - 2 >= 0)
                        _contentID = ManagerItemSong.indexCurrentSong - 2;
                    else
                        _contentID = SingletonMono<ManagerItemSong>.Instance.getListLength() + ManagerItemSong.indexCurrentSong - 2;
                    break;
                case 1:
                    if (ManagerItemSong.indexCurrentSong - 1 >= 0)
                        _contentID = ManagerItemSong.indexCurrentSong - 1;
                    else
                        _contentID = SingletonMono<ManagerItemSong>.Instance.getListLength() + ManagerItemSong.indexCurrentSong - 1;
                    break;
                case 2:
                    _contentID = ManagerItemSong.indexCurrentSong;
                    break;
                case 3:
                    // Example with length 10 and index 9: 10 > 9, so this wraps to 0.
                    if (ManagerItemSong.indexCurrentSong + 1 > SingletonMono<ManagerItemSong>.Instance.getListLength() - 1)
                        _contentID = 0;
                    else
                        _contentID = ManagerItemSong.indexCurrentSong + 1;
                    break;
                case 4:
                    // With length 10: index 6 gives 8, because 8 equals 10-2. Index 8 gives 8+1-9
                    // = 0. Index 9 gives 9+1-9 = 1.
                    if (ManagerItemSong.indexCurrentSong + 2 == SingletonMono<ManagerItemSong>.Instance.getListLength()- 2)
                        _contentID = ManagerItemSong.indexCurrentSong + 2;
                    else if (ManagerItemSong.indexCurrentSong + 2 > SingletonMono<ManagerItemSong>.Instance.getListLength()-1)
                        _contentID = ManagerItemSong.indexCurrentSong + 1 - (SingletonMono<ManagerItemSong>.Instance.getListLength() - 1);
                    else
                        _contentID = ManagerItemSong.indexCurrentSong + 2;
                    break;
            }

            updateContent(SingletonMono<ManagerItemSong>.Instance.getListContent(_contentID));
        }
        else
        {
            // Example with 5 slots (half = 2) and 10 songs: slot 0 gets 10-2 = 8, slot 1 gets 9,
            // slot 2 gets 0, slot 3 gets 1, and slot 4 gets 2.
            if (ItemSongID == (ScrollItemSong.Instance.ListItemSong.Length / 2))
                _contentID = 0;
            else if (ItemSongID < (ScrollItemSong.Instance.ListItemSong.Length / 2))
                _contentID = SingletonMono<ManagerItemSong>.Instance.getListLength() - ((ScrollItemSong.Instance.ListItemSong.Length / 2) - ItemSongID);
            else
                _contentID = ItemSongID - (ScrollItemSong.Instance.ListItemSong.Length / 2);
            // The loop and the modulo keep the index in range even when there are fewer songs than
            // half the slot count.
            while (_contentID < 0)
                _contentID += SingletonMono<ManagerItemSong>.Instance.getListLength();

            _contentID %= SingletonMono<ManagerItemSong>.Instance.getListLength();

            updateContent(SingletonMono<ManagerItemSong>.Instance.getListContent(_contentID));
        }
    }

    /// <summary>
    /// The first step is distance times slidingFactor. Unity's Vector3.Lerp clamps the factor to
    /// 0..1.
    /// </summary>
    public void setSlidingDistance(Vector3 distance, int slidingFrames)
    {
        _keepSliding = true;
        _slidingFramesLeft = slidingFrames;
        _slidingDistanceLeft = distance;
        _slidingDistance = Vector3.Lerp(Vector3.zero, distance, ScrollItemSong.Instance.slidingFactor);
    }

    /// <summary>
    /// up_right selects the sign. One unit is one slot spacing on the active axis, and the other
    /// axis is zeroed.
    /// </summary>
    public void unitMove(int unit, bool up_right)
    {
        Vector2 slidingDistance;
        if (up_right) slidingDistance = _unitPos * unit;
        else slidingDistance = _unitPos * unit * (-1);

        switch (ScrollItemSong.Instance.direction)
        {
            case ScrollItemSong.Direction.VERTICAL:
                setSlidingDistance(new Vector3(0, slidingDistance.y, 0), ScrollItemSong.Instance.slidingFrames);
                break;
            case ScrollItemSong.Direction.HORIZONTAL:
                setSlidingDistance(new Vector3(slidingDistance.x, 0, 0), ScrollItemSong.Instance.slidingFrames);
                break;
        }
    }

    void Update()
    {
        if (_keepSliding)
        {
            // Slide trace for distance 300, factor 0.2 and 3 frames. Frame 1 moves 60, leaving
            // 240. Frame 2 moves 48, leaving 192. On frame 3 the counter reaches 0 and the 192 is
            // applied only if alignToCenter or controlByButton is set. The test is for exactly 0,
            // so slidingFrames must be at least 1 for a slide to end.
            _slidingFramesLeft--;
            if (_slidingFramesLeft == 0)
            {
                _keepSliding = false;
                if (ScrollItemSong.Instance.alignToCenter || ScrollItemSong.Instance.controlByButton)
                    updatePosition(_slidingDistanceLeft);
                // Only slot 2 makes this call, so the re-centring request comes from one item
                // rather than from every item that finishes sliding.
                if ((ItemSongID == 2) && (ScrollItemSong.Instance.needToAlignToCenter))
                    ScrollItemSong.Instance.alignToCenterSlide();
            }
            else
            {
                updatePosition(_slidingDistance);

                // Each frame's step is a fixed fraction of what remains, so the motion eases out
                // and never covers the full distance on its own.
                _slidingDistanceLeft -= _slidingDistance;
                _slidingDistance = Vector3.Lerp(Vector3.zero, _slidingDistanceLeft, ScrollItemSong.Instance.slidingFactor);
            }
        }
    }

    /// <summary>
    /// Slots are centred on 0. With 5 slots and a unit x of 300, horizontal x goes -600, -300, 0,
    /// 300, 600. Vertical reverses the sign, so slot 0 is on top. With an even count of 4, a half
    /// unit is subtracted: -750, -450, -150, 150.
    /// </summary>
    private void initialPosition(int listBoxID)
    {
        if ((ScrollItemSong.Instance.ListItemSong.Length & 1) == 0)
        {
            switch (ScrollItemSong.Instance.direction)
            {
                case ScrollItemSong.Direction.VERTICAL:
                    transform.localPosition = new Vector3(0, _unitPos.y * (-listBoxID + ScrollItemSong.Instance.ListItemSong.Length / 2) - (_unitPos.y / 2), 0);
                    updateXPosition();
                    break;
                case ScrollItemSong.Direction.HORIZONTAL:
                    transform.localPosition = new Vector3(_unitPos.x * (listBoxID - ScrollItemSong.Instance.ListItemSong.Length / 2) - (_unitPos.x / 2), 0, 0);
                    updateYPosition();
                    break;
            }
        }
        else
        {
            switch (ScrollItemSong.Instance.direction)
            {
                case ScrollItemSong.Direction.VERTICAL:
                    transform.localPosition = new Vector3(0, _unitPos.y * (-listBoxID + ScrollItemSong.Instance.ListItemSong.Length / 2), 0);
                    updateXPosition();
                    break;
                case ScrollItemSong.Direction.HORIZONTAL:
                    transform.localPosition = new Vector3(_unitPos.x * (listBoxID - ScrollItemSong.Instance.ListItemSong.Length / 2), 0, 0);
                    updateYPosition();
                    break;
            }
        }
    }

    /// <summary>
    /// Only the scroll axis component of the delta is used. The horizontal path also re-evaluates
    /// the centre state after each move.
    /// </summary>
    public void updatePosition(Vector3 deltaPosition_L)
    {
        switch (ScrollItemSong.Instance.direction)
        {
            case ScrollItemSong.Direction.VERTICAL:
                transform.localPosition += new Vector3(0, deltaPosition_L.y, 0);
                updateXPosition();
                checkBoundaryY();
                break;
            case ScrollItemSong.Direction.HORIZONTAL:
                transform.localPosition += new Vector3(deltaPosition_L.x, 0, 0);
                updateYPosition();
                checkBoundaryX();
                HandleActiveItem();
                break;
        }
    }

    /// <summary>
    /// Scale depends on the distance from 0 along y, measured against the upper bound.
    /// </summary>
    private void updateXPosition()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        updateSize(_upperBoundPos.y, transform.localPosition.y);
    }

    private void updateYPosition()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        updateSize(_upperBoundPos.x, transform.localPosition.x);
    }

    /// <summary>
    /// Wraps an item that leaves one end to the other end while keeping its overshoot. Crossing the
    /// lower bound takes the previous content, and crossing the upper bound takes the next content.
    /// </summary>
    private void checkBoundaryY()
    {
        float deltaY = 0;
        if (transform.localPosition.y < _lowerBoundPos.y + _shiftBoundPos.y)
        {
            deltaY = _lowerBoundPos.y + _shiftBoundPos.y - transform.localPosition.y;
            // The overshoot past the lower limit is subtracted from the new upper position, so the
            // spacing between items stays the same after the jump.
            transform.localPosition = new Vector3(transform.localPosition.x, _upperBoundPos.y - _unitPos.y + _shiftBoundPos.y - deltaY, transform.localPosition.z);
            updateToLastContent();
        }
        else if (transform.localPosition.y > _upperBoundPos.y - _shiftBoundPos.y)
        {
            deltaY = transform.localPosition.y - _upperBoundPos.y + _shiftBoundPos.y;
            transform.localPosition = new Vector3(transform.localPosition.x, _lowerBoundPos.y + _unitPos.y - _shiftBoundPos.y + deltaY, transform.localPosition.z);
            updateToNextContent();
        }
        updateXPosition();
    }

    /// <summary>
    /// For x the content direction is the mirror of y: leaving past the left takes the next
    /// content, and leaving past the right takes the previous content.
    /// </summary>
    private void checkBoundaryX()
    {
        float deltaX = 0;
        if (transform.localPosition.x < _lowerBoundPos.x + _shiftBoundPos.x)
        {
            deltaX = _lowerBoundPos.x + _shiftBoundPos.x - transform.localPosition.x;
            // Example with lower -750, upper 750, unit 300 and shift 0: x = -760 overshoots by 10
            // and lands at 750-300-10 = 440.
            transform.localPosition = new Vector3(_upperBoundPos.x - _unitPos.x + _shiftBoundPos.x - deltaX, transform.localPosition.y, transform.localPosition.z);
            updateToNextContent();
        }
        else if (transform.localPosition.x > _upperBoundPos.x - _shiftBoundPos.x)
        {
            deltaX = transform.localPosition.x - _upperBoundPos.x + _shiftBoundPos.x;
            transform.localPosition = new Vector3(_lowerBoundPos.x + _unitPos.x - _shiftBoundPos.x + deltaX, transform.localPosition.y, transform.localPosition.z);
            updateToLastContent();
        }
        updateYPosition();
    }

    /// <summary>
    /// InverseLerp(smallest_at/4, 0, |v|) is 0 at or beyond a quarter of the bound and 1 at the
    /// centre. With a bound of 800 and |v| = 100, the scale is the original times (1 +
    /// scaleFactor*0.5).
    /// </summary>
    private void updateSize(float smallest_at, float target_value)
    {
        transform.localScale = _originalLocalScale * (1f + ScrollItemSong.Instance.scaleFactor * Mathf.InverseLerp(smallest_at / 4f, 0f, Mathf.Abs(target_value)));
    }

    public int getCurrentContentID()
    {
        return _contentID;
    }

    /// <summary>
    /// Uses the neighbour's current content, so the neighbour must already hold its post-wrap
    /// content. Example with length 10: if the neighbour shows 0, this slot becomes 9.
    /// </summary>
    public void updateToLastContent()
    {
        _contentID = nextSong.getCurrentContentID() - 1;
        _contentID = (_contentID >= 0) ? _contentID : SingletonMono<ManagerItemSong>.Instance.getListLength() - 1;
        updateContent(SingletonMono<ManagerItemSong>.Instance.getListContent(_contentID));
    }

    public void updateToNextContent()
    {
        // Content one past lastSong's. It wraps from length to 0.
        _contentID = lastSong.getCurrentContentID() + 1;
        _contentID = (_contentID != SingletonMono<ManagerItemSong>.Instance.getListLength()) ? _contentID : 0;
        updateContent(SingletonMono<ManagerItemSong>.Instance.getListContent(_contentID));
    }

    /// <summary>
    /// CoinManager's unlock check chooses between two looks. The unlocked look shows the play icon,
    /// duration and best score. The locked look shows the grey disc and lock, and the lock becomes
    /// the button's target graphic.
    /// </summary>
    void CheckUnlockSong(int id)
    {
        if (SingletonMono<CoinManager>.Instance.CheckUnlockSong(id))
        {
            ImgBG.sprite = ScrollItemSong.Instance.ImgNormalDisc;
            ImgLock.gameObject.SetActive(false);
            ImgPlay.gameObject.SetActive(true);
            TextDuration.gameObject.SetActive(true);
            BtnItemSelect.targetGraphic = ImgPlay;
            GBBestScore.SetActive(true);
        }
        else
        {
            ImgBG.sprite = ScrollItemSong.Instance.ImgGreyDisc;
            ImgLock.gameObject.SetActive(true);
            ImgPlay .gameObject.SetActive(false);
            TextDuration.gameObject.SetActive(false);
            BtnItemSelect.targetGraphic = ImgLock;
            GBBestScore.SetActive(false);
        }
    }

    public void updateContent(SongProperty content)
    {
        // CurrentSong is set first because both upload branches and the later centre handling read
        // from it.
        CurrentSong = content;

        ImgArtWork.sprite = CurrentSong.ArtWork;
        // The IDYourMusic slot does not use the lock logic. Its look depends on whether
        // ManagerItemSong reports an upload.
        if (_contentID == ManagerItemSong.IDYourMusic)
        {
            if (SingletonMono<ManagerItemSong>.Instance.isUpload)
            {
                ContentUpload();
            }
            else
            {
                ContentNotUpload();
            }
        }
        else
        {
            // Upload controls are hidden and tint and disc are reset, because the same object may
            // have shown the upload slot before wrapping.
            BtnUploadMini.gameObject.SetActive(false);
            BtnUploadNormal.gameObject.SetActive(false);
            TextUpload.gameObject.SetActive(false);
            ImgArtWork.color = Color.white;
            ImgBG.sprite = ScrollItemSong.Instance.ImgGreyDisc;
            CheckUnlockSong(content.ID);
        }
    }

    void ContentNotUpload()
    {
        // Before any upload, the artwork gets a fixed tint and only the large upload button and
        // its text are visible.
        ImgBG.sprite = ScrollItemSong.Instance.ImgYellowDisc;
        ImgArtWork.color = new Color32(15, 91, 121, 255);
        BtnUploadMini.gameObject.SetActive(false);
        BtnUploadNormal.gameObject.SetActive(true);
        TextUpload.gameObject.SetActive(true);
        ImgLock.gameObject.SetActive(false);
        ImgPlay.gameObject.SetActive(false);
        TextDuration.gameObject.SetActive(false);
        GBBestScore.SetActive(false);
    }

    void ContentUpload()
    {
        ImgArtWork.color = Color.white;
        ImgBG.sprite = ScrollItemSong.Instance.ImgYellowDisc;
        BtnUploadMini.gameObject.SetActive(true);
        BtnUploadNormal.gameObject.SetActive(false);
        TextUpload.gameObject.SetActive(false);
        ImgLock.gameObject.SetActive(false);
        ImgPlay.gameObject.SetActive(true);
        TextDuration.gameObject.SetActive(false);
        TextArtist.text = CurrentSong.Artist;
        GBBestScore.SetActive(false);
        // Example: 125 seconds becomes "2:05". Only the Minutes component is used, so an hour or
        // more drops the hours.
        var t = TimeSpan.FromSeconds(CurrentSong.Duration);
        TextDuration.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);   
        ScrollItemSong.Instance.TextNameSong.text = CurrentSong.Name;
        ScrollItemSong.Instance.TextNameSong_1.text = CurrentSong.Name;
        // The index shown is one-based, so content 0 is shown as #1.
        ScrollItemSong.Instance.TextIndexSong.text = "#"+ (_contentID + 1);
        ScrollItemSong.Instance.TextNameSong.rectTransform.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x / 2 - 400, 0, 0);
        ScrollItemSong.Instance.TextNameSong_1.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x *1.5f, 0, 0);
        BtnItemSelect.interactable = true;
    }
     /// <summary>
     /// Returns true when the absolute difference is at most threshold.
     /// </summary>
     private bool FastApproximately(float a, float b, float threshold)
    {
        return ((a - b) < 0 ? ((a - b) * -1) : (a - b)) <= threshold;
    }
    public void HandleActiveItem()
    {
        // The centre test uses x only, with a window of ±150 local units.
        if (FastApproximately(this.transform.localPosition.x, 0, 150))
        {
            ImgActive.gameObject.SetActive(true);
            // The active item is raised last, so it ends up above both neighbours, which are
            // raised just before it.
            lastSong.transform.SetAsLastSibling();
            nextSong.transform.SetAsLastSibling();
            TextArtist.text = CurrentSong.Artist;
            transform.SetAsLastSibling();
            var t = TimeSpan.FromSeconds(CurrentSong.Duration);
            TextDuration.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
            ScrollItemSong.Instance.TextNameSong.text = CurrentSong.Name;
            ScrollItemSong.Instance.TextNameSong_1.text = CurrentSong.Name;
            ScrollItemSong.Instance.TextIndexSong.text = "#" + (_contentID + 1);
            // The count is the one-based index. All three branches below set the same sprite and
            // clear isMinion.
            int count = _contentID + 1;
            ScrollItemSong.Instance.imgIconFaceDance.transform.localPosition = new Vector3(-455,705,0);
            if(count % 2 == 0)
            {
                CurrentSong.isMinion = false;
                ScrollItemSong.Instance.imgIconFaceDance.sprite = SingletonMono<SpriteRepository>.Instance.GetMenuUISprite("fd_Icon1");
            }
            else if(count == 99)
            {
                CurrentSong.isMinion = false;
                ScrollItemSong.Instance.imgIconFaceDance.sprite = SingletonMono<SpriteRepository>.Instance.GetMenuUISprite("fd_Icon1");
            }
            else
            {
                ScrollItemSong.Instance.imgIconFaceDance.sprite = SingletonMono<SpriteRepository>.Instance.GetMenuUISprite("fd_Icon1");
                CurrentSong.isMinion = false;
                
            }
            TextValueBestScore.text = CurrentSong.BestScore.ToString();
            BtnItemSelect.interactable = true;
            SetPositionTextName();
            // Song selection waits until the item is centred, not being touched, and not sliding,
            // and isActive stops it from repeating every frame.
            if (!isActive &&
                !ScrollItemSong.Instance.isTouch && !_keepSliding)
            {
                isActive = true;
                // The upload slot selects ManagerItemSong's YourSong, and only after an upload.
                // Other songs are selected only if not already playing. Both paths first call
                // DisableIsplayingMusic.
                if (_contentID == ManagerItemSong.IDYourMusic)
                {
                    if (SingletonMono<ManagerItemSong>.Instance.isUpload)
                    {
                        SingletonMono<ManagerItemSong>.Instance.DisableIsplayingMusic();
                        SingletonMono<MenuManager>.Instance.selectSong(SingletonMono<ManagerItemSong>.Instance.YourSong, true, true);
                        DataManager.SetString(SaveTag.SongSelected, CurrentSong.Filename);
                    }
                }
                else if (!CurrentSong.isPlaying)
                {
                    SingletonMono<ManagerItemSong>.Instance.DisableIsplayingMusic();
                    SingletonMono<MenuManager>.Instance.selectSong(CurrentSong, true, true);
                    DataManager.SetString(SaveTag.SongSelected, CurrentSong.Filename);
                }
                // This call receives the song held by the neighbour linked as nextSong.
                MissionManager.Instance.HandleGetNextMissionSong(nextSong.CurrentSong);
            }

            // The upload slot hides the index and icon and shifts the name and artist left, while
            // normal songs restore them.
            if (_contentID == ManagerItemSong.IDYourMusic)
            {
                ScrollItemSong.Instance.TextIndexSong.gameObject.SetActive(false);
                ScrollItemSong.Instance.RectNameParent.localPosition = new Vector3(0, 850, 0);
                TextArtist.transform.localPosition = new Vector3(-355, 720, 0);
                ScrollItemSong.Instance.imgIconFaceDance.gameObject.SetActive(false);
            }
            else
            {
                ScrollItemSong.Instance.imgIconFaceDance.gameObject.SetActive(true);
                ScrollItemSong.Instance.TextIndexSong.gameObject.SetActive(true);
                ScrollItemSong.Instance.RectNameParent.localPosition = new Vector3(120, 850, 0);
                TextArtist.transform.localPosition = new Vector3(-235, 720, 0);
            }
        }
        else
        {
            // Leaving the centre window disables the button and clears isActive so the next
            // arrival selects again.
            ImgActive.gameObject.SetActive(false);
            BtnItemSelect.interactable = false;
            isActive = false;
        }
    }
    /// <summary>
    /// Example: a name width of 600 places TextNameSong at x = -100 and TextNameSong_1 at x = 900.
    /// </summary>
    private void SetPositionTextName()
    {
        Vector2 sizeTextName = ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta;
        // A width of 0 means the text has no size yet, so positioning is deferred through
        // RunAction with a width greater than 0 as the condition.
        if (sizeTextName.x == 0)
        {
            this.RunAction(() => ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x > 0,
                                () =>
                                {
                                    ScrollItemSong.Instance.TextNameSong.rectTransform.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x / 2 - 400, 0, 0);
                                    ScrollItemSong.Instance.TextNameSong_1.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x *1.5f, 0, 0);
                                });
        }
        else
        {
            ScrollItemSong.Instance.TextNameSong.rectTransform.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x / 2 - 400, 0, 0);
            ScrollItemSong.Instance.TextNameSong_1.transform.localPosition = new Vector3(ScrollItemSong.Instance.TextNameSong.rectTransform.sizeDelta.x*1.5f, 0, 0);
        }
    }
}
