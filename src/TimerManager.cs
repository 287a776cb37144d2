/*
 * A singleton that hosts coroutines: repeating Timers, any IEnumerator through RunThread, and
 * delayed actions. A Timer calls back once on start and again after each interval until its repeat
 * count is reached, or forever when that count is zero or less. Running timers are listed in
 * _timers so StopAll can stop them, and Update shows how many are running in the object's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : SingletonMono<TimerManager>
{
	public static string NAME = "TimerManager";
	public class Timer
	{
		public int Id { get; private set; }
		private float _duration { get; set; }
		private int _currentRepeat;
		private int _repeat;
		private Action<Timer> _callback;
		private Coroutine _timerCoroutine;

		public Timer(float duration = 0, int repeat = 0, Action<Timer> callback = null)
		{
			Config(duration, repeat);
			_currentRepeat = 0;
			_callback = callback;
		}
		public int CurrentRepeat
		{
			get
			{
				return _currentRepeat;
			}
		}

		public int Repeat
		{
			get
			{
				return _repeat;
			}
		}

		public int CountDown {
			get
			{
				return _repeat - _currentRepeat;
			}
		}

		public void Config(float duration, int repeat)
		{
			_repeat = repeat;
			_duration = duration;
		}

		public bool IsAlive
		{
			get
			{
				// With repeat 3 the callback runs four times: once on start and after each of
				// three intervals.
				return _repeat <= 0 || _currentRepeat < _repeat;
			}
		}
		public void StartTimer()
		{
			// Restarting stops any earlier run and resets the count first; the timer is then added
			// at the front of the list.
			StopTimer();
			SingletonMono<TimerManager>.Instance._timers.Insert(0, this);
			_timerCoroutine = SingletonMono<TimerManager>.Instance.StartCoroutine(T_StartTimer());
		}
		IEnumerator T_StartTimer()
		{
			if(_callback != null)
				_callback(this);
			while(IsAlive)
			{
				yield return new WaitForSeconds(_duration);
				_currentRepeat++;
				if(_callback != null)
					_callback(this);
			}
			SingletonMono<TimerManager>.Instance._timers.Remove(this);
		}

		/// <summary>
		/// Removes the timer from the list only if it was started, but resets the count either way.
		/// </summary>
		public void StopTimer()
		{
			if (_timerCoroutine != null)
			{
				SingletonMono<TimerManager>.Instance.StopCoroutine(_timerCoroutine);
				SingletonMono<TimerManager>.Instance._timers.Remove(this);
			}
			_currentRepeat = 0;
		}
	}

	List<Timer> _timers = new List<Timer>();
	/// <summary>
	/// Creates the timer without starting it; StartTimer must be called. With the defaults, the
	/// callback runs immediately and again after one second.
	/// </summary>
	public static Timer CreateTimer(Action<Timer> callback, float duration = 1, int repeat = 1)
	{
		return new Timer(duration, repeat, callback);
	}

	public static void StopAll()
	{
		// Iterates over a copy, because StopTimer removes each timer from the list.
		foreach (var timer in Instance._timers.ToArray()) 
		{
			timer.StopTimer();
		}
	}

	public static void RunThread(IEnumerator func)
	{
		// When Instance is null the coroutine is not started and nothing reports it.
		if(Instance != null)
			Instance.StartCoroutine(func);
	}
	
	public static void RunDelay(float delay, Action action)
	{
		if(Instance != null)
			Instance.StartCoroutine(_RunDelay(action, delay));
	}
	
	private static IEnumerator _RunDelay(Action action, float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		if(action != null) action();
	}
	private void Update()
	{
		// Each frame renames the object, for example to "TimerManager[2]" while two timers run.
		name = string.Format(NAME + "[{0}]", _timers.Count);
	}
}
