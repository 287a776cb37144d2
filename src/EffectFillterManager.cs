/*
 * Keeps the list of selectable effects and swaps the active effect onto two cameras. Create builds
 * filter records from the effect prefabs, and GetIcon finds sprites by name. UseEffect and
 * RemoveEffect add or remove a copy of a prefab's effect component on both cameras, and
 * idCurrentEffect records which one is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectFillterManager : MonoBehaviour {
    /// <summary>
    /// Awake sets this only for the first instance; later instances leave it unchanged.
    /// </summary>
    public static EffectFillterManager Instance;
    public List<ConfigFilterRecord> listEffectFillter;
    [SerializeField]
    private List<Sprite> listIconEffects;
    [SerializeField]
    private List<GameObject> listEffect;
    [SerializeField]
    private Camera currentCamera,currentFace;
    Component currentEffectCamera,currentEffectFace;
    public int idCurrentEffect = -1;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    [ContextMenu("dasdasd")]
    public void Create()
    {

        // Runs Count+1 times and appends to the existing list. For example, 3 prefabs give records
        // with ids 199 ("Clear"), 0, 1 and 2, and a second call adds them all again.
        for (int i = 0;i<=listEffect.Count;i++)
        {
            if (i == 0)
            {
                ConfigFilterRecord config = new ConfigFilterRecord();
                config.id = 199;
                config.name = "Clear";
                config.isEnable = true;
                config.type = 1;
                config.coin = 0;
                listEffectFillter.Add(config);
            }
            else
            {
                ConfigFilterRecord config = new ConfigFilterRecord();
                config.id = i-1;
                config.name = listEffect[i - 1].name;
                config.isEnable = true;
                config.type = 1;
                config.coin = 0;
                listEffectFillter.Add(config);
            }
        }
    }
    /// <summary>
    /// Linear search that returns the first sprite whose name matches exactly, or null if none
    /// does.
    /// </summary>
    public Sprite GetIcon(string name)
    {
        for (int i = 0; i < listIconEffects.Count; i++)
        {
            if (listIconEffects[i].name == name)
            {
                return listIconEffects[i];
            }

        }
        return null;
    }
    public void UseEffect(int id)
    {
        idCurrentEffect = id;
        if(currentEffectCamera!=null)
        {
            // Removes the previous effect's component type from each camera before the new one is
            // added.
            Destroy(currentCamera.GetComponent(currentEffectCamera.GetType()));
        }
        if (currentEffectFace != null)
        {
            Destroy(currentFace.GetComponent(currentEffectFace.GetType()));
        }
        // id indexes listEffect directly. The component at index 1 is copied, since index 0 is the
        // prefab's Transform.
        var effectComponent = listEffect[id].GetComponents(typeof(Component));
        currentEffectCamera = currentCamera.gameObject.AddComponent(effectComponent[1].GetType());
        currentEffectFace = currentFace.gameObject.AddComponent(effectComponent[1].GetType());
        var fields = effectComponent[1].GetType().GetFields();
        
        // Copies every public instance field by reflection, so both added components carry the
        // prefab's settings.
        foreach (var field in fields)
        {
            field.SetValue(currentEffectCamera, field.GetValue(effectComponent[1]));
            field.SetValue(currentEffectFace, field.GetValue(effectComponent[1]));
        }
    }
    public void RemoveEffect()
    {
        // -1 marks that no effect is active.
        idCurrentEffect = -1;
        if (currentEffectCamera != null)
        {
            Destroy(currentCamera.GetComponent(currentEffectCamera.GetType()));
        }
        if (currentEffectFace != null)
        {
            Destroy(currentFace.GetComponent(currentEffectFace.GetType()));
        }
    }
}
