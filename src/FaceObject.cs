/*
 * Holds the effects attached to one face: each effect is instantiated from a Resources prefab as a
 * child, and UpdateData moves it with the head pose. Skin filters take one slot per EffectType,
 * indexed into Constant.FACE_POS, and their ids are saved in PlayerPrefs, while weapons are kept
 * only in the scene. Start reloads the saved slots, GetAllFilterToString serialises them, and
 * AddSkinFromString replays such a string on another face.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaceObject : MonoBehaviour
{
    /// <summary>
    /// Last pose received; newly added effects are placed with it immediately.
    /// </summary>
    public Vector3 Translation;
    public Vector3 Rotation;

    public List<FaceEffect> faceEffects;
    
    // Use this for initialization
    void Start ()
    {
        LoadFilterFromConfig();
    }
    
    /// <summary>
    /// Each tracked frame pushes the pose here, and every effect then positions itself from it.
    /// </summary>
    public void UpdateData (Vector3 translation, Vector3 rotation)
    {
        this.Translation = translation;
        this.Rotation = rotation;

	    // here is where we modify effect's position/orientation
         foreach (var effect in faceEffects)
        {
            effect.UpdateTransform(Translation, Rotation);
        }
    }

    /*FACE FILTER FUNCTION*/

    // add new filter
    public void AddEffect(string id)
    {
        // check is added effect exist 
        int exitedEffectIndex = FindEffect(id);

        if (exitedEffectIndex > -1)
        {
            // this effect exist, no need to add again
            Debug.Log("this effect is exist: " + id + ", no need to add");
            return;
        }

        FaceEffect newEffect = LoadEffectPrefab(id);
        if (newEffect == null)
        {
            Debug.Log("Cannot instantiate new effect: " + id);
            return;
        }

        // Weapon effects are added alongside the others; every other type replaces the skin held
        // in its slot.
        if (newEffect.Type == EffectType.Weapon)
        {
            AddWeaponEffect(newEffect);
        } else
        {
            AddSkinFilter(newEffect);
        }
    }

    private void LoadFilterFromConfig()
    {
        // load all filter string from PlayerPref excepts weapon
        for (int i = 0; i < Constant.FACE_POS.Length; i++)
        {
            // Slots holding EMPTY_SLOT are skipped, and an id whose prefab can't be loaded is
            // logged and skipped.
            string id = PlayerPrefs.GetString(Constant.FACE_POS[i], Constant.EMPTY_SLOT);
            if (id != Constant.EMPTY_SLOT)
            {
                FaceEffect loadedFilter = LoadEffectPrefab(id);
                if (loadedFilter == null)
                {
                    Debug.Log("Cannot instantiate new effect from load filter: " + id);
                    continue;
                }

                AddSkinFilter(loadedFilter.GetComponent<FaceEffect>());
            }
        }   
    }

    private FaceEffect LoadEffectPrefab(string id)
    {
        FaceEffect newEffect = null;
        // Prefabs are looked up under Constant.PATH_FILTER, so id "3" loads PATH_FILTER + "3"; a
        // missing prefab returns null.
        GameObject effectPrefab = Resources.Load<GameObject>(Constant.PATH_FILTER + id);
        if (effectPrefab == null)
        {
            Debug.Log("Cannot load resources: " + id);
            return null;
        }

        newEffect = Instantiate(effectPrefab).GetComponent<FaceEffect>();
        // The whole instantiated hierarchy is moved onto the FaceMesh4Anim layer.
        SetLayerRecursively(newEffect.gameObject, "FaceMesh4Anim");

        return newEffect;
    }

    private void SetLayerRecursively(GameObject obj, string nameLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = LayerMask.NameToLayer(nameLayer);

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, nameLayer);
        }
    }

    /*Weapon filter*/
    private void AddWeaponEffect(FaceEffect effect )
    {
        effect.transform.parent = this.transform;
        effect.UpdateTransform(Translation, Rotation);
        faceEffects.Add(effect);
    }

    /*Skin filter*/
    private void AddSkinFilter(FaceEffect effect)
    {
        // check if this skin exist , delete it
        int existedSkinIndex = FindEffect(effect.Type);

        if (existedSkinIndex > -1)
        {
            Debug.Log("The same effect pos is exist");
            // delete it
            RemoveByChildIndex(existedSkinIndex);
        }

        // add skin
        effect.transform.parent = this.transform;
        effect.UpdateTransform(Translation, Rotation);
        // New skins go to the front of the list and become the first child. The save below indexes
        // FACE_POS with (int)Type, so every skin type must map to a valid slot index.
        faceEffects.Insert(0, effect);
        effect.transform.SetSiblingIndex(0);

        // save this filter to PlayerPref
        PlayerPrefs.SetString(Constant.FACE_POS[(int)effect.Type], effect.Id);
    }

    /// <summary>
    /// Built from the saved PlayerPrefs slots rather than the live children, joined by '|'. For
    /// example, three slots holding "5", empty and "7" give "5|" + EMPTY_SLOT + "|7". Assumes at
    /// least one slot, since the final Remove drops the trailing '|'.
    /// </summary>
    public string GetAllFilterToString()
    {
        string currentFilter = string.Empty;

        for (int i = 0; i < Constant.FACE_POS.Length; i++)
        {
            currentFilter += PlayerPrefs.GetString(Constant.FACE_POS[i], Constant.EMPTY_SLOT);
            currentFilter += "|";
        }
        // delete the last '|'
        currentFilter = currentFilter.Remove(currentFilter.Length - 1);

        return currentFilter;
    }

    public void AddSkinFromString(string filtersString)
    {
        string [] filters = filtersString.Split('|');
        // A wrong slot count is only logged. Every non-empty entry is still passed to AddEffect,
        // so duplicates are ignored and weapon ids are accepted too.
        if (filters.Length != Constant.FACE_POS.Length)
        {
            Debug.Log("Length of filter is not correct, filter string = " + filtersString);
        }
      
        for (int i = 0; i < filters.Length ;i++)
        {
            if (filters[i] != Constant.EMPTY_SLOT)
            {
                AddEffect(filters[i]);
            }
        }
    }

    /// <summary>
    /// Children are destroyed immediately and from the last index down, so the remaining indices
    /// stay valid during the loop; every saved slot is then reset.
    /// </summary>
    public void RemoveAll()
    {
        // remove all effect in Local Face
        for (int childIndex = this.transform.childCount - 1; childIndex >= 0; childIndex--)
        {
            DestroyImmediate(this.transform.GetChild(childIndex).gameObject);
        }
        faceEffects.Clear();

        // remove local filter saved in PlayerPref
        for (int i = 0; i < Constant.FACE_POS.Length; i++)
        {
            PlayerPrefs.SetString(Constant.FACE_POS[i], Constant.EMPTY_SLOT);
        }
    }

    public void RemoveWeaponOnly()
    {
        // Destroy is deferred to the end of the frame, so the weapons stay children until then,
        // while their list entries are removed at once.
        FaceEffect[] effects = this.GetComponentsInChildren<FaceEffect>();
        foreach (var effect in effects)
        {
            if (effect.Type == EffectType.Weapon)
            {
                faceEffects.Remove(effect);
                Destroy(effect.gameObject);
            }
        }
    }

    /// <summary>
    /// Only the first slot whose saved id matches is cleared, and only then is the object removed;
    /// an id not saved in any slot is just logged.
    /// </summary>
    public void RemoveSkinFilterById(string id)
    {
        // remove from PlayerPref 
        for (int i = 0; i < Constant.FACE_POS.Length; i++)
        {
            string effectId = PlayerPrefs.GetString(Constant.FACE_POS[i], Constant.EMPTY_SLOT);
            if (effectId == Constant.EMPTY_SLOT)
            {
                continue;
            }
            else if (id == effectId)
            {
                PlayerPrefs.SetString(Constant.FACE_POS[i], Constant.EMPTY_SLOT);
                RemoveById(id);
                return;
            }
        }

        Debug.Log("Error: cannot find filter with this id to delete: " + id );
    }

    private void RemoveByType(EffectType type)
    {
        FaceEffect[] effects = this.GetComponentsInChildren<FaceEffect>();

        for (int i = 0; i < effects.Length; i ++)
        {
            if (effects[i].Type == type)
            {
                Debug.Log("Effect by type Found: " + effects[i].Id + ", start remove");

                faceEffects.Remove(effects[i]);
                Destroy(effects[i].gameObject);

                return;
            }
        }

        Debug.Log("Cannot find effect by type: " + type);
    }

    private void RemoveById(string id)
    {
        FaceEffect[] effects = this.GetComponentsInChildren<FaceEffect>();

        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].Id == id)
            {
                Debug.Log("Effect by id Found: " + effects[i].Id + ", start remove");

                faceEffects.Remove(effects[i]);
                Destroy(effects[i].gameObject);

                return;
            }
        }

        Debug.Log("Cannot find effect by id: " + id);
    }

    private void RemoveByChildIndex(int index)
    {
        Transform child = transform.GetChild(index);
        if ( child != null)
        {
            faceEffects.Remove(child.GetComponent<FaceEffect>());
            Destroy(child.gameObject);
        }
        else
        {
            Debug.Log("Cannot find child at index: " + index);
        }
    }

    /// <summary>
    /// Returns the position in GetComponentsInChildren order, or -1 when nothing matches.
    /// </summary>
    private int FindEffect(EffectType type)
    {
        FaceEffect[] effects = this.GetComponentsInChildren<FaceEffect>();

        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].Type == type)
            {
                Debug.Log("Effect by type Found: " + effects[i].Id);

                return i;
            }
        }

        Debug.Log("Effect type not found, type: " + type);
        return -1;
    }
    private int FindEffect(string id)
    {
        FaceEffect[] effects = this.GetComponentsInChildren<FaceEffect>();

        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].Id == id)
            {
                Debug.Log("Effect by id Found: " + effects[i].Id);
                Debug.Log("effect id : " + i);
                return i;
            }
        }

        Debug.Log("Effect not found, id: " + id);
        return -1;
    }
}
