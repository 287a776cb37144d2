/*
 * Keeps one persistent FilterConfigManager that loads the filter config from its asset path once;
 * any later copy destroys its own GameObject in Awake.
 */
using UnityEngine;

public class FilterConfigManager : MonoBehaviour
{
    public static FilterConfigManager Instance;
    public ConfigFilter configFilter;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            configFilter = new ConfigFilter();
            configFilter.LoadFromAssetPath("Filter/ConfigFilter");
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
