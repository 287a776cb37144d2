using UnityEngine;

/// <summary>
/// The filters the player wears in the rhythm game: one chosen item per filter category (Set,
/// Face, Glass, Hat), by id, 0 for none. Owned choices are saved under the four filter keys;
/// an item tried on before it is bought is saved by SaveAfterBuy.
/// </summary>
public class VisageFilterController : SingletonMono<VisageFilterController>
{
    private static readonly string[] SLOT_KEYS = { SaveTag.FilterId, SaveTag.FilterId2, SaveTag.FilterId3, SaveTag.FilterBackground };

    [HideInInspector]
    public int[] lastChosenItem = new int[SLOT_KEYS.Length];

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < SLOT_KEYS.Length; i++)
        {
            lastChosenItem[i] = DataManager.GetInt(SLOT_KEYS[i], 0);
        }
    }

    /// <summary>
    /// Puts the filter on, in its category's slot; a record with id 0 takes that slot's filter
    /// off. unlocked saves the choice at once.
    /// </summary>
    public void Load(ConfigFilterRecord filter, bool unlocked = false)
    {
        if (filter == null)
        {
            return;
        }
        int slot = Mathf.Clamp((int)filter.category, 0, lastChosenItem.Length - 1);
        lastChosenItem[slot] = filter.id;
        if (unlocked || filter.id == 0)
        {
            DataManager.SetInt(SLOT_KEYS[slot], filter.id);
        }
    }

    public void RemoveAllFilter()
    {
        for (int i = 0; i < lastChosenItem.Length; i++)
        {
            lastChosenItem[i] = 0;
            DataManager.SetInt(SLOT_KEYS[i], 0);
        }
    }

    /// <summary>
    /// Saves every chosen item, once the player has paid for them.
    /// </summary>
    public void SaveAfterBuy()
    {
        for (int i = 0; i < lastChosenItem.Length; i++)
        {
            DataManager.SetInt(SLOT_KEYS[i], lastChosenItem[i]);
        }
    }

    /// <summary>
    /// Turns the camera on for the filter preview.
    /// </summary>
    public void cameraEnable()
    {
        FaceCore faceCore = FaceCore.Instance;
        if (faceCore != null)
        {
            faceCore.TurnOnCamera();
        }
    }
}
