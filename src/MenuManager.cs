using System.Collections.Generic;
using AudioVisualizer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The rhythm game's menu (Menu scene): the bundled songs and the chart songs, the selected song
/// with its spinning disc and preview, its panels, and the ways into a round or to uploading a
/// song of one's own.
/// </summary>
public class MenuManager : SingletonMono<MenuManager>
{
    /// <summary>
    /// Degrees per second the selected song's disc turns.
    /// </summary>
    private const float DISC_SPEED = 72f;

    public PanelManager PanelManager;
    public GameObject coinFX;
    [HideInInspector]
    public GameObject GOUpload;
    public PanelWaveform waveform;
    public Transform disc;
    public Image[] componentColorChange = new Image[0];

    /// <summary>
    /// The bundled songs, in the song table's star order.
    /// </summary>
    public List<SongProperty> _listSongData = new List<SongProperty>();
    /// <summary>
    /// The chart songs from the server.
    /// </summary>
    public List<SongProperty> _ListSongTop = new List<SongProperty>();
    /// <summary>
    /// The song rows on screen: the ones being removed and the current ones.
    /// </summary>
    public List<SongSelect> _listSongDelete = new List<SongSelect>();
    public List<SongSelect> _listSongCurrent = new List<SongSelect>();

    [HideInInspector]
    public bool isClickBlockMusic;

    private bool _isRotateDisc;

    private void Start()
    {
        LoadSongs();
        if (GameManager.CurrentScene == GameScene.MENU)
        {
            Active();
        }
    }

    private void Update()
    {
        if (_isRotateDisc && disc != null)
        {
            disc.Rotate(0f, 0f, -DISC_SPEED * Time.deltaTime);
        }
    }

    /// <summary>
    /// Shows the menu with the last selected song (or the first one) selected.
    /// </summary>
    public void Active()
    {
        gameObject.SetActive(true);
        if (_listSongData.Count == 0 && _ListSongTop.Count == 0)
        {
            LoadSongs();
        }
        SongProperty song = GameManager.CurrentSong;
        if (song == null)
        {
            string saved = DataManager.GetString(SaveTag.SongSelected, string.Empty);
            song = _listSongData.Find(s => s.Filename == saved);
            if (song == null && _listSongData.Count > 0)
            {
                song = _listSongData[0];
            }
        }
        if (song != null)
        {
            selectSong(song, true, true);
        }
    }

    /// <summary>
    /// Makes song the selected one. playPreview loads and loops it; rotateDisc spins the disc.
    /// </summary>
    public void selectSong(SongProperty song, bool playPreview, bool rotateDisc)
    {
        if (song == null)
        {
            return;
        }
        foreach (SongProperty other in _listSongData)
        {
            other.isPlaying = false;
        }
        foreach (SongProperty other in _ListSongTop)
        {
            other.isPlaying = false;
        }
        song.isPlaying = true;
        GameManager.CurrentSong = song;
        _isRotateDisc = rotateDisc;

        if (playPreview && !string.IsNullOrEmpty(song.Filename))
        {
            SongManager songManager = SingletonMono<SongManager>.Instance;
            if (songManager != null && songManager.isPlaying())
            {
                songManager.Stop(true);
            }
            StartCoroutine(Supports.LoadClipCoroutine(song.isUserUploaded, song.Filename, clip =>
            {
                // A later selection may have replaced this one while it loaded.
                if (clip == null || GameManager.CurrentSong != song)
                {
                    return;
                }
                GameManager.CurrentClip = clip;
                if (SingletonMono<SongManager>.Instance != null)
                {
                    SingletonMono<SongManager>.Instance.Play(() => { }, true);
                }
            }, song.isTop10));
        }
    }

    public void cancelRotateDisc()
    {
        _isRotateDisc = false;
    }

    /// <summary>
    /// Artwork of the chart song at index.
    /// </summary>
    public Sprite ReturnIcon(int index)
    {
        if (index < 0 || index >= _ListSongTop.Count)
        {
            return null;
        }
        return _ListSongTop[index].ArtWork;
    }

    /// <summary>
    /// Plays the selected song: its clip is loaded, then the Filter scene opens to pick filters
    /// before the round.
    /// </summary>
    public void goPlay()
    {
        SongProperty song = GameManager.CurrentSong;
        if (song == null)
        {
            return;
        }
        cancelRotateDisc();
        if (SingletonMono<SongManager>.Instance != null)
        {
            SingletonMono<SongManager>.Instance.Stop(true);
        }
        // Uploaded songs of two minutes or more are played for their length less 90 seconds.
        GameManager.isSongDurationOver2Mins = song.isUserUploaded && song.Duration >= 120;
        GameManager.secondLeft = GameManager.isSongDurationOver2Mins ? song.Duration - 90 : 0;
        GameManager.CurrentScene = GameScene.PLAY_SOLO;
        GameManager.CurrentGameType = GameType.Solo;
        DataManager.SetString(SaveTag.SongSelected, song.Filename);

        IgnorePanel.Active();
        StartCoroutine(Supports.LoadClipCoroutine(song.isUserUploaded, song.Filename, clip =>
        {
            IgnorePanel.Stop();
            if (clip != null)
            {
                GameManager.CurrentClip = clip;
            }
            if (SingletonMono<Shurikens>.Instance != null)
            {
                SingletonMono<Shurikens>.Instance.Active(ShurikenType.CHANGE_SCENE, () => SceneManager.LoadScene("Filter"));
            }
            else
            {
                SceneManager.LoadScene("Filter");
            }
        }, song.isTop10));
    }

    /// <summary>
    /// Opens the device's music picker for the player's own song.
    /// </summary>
    public void onUpload()
    {
        cancelRotateDisc();
        NativeMusic.Instance.OpenMusicPlayer();
    }

    /// <summary>
    /// Fills the bundled songs from the song table, and the chart songs from the server list
    /// GameManager holds. A song counts as unlocked when it is free or bought.
    /// </summary>
    private void LoadSongs()
    {
        _listSongData.Clear();
        if (SGConfigManager.configSong != null)
        {
            int count = SGConfigManager.configSong.Records.Count;
            for (int i = 0; i < count; i++)
            {
                _listSongData.Add(SongSelect.GetInstantGameSongAndroid(i));
            }
        }

        _ListSongTop.Clear();
        if (SingletonMono<GameManager>.Instance != null)
        {
            CoinManager coins = SingletonMono<CoinManager>.Instance;
            foreach (SongProperty song in SingletonMono<GameManager>.Instance.ListCurrentSong)
            {
                song.isUnlocked = song.Price <= 0 || (coins != null && coins.CheckUnlockSong(song.ID));
                _ListSongTop.Add(song);
            }
        }
    }
}
