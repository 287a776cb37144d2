using UnityEngine;

/// <summary>
/// Base of the program's views. Subclasses keep their own private Awake, Update and LateUpdate,
/// so the hooks are driven from the other messages: OnInit and OnAddEvent once, on the first
/// activation; OnActive on every activation; OnDeactive on every deactivation; OnRemoveEvent when
/// the object is destroyed, if it was ever activated.
/// </summary>
public abstract class BaseView : MonoBehaviour
{
    private bool _isInit;

    protected virtual void OnEnable()
    {
        // The first activation can be a SetActive(true) right after Instantiate, so the view is
        // initialised before the caller's next line runs.
        if (!_isInit)
        {
            _isInit = true;
            OnInit();
            OnAddEvent();
        }
        OnActive();
    }

    protected virtual void OnDisable()
    {
        if (_isInit)
        {
            OnDeactive();
        }
    }

    // A hook for subclasses (MoveEffect); the base does its work in OnEnable.
    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
        if (_isInit)
        {
            OnRemoveEvent();
        }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnAddEvent()
    {
    }

    protected virtual void OnRemoveEvent()
    {
    }

    protected virtual void OnActive()
    {
    }

    protected virtual void OnDeactive()
    {
    }
}
