/*
 * Sends this effect back to the SFX pool instead of destroying it.
 */
using UnityEngine;
using PathologicalGames;

public class SFXFaceDance : MonoBehaviour
{
    public void AutoDestroy(){
        PoolManager.Pools[Constant.TAG_SFX].Despawn(transform);
    }
}
