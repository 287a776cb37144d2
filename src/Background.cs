/*
 * Drives the scene backdrop: two background renderers crossfade, a matching pair does the same for
 * the menu disc, and one particle decoration shape is active at a time, all tinted from the
 * current BackgroundType. Awake hides every decoration, caches the enum sizes and calls Setup.
 * Setup writes the backing fields directly, so it puts the first image, the global component color
 * and, in the menu scene, the first disc in place without any fade. Change runs changeSfx, which
 * sets BGType, saves it, copies it into each song entry, recolors the particles and, in the menu,
 * tweens the disc and every tinted component. Setting BGType, DiscType or DecorateShape starts
 * tweens or toggles objects, not just stores a value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Background : SingletonMono<Background>
{
    /// <summary>
    /// The two background renderers that BGType alternates between: one fades in while the other
    /// fades out.
    /// </summary>
    public SpriteRenderer img1, img2;
    public ParticleSystem sfxLend;
    public ParticleSystem sfxFire, sfxFlare;
    public BackgroundDecorateShapeRef decorateShape;
    public BackgroundMenuRef menuRef;
    /// <summary>
    /// Renderer holding the newest background sprite; Awake starts it at img1.
    /// </summary>
    private SpriteRenderer _currentImg;
    /// <summary>
    /// Null until BGType is first set; the setter's null branch uses this to treat img1 as the one
    /// to fade out.
    /// </summary>
    private SpriteRenderer _lastImg;
    /// <summary>
    /// These mirror _currentImg and _lastImg for menuRef.disc1 and disc2, with the same null start
    /// set in Awake.
    /// </summary>
    public SpriteRenderer _currentDisc;
    public SpriteRenderer _lastDisc;
    /// <summary>
    /// Member counts of BackgroundType and BackgroundDecorateShape, cached in Awake. The random
    /// pickers cast indices 0..count-1 back to enum values, so the members must be numbered from
    /// zero without gaps.
    /// </summary>
    private int _bgTypeLength;
    private int _bgDecorateShapeLength;

    private DiscColor _discType;
    /// <summary>
    /// Setting crossfades the menu disc over one second. The new sprite and name tint go on
    /// whichever renderer was not shown last. The old disc and its first two children then fade to
    /// alpha 0 and the new ones to 1.
    /// </summary>
    public DiscColor DiscType
    {
        get { return _discType; }
        set
        {
            _discType = value;
            // getDiscSprite switches on the _discType field, so the field has to be assigned
            // before this call.
            var discSprite = getDiscSprite(value);

            // The roles swap on each set. From null the result is last disc1, current disc2; after
            // that disc1 and disc2 trade places every time. Awake leaves disc1 shown, so the first
            // change fades disc1 out.
            if (_lastDisc == null)
            {
                _lastDisc = menuRef.disc1;
                _currentDisc = menuRef.disc2;
            }
            else if (_lastDisc == menuRef.disc1)
            {
                _lastDisc = menuRef.disc2;
                _currentDisc = menuRef.disc1;
            }
            else
            {
                _lastDisc = menuRef.disc1;
                _currentDisc = menuRef.disc2;
            }

            _currentDisc.sprite = discSprite;
            // Child 0 of each disc carries the SpriteRenderer for the disc name, which takes the
            // per-color name tint.
            _currentDisc.transform.GetChild(0).GetComponent<SpriteRenderer>().color = getDiscNameColor(_discType);
            LeanTween.alpha(_lastDisc.gameObject, 0, 1);
            LeanTween.alpha(_lastDisc.transform.GetChild(0).gameObject, 0, 1);
            LeanTween.alpha(_lastDisc.transform.GetChild(1).gameObject, 0, 1);
            LeanTween.alpha(_currentDisc.gameObject, 1, 1);
            LeanTween.alpha(_currentDisc.transform.GetChild(0).gameObject, 1, 1);
            LeanTween.alpha(_currentDisc.transform.GetChild(1).gameObject, 1, 1);
        }
    }

    private BackgroundType _bgType;
    /// <summary>
    /// Uses the same alternation as DiscType over img1 and img2. The first set makes img1 last and
    /// img2 current, the second reverses them, and the third restores the first pairing.
    /// </summary>
    public BackgroundType BGType
    {
        get { return _bgType; }
        set
        {
            _bgType = value;
            var backgroundSprite = getBackgroundSprite(value);

            if (_lastImg == null)
            {
                _lastImg = img1;
                _currentImg = img2;
            }
            else if (_lastImg == img1)
            {
                _lastImg = img2;
                _currentImg = img1;
            }
            else
            {
                _lastImg = img1;
                _currentImg = img2;
            }

            _currentImg.sprite = backgroundSprite;
            // Resets x and y to the parent origin while keeping the renderer's existing z.
            _currentImg.transform.localPosition = new Vector3(0f, 0f, _currentImg.transform.localPosition.z);
            // Both fades last one second; changeSfx waits the same second before stopping
            // IgnorePanel.
            LeanTween.alpha(_lastImg.gameObject, 0, 1);
            LeanTween.alpha(_currentImg.gameObject, 1, 1);
        }
    }

    /// <summary>
    /// The decoration most recently enabled by DecorateShape, which is the one on screen. It stays
    /// null until the first shape is set.
    /// </summary>
    private ParticleSystem _lastShape;
    private BackgroundDecorateShape _shape;
    public BackgroundDecorateShape DecorateShape
    {
        get { return _shape; }
        set
        {
            _shape = value;

            // The previous shape is hidden first so that only one decoration is active.
            if (_lastShape != null)
                _lastShape.gameObject.SetActive(false);

            switch (value)
            {
                case BackgroundDecorateShape.TRIANGLE:
                    _lastShape = decorateShape.triangle;
                    break;
                case BackgroundDecorateShape.SQUARE:
                    _lastShape = decorateShape.square;
                    break;
                case BackgroundDecorateShape.CIRCLE:
                    _lastShape = decorateShape.circle;
                    break;
                case BackgroundDecorateShape.X:
                    _lastShape = decorateShape.x;
                    break;
                case BackgroundDecorateShape.HEART:
                    _lastShape = decorateShape.heart;
                    break;
            }
            // A value matching none of the five cases leaves _lastShape as it was, so that object
            // is re-enabled.
            _lastShape.gameObject.SetActive(true);

            // Recolors sfxLend and the newly active shape from the gradient of the current BGType.
            ChangeLendColor();
            ChangeShapeColor();
        }
    }

    /// <summary>
    /// img1 and disc1 start as current with no previous renderer, which the setters' null branches
    /// rely on. All decorations start hidden.
    /// </summary>
    private void Awake()
    {
        _currentImg = img1;
        _lastImg = null;
        _currentDisc = menuRef.disc1;
        _lastDisc = null;

        // Enum.GetNames counts declared names, so for example five shapes give 5.
        _bgTypeLength = System.Enum.GetNames(typeof(BackgroundType)).Length;
        _bgDecorateShapeLength = System.Enum.GetNames(typeof(BackgroundDecorateShape)).Length;
        decorateShape.triangle.gameObject.SetActive(false);
        decorateShape.square.gameObject.SetActive(false);
        decorateShape.circle.gameObject.SetActive(false);
        decorateShape.x.gameObject.SetActive(false);
        decorateShape.heart.gameObject.SetActive(false);

        Setup();
    }

    /// <summary>
    /// Sets the global component color and puts sprites on img1 and disc1 for the chosen type
    /// without tweening.
    /// </summary>
    void Setup()
    {
        BackgroundType type = BackgroundType.BROWN;
        switch (type)
        {
            case BackgroundType.GREEN:
                GameManager.CurrentComponentColor = ColorDefine.COMPONENT_GREEN;
                _bgType = BackgroundType.GREEN;
                img1.sprite = getBackgroundSprite(_bgType);

                // The disc renderers are only touched in the menu scene.
                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    _discType = DiscColor.GREEN;
                    menuRef.disc1.sprite = getDiscSprite(_discType);
                    menuRef.disc1.transform.GetChild(0).GetComponent<SpriteRenderer>().color = getDiscNameColor(_discType);
                }
                break;
            case BackgroundType.BLUE:
                GameManager.CurrentComponentColor = ColorDefine.COMPONENT_BLUE;
                _bgType = BackgroundType.BLUE;
                img1.sprite = getBackgroundSprite(_bgType);

                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    _discType = DiscColor.BLUE;
                    menuRef.disc1.sprite = getDiscSprite(_discType);
                    menuRef.disc1.transform.GetChild(0).GetComponent<SpriteRenderer>().color = getDiscNameColor(_discType);
                }
                break;
            case BackgroundType.RED:
                GameManager.CurrentComponentColor = ColorDefine.COMPONENT_PINK;
                _bgType = BackgroundType.RED;
                img1.sprite = getBackgroundSprite(_bgType);

                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    _discType = DiscColor.PINK;
                    menuRef.disc1.sprite = getDiscSprite(_discType);
                    menuRef.disc1.transform.GetChild(0).GetComponent<SpriteRenderer>().color = getDiscNameColor(_discType);
                }
                break;
            case BackgroundType.BROWN:
                GameManager.CurrentComponentColor = ColorDefine.COMPONENT_YELLOW;
                _bgType = BackgroundType.BROWN;
                img1.sprite = getBackgroundSprite(_bgType);

                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    _discType = DiscColor.YELLOW;
                    menuRef.disc1.sprite = getDiscSprite(_discType);
                    menuRef.disc1.transform.GetChild(0).GetComponent<SpriteRenderer>().color = getDiscNameColor(_discType);
                }
                break;
        }

        // Every listed menu component gets the component color, and then the first one is set back
        // to white. Index 0 must exist, or the assignment throws IndexOutOfRange.
        if (GameManager.CurrentScene == GameScene.MENU)
        {
            foreach (var image in MenuManager.Instance.componentColorChange)
            {
                image.color = GameManager.CurrentComponentColor;
            }
            MenuManager.Instance.componentColorChange[0].color = Color.white;
        }
    }
    /// <summary>
    /// Starts the color-change coroutine and returns at once, before the one-second transition
    /// ends.
    /// </summary>
    public void Change()
    {
        StartCoroutine(changeSfx());
    }

    /// <summary>
    /// Picks a random decoration shape that differs from the current one. For example, with five
    /// shapes and CIRCLE active, the other four fill arrShape, and Random.Range(0, 4) returns an
    /// index from 0 to 3 because the int upper bound is exclusive.
    /// </summary>
    public void ChangeShape()
    {
        // _lastShape is null only before the first pick, when every shape is a candidate.
        if (_lastShape != null)
        {
            BackgroundDecorateShape[] arrShape = new BackgroundDecorateShape[_bgDecorateShapeLength - 1];
            int count = 0;
            for (int i = 0; i < _bgDecorateShapeLength; i++)
            {
                // Reading DecorateShape just returns _shape; only assigning it switches the
                // visible shape.
                if (DecorateShape != (BackgroundDecorateShape)i)
                {
                    arrShape[count] = (BackgroundDecorateShape)i;
                    count++;
                }
            }
            DecorateShape = arrShape[UnityEngine.Random.Range(0, arrShape.Length)];
        }
        else
        {
            BackgroundDecorateShape[] arrShape = new BackgroundDecorateShape[_bgDecorateShapeLength];
            for (int i = 0; i < _bgDecorateShapeLength; i++)
            {
                arrShape[i] = (BackgroundDecorateShape)i;
            }
            DecorateShape = arrShape[UnityEngine.Random.Range(0, arrShape.Length)];
        }
    }

    /// <summary>
    /// The MainModule is a struct, but writing startColor through the local copy still updates the
    /// particle system.
    /// </summary>
    public void ChangeLendColor()
    {
        var setting = sfxLend.main;
        setting.startColor = getGradient(BGType);
    }

    public void ChangeShapeColor()
    {
        var setting = _lastShape.main;
        setting.startColor= getGradient(BGType);
    }

    /// <summary>
    /// Coroutine behind Change. It sets and saves the background, propagates it to the song
    /// entries, recolors the particles and, in the menu, tweens the disc and components, then waits
    /// for the tweens to finish.
    /// </summary>
    System.Collections.IEnumerator changeSfx()
    {
        // Stays active for the whole transition and is stopped after the final one-second wait.
        IgnorePanel.Active();
        BackgroundType[] arrType = new BackgroundType[_bgTypeLength - 1];
        int count = 0;
        for (int i = 0; i < _bgTypeLength; i++)
        {
            if (BGType != (BackgroundType)i)
            {
                arrType[count] = (BackgroundType)i;
                count++;
            }
        }

        // The BGType setter starts the image crossfade. The value is then saved under
        // SaveTag.BG_Type, which BackgroundSplash reads on Start.
        BGType = BackgroundType.BROWN;
        PlayerPrefs.SetInt(SaveTag.BG_Type, (int)BGType);
        // Every song entry gets the same background type.
        for (int i = 0; i < MenuManager.Instance._listSongData.Count; i++)
        {
            MenuManager.Instance._listSongData[i].BGType = BGType;
        }
        // getGradient reads BGType, so the particles are recolored only after it changes.
        ChangeLendColor();
        ChangeShapeColor();
        if (GameManager.CurrentScene == GameScene.MENU)
        {
            // getDiscColor maps the background to a disc color, for example BROWN to YELLOW. That
            // disc's component color then becomes the global tint.
            DiscType = getDiscColor(BGType);
            GameManager.CurrentComponentColor = getComponentColor(DiscType);
            foreach (var component in MenuManager.Instance.componentColorChange)
            {
                // Only active components are tweened; inactive ones keep their old color.
                if (component.gameObject.activeSelf == true)
                {
                    // Tweens RGB to the component color over one second while keeping each
                    // component's own alpha.
                    iTween.ColorTo(component.gameObject, iTween.Hash(new object[] { "color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, component.color.a), "time", 1, "includechildren", false }));
                }
            }
            // In each song row, element 0 tweens to black and the rest tween to the component
            // color, alpha kept.
            foreach (var song in MenuManager.Instance._listSongDelete)
            {
                for (int i = 0; i < song.componentColorChange.Length; i++)
                {
                    if (i > 0)
                    {
                        iTween.ColorTo(song.componentColorChange[i].gameObject, iTween.Hash(new object[] { "color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, song.componentColorChange[i].color.a), "time", 1, "includechildren", false }));
                    }
                    else
                    {
                        iTween.ColorTo(song.componentColorChange[i].gameObject, iTween.Hash(new object[] { "color", new Color(0f, 0f, 0f, song.componentColorChange[i].color.a), "time", 1, "includechildren", false }));
                    }
                }
            }
            foreach (var song in MenuManager.Instance._listSongCurrent)
            {
                for (int i = 0; i < song.componentColorChange.Length; i++)
                {
                    if (i > 0)
                    {
                        iTween.ColorTo(song.componentColorChange[i].gameObject, iTween.Hash(new object[] { "color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, song.componentColorChange[i].color.a), "time", 1, "includechildren", false }));
                    }
                    else
                    {
                        // Element 0 stays black unless that song's Value reports isPlaying, in
                        // which case it takes the component color like the others.
                        if (!song.Value.isPlaying)
                            iTween.ColorTo(song.componentColorChange[i].gameObject, iTween.Hash(new object[] { "color", new Color(0f, 0f, 0f, song.componentColorChange[i].color.a), "time", 1, "includechildren", false }));
                        else
                            iTween.ColorTo(song.componentColorChange[i].gameObject, iTween.Hash(new object[] { "color", new Color(GameManager.CurrentComponentColor.r, GameManager.CurrentComponentColor.g, GameManager.CurrentComponentColor.b, song.componentColorChange[i].color.a), "time", 1, "includechildren", false }));
                    }
                }
            }
        }
        // Matches the one-second tweens, so IgnorePanel is stopped only after they finish.
        yield return new WaitForSeconds(1f);
        IgnorePanel.Stop();
    }

    /// <summary>
    /// Loads the sprite from Resources by path. A type with no case returns null, which clears the
    /// renderer's sprite.
    /// </summary>
    private Sprite getBackgroundSprite(BackgroundType type)
    {
        Sprite sprite = null;
        switch (type)
        {
            case BackgroundType.GREEN:
                sprite = Resources.Load<Sprite>("Background/BG_0");
                break;
            case BackgroundType.BLUE:
                sprite = Resources.Load<Sprite>("Background/BG_1");
                break;
            case BackgroundType.RED:
                sprite = Resources.Load<Sprite>("Background/BG_2");
                break;
            case BackgroundType.BROWN:
                sprite = Resources.Load<Sprite>("Background/BG_HALLOWEEN");
                break;
            default:
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Chooses by the _discType field rather than by type; both callers assign that field just
    /// before calling. A value with no case returns null.
    /// </summary>
    private Sprite getDiscSprite(DiscColor type)
    {
        Sprite sprite = null;
        switch (_discType)
        {
            case DiscColor.PINK:
                sprite = SpriteRepository.Instance.GetMenuUISprite("Disc hong-min");
                break;
            case DiscColor.GREEN:
                sprite = SpriteRepository.Instance.GetMenuUISprite("Disc luc-min");
                break;
            case DiscColor.BLUE:
                sprite = SpriteRepository.Instance.GetMenuUISprite("Disc ngoc-min");
                break;
            case DiscColor.YELLOW:
                sprite = SpriteRepository.Instance.GetMenuUISprite("Disc vang-min");
                break;
            default:
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Returns white for a value with no case.
    /// </summary>
    private Color getDiscNameColor(DiscColor type)
    {
        switch (type)
        {
            case DiscColor.PINK:
                return ColorDefine.DISC_NAME_PINK;
            case DiscColor.GREEN:
                return ColorDefine.DISC_NAME_GREEN;
            case DiscColor.BLUE:
                return ColorDefine.DISC_NAME_BLUE;
            case DiscColor.YELLOW:
                return ColorDefine.DISC_NAME_YELLOW;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Maps BLUE to BLUE, BROWN to YELLOW, GREEN to GREEN and RED to PINK; any other value falls
    /// back to BLUE.
    /// </summary>
    private DiscColor getDiscColor(BackgroundType type)
    {
        switch (type)
        {
            case BackgroundType.BLUE:
                return DiscColor.BLUE;
            case BackgroundType.BROWN:
                return DiscColor.YELLOW;
            case BackgroundType.GREEN:
                return DiscColor.GREEN;
            case BackgroundType.RED:
                return DiscColor.PINK;
            default:
                return DiscColor.BLUE;
        }
    }

    /// <summary>
    /// Returns white for a value with no case.
    /// </summary>
    private Color getComponentColor(DiscColor type)
    {
        switch (type)
        {
            case DiscColor.PINK:
                return ColorDefine.COMPONENT_PINK;
            case DiscColor.GREEN:
                return ColorDefine.COMPONENT_GREEN;
            case DiscColor.BLUE:
                return ColorDefine.COMPONENT_BLUE;
            case DiscColor.YELLOW:
                return ColorDefine.COMPONENT_YELLOW;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Returns the mode-button color for each background type, or white for any other value.
    /// </summary>
    private Color getMenuModeButtonColor(BackgroundType type)
    {
        switch (type)
        {
            case BackgroundType.BLUE:
                return ColorDefine.MODE_BUTTON_BLUE;
            case BackgroundType.BROWN:
                return ColorDefine.MODE_BUTTON_BROWN;
            case BackgroundType.GREEN:
                return ColorDefine.MODE_BUTTON_GREEN;
            case BackgroundType.RED:
                return ColorDefine.MODE_BUTTON_RED;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Holds one gradient per background type, which getGradient wraps as a MinMaxGradient.
    /// </summary>
    public BackgroundGradient gradients;
    /// <summary>
    /// A type with no case yields a default MinMaxGradient.
    /// </summary>
    private ParticleSystem.MinMaxGradient getGradient(BackgroundType type)
    {
        switch (type)
        {
            case BackgroundType.BLUE:
                return new ParticleSystem.MinMaxGradient(gradients.blue);
            case BackgroundType.BROWN:
                return new ParticleSystem.MinMaxGradient(gradients.brown);
            case BackgroundType.GREEN:
                return new ParticleSystem.MinMaxGradient(gradients.green);
            case BackgroundType.RED:
                return new ParticleSystem.MinMaxGradient(gradients.red);
            default:
                return new ParticleSystem.MinMaxGradient();
        }
    }
}
