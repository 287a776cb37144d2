/*
 * Menu scroll cell whose look is driven only by its Animator. The scroll position becomes the
 * normalized time of the scrollMenu state, and presses go to the shared context.
 */
using UnityEngine;

namespace FancyScrollView
{
    public class ScrollItemMenu : FancyScrollViewCell<ScrollDataMenu, ScrollContextMenu>
    {
        private static readonly int scrollTriggerHash = Animator.StringToHash("scrollMenu");
        public Animator animator;
        private ScrollContextMenu context;

        /// <summary>
        /// Stretches the cell's anchors to its parent and poses it at position 0 until the view
        /// supplies a position.
        /// </summary>
        void Start()
        {
            var rectTransform = transform as RectTransform;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;
            UpdatePosition(0);
        }

        public override void SetContext(ScrollContextMenu context)
        {
            this.context = context;
        }

        public override void UpdateContent(ScrollDataMenu itemData)
        {
        }

        public override void UpdatePosition(float position)
        {
            // Speed 0 freezes the animation so the pose follows the scroll position; for example,
            // 0.5 holds the state's midpoint.
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0f;
        }

        void OnPressedCell()
        {
            if (context != null)
            {
                context.OnPressedCell(this);
            }
        }
    }
}
