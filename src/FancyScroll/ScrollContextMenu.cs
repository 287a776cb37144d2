/*
 * Shared state for the menu scroll: the selected cell index, starting at -1 for none, plus the
 * callbacks used to report cell presses and selection changes.
 */
using System;

namespace FancyScrollView
{
    public class ScrollContextMenu
    {
        private int selectedIndex = -1;

        /// <summary>
        /// セルが押されたときに通知します
        /// </summary>
        public Action<ScrollItemMenu> OnPressedCell;

        /// <summary>
        /// 現在のセルの変更を通知します
        /// </summary>
        public Action<int> OnSelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                var old = selectedIndex;
                selectedIndex = value;
                // The callback fires only on a real change. From the initial -1, setting 0 fires
                // once, and setting 0 again does not.
                if (old != selectedIndex && OnSelectedIndexChanged != null)
                {
                    OnSelectedIndexChanged(selectedIndex);
                }
            }
        }
    }
}
