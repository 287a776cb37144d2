/*
 * Owns every popup in the scene, registering prefabs from the inspector by PopupName. ShowPopup
 * and HidePopup do not act at once: they record the request's name in _activePopupNames and queue
 * a Show or Hide action. LateUpdate runs at most one queued action per frame. It creates shown
 * popups through a coroutine after a delay and destroys the result if the request was withdrawn in
 * the meantime. _activePopup holds created instances in show order, so the last one is topmost and
 * is the one the back key closes. UpdatePopupHandler fires each time a popup is added or hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevik.Common.Popup
{
    public class PopupManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first PopupManager to wake; later ones leave it unchanged and skip Init.
        /// </summary>
        public static PopupManager Instance;
        public event Action UpdatePopupHandler;
        [SerializeField]
        private BasePopup[] _basePopups;
        protected Canvas _canvas;

        /// <summary>
        /// Pending show and hide requests, run oldest first, one per frame.
        /// </summary>
        private List<ActionPopup> _actions = new List<ActionPopup>();
        private Dictionary<string, BasePopup> _popups = new Dictionary<string, BasePopup>();
        /// <summary>
        /// Created popup instances in the order they were shown; the last is the topmost.
        /// </summary>
        private List<BasePopup> _activePopup = new List<BasePopup>();
        /// <summary>
        /// Requested names, including shows still queued or being created, so this list can run
        /// ahead of _activePopup.
        /// </summary>
        private List<string> _activePopupNames = new List<string>();

        public bool HasActivePopup => _activePopupNames.Count > 0;

        public bool PopupActive(string popupName) => _activePopupNames.Contains(popupName);

        protected virtual void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                Init();
            }
        }

        protected void Init()
        {
            // destroy all popups placed under the manager
            foreach (var item in transform)
            {
                var trans = item as Transform;
                var popup = trans.GetComponent<BasePopup>();
                Destroy(popup.gameObject);
            }

            foreach (var item in _basePopups)
            {
                // A null or unnamed entry throws and stops registration; a repeated name makes
                // Dictionary.Add throw.
                if (item != null && !string.IsNullOrEmpty(item.PopupName))
                {
                    _popups.Add(item.PopupName, item);
                }
                else
                {
                    if (item != null) throw new ApplicationException(string.Format("Popup {0} don't have set name, please check it !!!", item.name));
                    else throw new ApplicationException(string.Format("{0} isn't a popup !!!", item));
                }
            }
        }

        private bool Contains(string popupName)
        {
            foreach (var item in _activePopupNames)
            {
                if (item == popupName)
                {
                    return true;
                }
            }
            return false;
        }

        public void ShowPopup(string popupName, object data = null, float delay = 0)
        {
            // Names already requested are ignored, except MessagePopup, which may stack several
            // copies.
            if (!Contains(popupName) || popupName == BasePopupName.MESSAGE_POPUP)
            {
                _activePopupNames.Add(popupName);
                _actions.Add(new ActionPopup(ActionPopupType.Show, popupName, data, delay));
            }
        }

        public void HidePopup(string popupName)
        {
            // Drops every queued action for this name, cancelling a show that has not run yet,
            // before queueing the hide.
            for (int i = _actions.Count - 1; i >= 0; i--)
            {
                if (_actions[i].PopupName == popupName)
                {
                    _actions.RemoveAt(i);
                }
            }
            _actions.Add(new ActionPopup(ActionPopupType.Hide, popupName));

            // Only the newest matching name is removed, so of two stacked message popups one stays
            // requested.
            for (int i = _activePopupNames.Count - 1; i >= 0; i--)
            {
                var item = _activePopupNames[i];
                if (item == popupName)
                {
                    _activePopupNames.RemoveAt(i);
                    return;
                }
            }
        }

        public void HidePopup(BasePopup popup)
        {
            HidePopup(popup.PopupName);
        }

        public void HideAnyPopup()
        {
            // HidePopup changes _actions and _activePopupNames but not _activePopup, so
            // enumerating it here does not throw. Queued shows are dropped first.
            _actions.Clear();
            foreach (var item in _activePopup)
            {
                HidePopup(item);
            }

            // This also clears the names of shows still being created; their creation callbacks
            // then find zero requested and destroy the new instances.
            _activePopupNames.Clear();
        }

        private BasePopup GetLastPopup()
        {
            if (_activePopup.Count <= 0)
            {
                return null;
            }

            return _activePopup[_activePopup.Count - 1];
        }

        protected virtual void Update()
        {
            // Only the topmost popup is checked; if it ignores the back key, nothing under it
            // closes.
            if (HasActivePopup && BackKey.IsPressBackKey())
            {
                var lastPopup = GetLastPopup();
                if (lastPopup != null && lastPopup.HasSupportBackKey)
                {
                    HidePopup(lastPopup);
                }
            }
        }

        protected virtual void LateUpdate()
        {
            UpdatePopup();
        }

        protected void OnUpdatePopup()
        {
            UpdatePopupHandler?.Invoke();
        }

        private void UpdatePopup()
        {
            if (_actions.Count > 0)
            {
                // Index 0 is the oldest queued action, so requests run in the order they were
                // made.
                var lastAction = _actions[0];
                _actions.RemoveAt(0);

                switch (lastAction.ActionsType)
                {
                    case ActionPopupType.Hide:
                        // Searches from the end so the newest instance with that name closes
                        // first; if none exists yet, the hide is consumed with no effect.
                        for (int i = _activePopup.Count - 1; i >= 0; i--)
                        {
                            var item = _activePopup[i];
                            if (item.PopupName == lastAction.PopupName)
                            {
                                _activePopup.RemoveAt(i);
                                item.Hide();
                                OnUpdatePopup();
                                return;
                            }
                        }
                        break;
                    case ActionPopupType.Show:
                        if (_popups.ContainsKey(lastAction.PopupName))
                        {
                            // Example: requesting MessagePopup twice gives two names; the first
                            // instance is kept at 0 active against 2, the second at 1 against 2.
                            // If a popup is hidden while its coroutine waits, names drop to 0, and
                            // 0 >= 0 destroys the new instance.
                            StartCoroutine(ThreadCreatePopup(_popups[lastAction.PopupName], (popup) =>
                            {
                                // A popup whose request was withdrawn while it was being created is discarded.
                                if (_activePopup.FindAll(p => p.PopupName == lastAction.PopupName).Count >= _activePopupNames.FindAll(n => n == lastAction.PopupName).Count)
                                {
                                    Destroy(popup.gameObject);
                                    return;
                                }
                                _activePopup.Add(popup);
                                // The delay is passed to Show as well as being used for the
                                // creation wait.
                                popup.Show(lastAction.Data, lastAction.Delay);
                                // Moving it last in the hierarchy draws it above earlier popups.
                                popup.transform.SetAsLastSibling();
                                OnUpdatePopup();
                            }, lastAction.Delay));
                        }
                        else
                        {
                            Debug.LogError(lastAction.PopupName + " Not Found");
                        }
                        break;
                }
            }
        }

        private IEnumerator ThreadCreatePopup(BasePopup basePopup, Action<BasePopup> callback, float delay)
        {
            // With no delay it still waits one frame before creating the popup.
            if (delay > 0) yield return new WaitForSeconds(delay);
            else yield return null;

            // The copy is parented to the manager and stretched to fill it by zeroing both rect
            // offsets.
            var popup = Instantiate(basePopup);
            popup.InitRoot(this);
            popup.transform.SetParent(transform);
            popup.transform.localPosition = Vector3.zero;
            popup.transform.localScale = Vector3.one;
            var rectTransform = popup.transform as RectTransform;
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;

            callback?.Invoke(popup);
        }

        private enum ActionPopupType
        {
            Show,
            Hide,
        }

        private class ActionPopup
        {
            public ActionPopup(ActionPopupType actionsType, string popup, object data = null, float delay = 0f)
            {
                PopupName = popup;
                ActionsType = actionsType;
                Data = data;
                Delay = delay;
            }

            public float Delay { get; private set; }
            public string PopupName { get; private set; }
            public ActionPopupType ActionsType { get; private set; }
            public object Data { get; private set; }
        }
    }
}
