/*
 * Shows one online player as a scroll cell, posed by an Animator and carrying a downloaded avatar.
 * The scroll view hands it a context through SetContext and a player entry through UpdateContent.
 * When the cell becomes active, OnEnable waits for that entry, shows the placeholder sprite and
 * starts the avatar download. Only one download coroutine is tracked at a time, and disabling the
 * cell clears the entry and stops the download, so a reused cell does not show an earlier player's
 * picture. Button presses are passed on to the context.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CommonUnity;

namespace FancyScrollView
{
    public class ScrollItemListOnline : FancyScrollViewCell<ScrollDataListOnline, ScrollContextListOnline>
    {
        private static readonly int scrollTriggerHash = Animator.StringToHash("scrollListOnline");
        public Animator animator;
        private ScrollContextListOnline context;
        private ScrollDataListOnline item;
        public Button button;
        public Image ImgAvatar;
        /// <summary>
        /// Handle of the avatar download coroutine that is running, or null when none is tracked.
        /// </summary>
        private Coroutine CoroutineDownloadAvatar;
        private bool isUpdate;
        public Sprite sprite_avatar;
        
        void Start()
        {
            var rectTransform = transform as RectTransform;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;
            UpdatePosition(0);
            // Clicks go through OnPressedCell, which passes this cell to the context if one has
            // been set.
            button.onClick.AddListener(OnPressedCell);
        }

        public override void SetContext(ScrollContextListOnline context)
        {
            this.context = context;
        }

        public override void UpdateContent(ScrollDataListOnline itemData)
        {
            if (!isUpdate) {
                isUpdate = true;
            }
            item = itemData;
        }

        public override void UpdatePosition(float position)
        {
            // Layer -1 plays the named state, and position sets its normalized time. With speed 0
            // the pose stays frozen there until the next update, so a position of 0.5 holds the
            // state's midpoint.
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0f;
        }
        
        void OnEnable()
        {
            // The action checks item again before using it, then reloads the avatar for the
            // current player.
            this.RunAction(() => item!=null, () => {
                if (item != null) {
                    ImgAvatar.sprite = sprite_avatar;
                    GetIcon(item.PlayerInfo);
                }
            });
        }
        
        void OnDisable()
        {
            item = null;
            if (CoroutineDownloadAvatar!=null) {
                StopCoroutine(CoroutineDownloadAvatar);
                CoroutineDownloadAvatar = null;
            }
        }

        void OnPressedCell()
        {
            if (context != null) {
                context.OnPressedCell(this);
            }
        }

        public void GetIcon(PlayerInfo playerInfo)
        {
            // The previous coroutine is stopped first, so only the latest request can write to
            // ImgAvatar.
            if (CoroutineDownloadAvatar != null) {
                StopCoroutine(CoroutineDownloadAvatar);
                CoroutineDownloadAvatar = null;
                CoroutineDownloadAvatar = StartCoroutine(GetAvartarWithPlayerInfo(playerInfo));
            } else {
                CoroutineDownloadAvatar = StartCoroutine(GetAvartarWithPlayerInfo(playerInfo));
            }
        }

        IEnumerator GetAvartarWithPlayerInfo(PlayerInfo PlayerInfo)
        {
            yield return new WaitForEndOfFrame();
            WWW www;
            do {
                www = new WWW(PlayerInfo.urlAvatarUpload);
                yield return www;
                // If the request fails, the request is disposed and the coroutine ends, which
                // leaves the placeholder sprite in place.
                if (www.error != null) {
                    www.Dispose();
                    yield break;
                }
            } while (www.error != null);

            if (www.texture != null) {
                Texture2D texture = (www.texture);
                // The sprite covers the whole texture, is pivoted at its centre and uses 100
                // pixels per unit.
                ImgAvatar.sprite = UnityEngine.Sprite.Create(www.texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect);
                ImgAvatar.color = Color.white;
                ImgAvatar.enabled = true;
                UnityEngine.Object.DestroyImmediate(www.texture);
                www.Dispose();
                Resources.UnloadUnusedAssets();
            }
        }
    }
}
