/*
 * Static helper that loads scenes in coroutines started through TimerManager and raises begin, end
 * and progress events. LoadWithFreeMemory first loads a scene named "Empty", then the target, with
 * a flag that ignores new requests while one is running. A one-shot delay from SetDelay applies
 * before the empty load and again after it activates. Each load coroutine holds activation until
 * progress reaches 0.9, reports 1, activates, waits the delay, then calls back. Load skips the
 * empty step and the guard.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneLoader
{
	private const string EMPTY_SCENE = "Empty";

	public static event Action BeginLoadSceneHandler;
    public static event Action EndLoadSceneHandler;
    public static event Action<float> ProcessLoadSceneHandler;
	private static bool _isLoading = false;
	/// <summary>
	/// Consumed and reset to 0 by the next LoadWithFreeMemory; Load never reads it.
	/// </summary>
	private static float _delay = 0;

	public static void SetDelay(float delay)
	{
		_delay = delay;
	}
	public static void LoadWithFreeMemory(string name, Action callback = null)
	{
		// While a load is running, further calls return at once and their callback is never
		// invoked.
		if (_isLoading)
			return;
		_isLoading = true;
		// The delay is read, then reset here, before the load below uses it.
		float delay = _delay;
		_delay = 0;
		OnBeginLoadScene ();
		// The outer coroutine loads "Empty" with the delay, and its callback starts the target
		// load with no delay. The caller's callback runs before EndLoadScene is raised and before
		// the guard clears, so a LoadWithFreeMemory started from that callback is ignored.
		TimerManager.RunThread (ThreadLoadALevel(EMPTY_SCENE, LoadSceneMode.Single, () => {
			TimerManager.RunThread(ThreadLoadALevel (name, LoadSceneMode.Single, () => {
				if (callback != null)
					callback ();
				OnEndLoadScene();
				_isLoading = false;
			}, 0f));
		}, delay)
		);
	}

	public static void LoadWithFreeMemory(int index, Action callback = null)
	{
		if (_isLoading)
			return;
		_isLoading = true;
		float delay = _delay;
		_delay = 0;
		OnBeginLoadScene ();
		TimerManager.RunThread (ThreadLoadALevel(EMPTY_SCENE, LoadSceneMode.Single, () => {
			TimerManager.RunThread(ThreadLoadALevel (index, LoadSceneMode.Single, () => {
				if (callback != null)
					callback ();
				OnEndLoadScene();
				_isLoading = false;
			}, 0f));
		}, delay)
		);
	}

	/// <summary>
	/// Synchronous, and raises none of the events.
	/// </summary>
	public static void LoadInstantly(string name)
	{
		SceneManager.LoadScene(name);
	}

    /// <summary>
    /// No guard or begin/end events; progress events still fire. With a delay of 2, each coroutine
    /// waits 2 seconds before loading and 2 more after activation before the callback.
    /// </summary>
    public static void Load(string name, LoadSceneMode mode = LoadSceneMode.Single, Action callback = null)
	{
		TimerManager.RunThread(ThreadLoadALevel(name, mode, callback, 0f));
    }

    public static void Load(int index, LoadSceneMode mode = LoadSceneMode.Single, Action callback = null)
	{
		TimerManager.RunThread(ThreadLoadALevel(index, mode, callback, 0f));
    }

    public static string CurrentScene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// Shared by every load coroutine; each new load overwrites it.
    /// </summary>
    private static AsyncOperation _async = null;
	private static IEnumerator ThreadLoadALevel(string levelName, LoadSceneMode mode, Action callback, float delay)
    {
		OnProcessLoadScene (0);
        yield return new WaitForSeconds(delay);
		_async = SceneManager.LoadSceneAsync(levelName, mode);
        _async.allowSceneActivation = false;
        while (!_async.isDone)
        {
            yield return null;
			OnProcessLoadScene (_async.progress);
			// Unity holds progress at 0.9 while activation is disallowed, so this branch reports
			// 1, lets the scene activate, and exits without waiting for isDone.
			if (_async.progress >= 0.9f && _async.allowSceneActivation == false)
            {
				OnProcessLoadScene (1);
                _async.allowSceneActivation = true;
                yield return new WaitForSeconds(delay);
                if (callback != null)
                    callback();
                yield break;
            }

        }
    }

    private static IEnumerator ThreadLoadALevel(int index, LoadSceneMode mode, Action callback, float delay)
    {
		OnProcessLoadScene (0);
        yield return new WaitForSeconds(delay);
		_async = SceneManager.LoadSceneAsync(index, mode);
        _async.allowSceneActivation = false;
        while (!_async.isDone)
        {
            yield return null;
			OnProcessLoadScene (_async.progress);
            if (_async.progress >= 0.9f && _async.allowSceneActivation == false)
            {
				OnProcessLoadScene (1);
                _async.allowSceneActivation = true;
                yield return new WaitForSeconds(delay);
                if (callback != null)
                    callback();
                yield break;
            }
        }
    }

    private static void OnBeginLoadScene()
    {
        if (BeginLoadSceneHandler == null)
            return;
        BeginLoadSceneHandler();
    }

    private static void OnEndLoadScene()
    {
        if (EndLoadSceneHandler == null)
            return;
        EndLoadSceneHandler();
    }

    private static void OnProcessLoadScene(float percent)
    {
        if (ProcessLoadSceneHandler == null)
            return;
        ProcessLoadSceneHandler(percent);
    }
}
