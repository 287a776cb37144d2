using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's song wheel: the server's songs and, last, the slot for the player's own song. The
/// selected song becomes the menu's song (VerticleScrollManager plays it and spins its artwork).
/// </summary>
public class Example04Scene : MonoBehaviour
{
    public Example04ScrollView scrollView;
    public Sprite ArtUpload;

    [HideInInspector]
    public List<Example04CellDto> cellData;

    private readonly Example04ScrollViewContext _context = new Example04ScrollViewContext();

    private void Start()
    {
        List<Example04CellDto> data = new List<Example04CellDto>();
        foreach (SongProperty song in SingletonMono<GameManager>.Instance.ListCurrentSong)
        {
            data.Add(new Example04CellDto { songProperty = song });
        }
        SongProperty upload = new SongProperty();
        upload.Name = SGLocalizationManager.GetString("T_UPLOAD");
        upload.Artist = string.Empty;
        upload.ArtWork = ArtUpload;
        data.Add(new Example04CellDto { songProperty = upload });

        cellData = data;
        scrollView.OnSelected = OnSongSelected;
        scrollView.UpdateData(cellData, _context);
    }

    private void OnSongSelected(int index, Example04ScrollViewCell cell)
    {
        VerticleScrollManager manager = VerticleScrollManager.Instance;
        if (manager == null || cell == null)
        {
            return;
        }
        VerticleScrollManager.currentIndexSong = index;
        manager.example04CellDto = cellData[index];
        manager.example04ScrollViewCell = cell;
        // Reading isUpload and writing it back sets the play button's sprite for this cell.
        manager.isUpload = manager.isUpload;
        manager.HandleActiveSong();
    }
}
