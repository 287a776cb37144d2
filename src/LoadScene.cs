/*
 * On start, loads the inspector-set scene in Single mode, replacing open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    [SerializeField]
    private string _name;

    private void Start()
    {
        SceneLoader.Load(_name, LoadSceneMode.Single);
    }
}
