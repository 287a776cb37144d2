/*
 * Its Start and Update bodies are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class SwipeDiscover : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
