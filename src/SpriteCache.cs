/*
 * Loads every sprite under the FaceDanceEmo resources folder once in Awake into a name-keyed
 * dictionary, then answers lookups by sprite name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteCache : MonoBehaviour
{
    private const string emoPath = "FaceDanceEmo";
    private Dictionary<string, Sprite> dic = new Dictionary<string, Sprite>();

    private void Awake()
    {
        Sprite[] allSprites = Resources.LoadAll<Sprite>(emoPath);
        foreach (Sprite m in allSprites)
        {
            // Add throws on a duplicate name, which stops the loading loop.
            dic.Add(m.name, m);
        }
    }

    public Sprite GetSprite(string nameSprite)
    {
        // An unknown name is logged and returns null, so callers must handle null.
        if (!dic.ContainsKey(nameSprite))
        {
            Debug.Log("Cannot find sprite name for face sprite, return first sprite in dic");
            return null;
        }
        return dic[nameSprite];
    }
}
