/*
 * Plays particle effects by type, either by showing a pre-placed particle system for a set time or
 * by spawning a prefab at a world position. The coroutine path enables and plays the system, shows
 * IgnorePanel and BlackPanel for ignorable types, waits a per-type time, then stops and hides
 * everything before running the callback. Spawned copies are cleaned up after a minute.
 */
using UnityEngine;

public class Shurikens: SingletonMono<Shurikens>
{
    public ParticleSystem[] particles;

    public void Active(ShurikenType type, System.Action callback = null)
    {
        StartCoroutine(run(type, callback));
    }

    System.Collections.IEnumerator run(ShurikenType type, System.Action callback)
    {
        // The enum's integer value indexes particles, so the array must follow ShurikenType order;
        // an enum value of 1 plays particles[1].
        int index = (int)type;
        particles[index].gameObject.SetActive(true);
        particles[index].Play();

        // Read once so the panels stopped after the wait are the same ones shown here.
        bool isIgnorable = getIgnoreAvailable(type);
        if (isIgnorable)
        {
            IgnorePanel.Active();
            BlackPanel.Active();
        }
        float waitTime = getWaitTime(type);
        yield return new WaitForSeconds(waitTime);
        particles[index].Stop();
        particles[index].gameObject.SetActive(false);

        if (isIgnorable)
        {
            IgnorePanel.Stop();
            BlackPanel.Stop();
        }

        // If there's callback
        if (callback != null)
        {
            callback();
        }
        yield return null;
    }

    public void Active(ShurikenType type, Vector3 worldPosition)
    {
        var instance = Instantiate(getPrefab(type));
        instance.transform.SetParent(transform);
        instance.transform.localScale = Vector3.one;

        // X and y come from worldPosition while z stays at this manager's depth.
        instance.transform.position = new Vector3(worldPosition.x, worldPosition.y, transform.position.z);
        instance.transform.rotation = Quaternion.identity;

        // Each spawned copy is destroyed 60 seconds after creation.
        Destroy(instance, 60);
    }

    GameObject getPrefab(ShurikenType type)
    {
        switch(type)
        {
            case ShurikenType.CHANGE_SCENE:
                return null;
            case ShurikenType.DROP_PAPER:
                return ObjectContainer.Instance.shuriken.DropPaper;
            default:
                return null;
        }
    }

    float getWaitTime(ShurikenType type)
    {
        // Types not listed in the switch wait 0 seconds, like DROP_PAPER.
        float waitTime = 0;
        switch (type)
        {
            case ShurikenType.CHANGE_SCENE:
                waitTime = 1.5f;
                break;
            case ShurikenType.DROP_PAPER:
                waitTime = 0f;
                break;
        }
        return waitTime;
    }

    bool getIgnoreAvailable(ShurikenType type)
    {
        // Types not listed in the switch get no panels.
        bool isAvailable = false;
        switch (type)
        {
            case ShurikenType.CHANGE_SCENE:
                isAvailable = true;
                break;
            case ShurikenType.DROP_PAPER:
                isAvailable = false;
                break;
        }
        return isAvailable;
    }
}
