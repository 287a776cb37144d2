using System;

namespace FancyScrollView {
	/// <summary>
	/// このサンプルシーンの状態を保持するクラスです
	/// Scroll View のセルから Event Trigger で利用しているメソッドが定義されています
	/// Scroll View は Context を介してセルに状態を伝えます
	/// ScrollView に限らず、 RecyclerView などの View 再利用タイプの仕組みではこういった構造がお勧めです
	/// </summary>
	public class ScrollViewContext {
		public Action<ScrollViewCell> OnPressedCell;
		public Action<FilterCell> OnPressedFilterCell;
		public Action<SelectGameCell> OnPressedSelectGameCell;
		public Action<int> OnSelectedIndexChanged;
		/// <summary>
		/// -1 means no cell is selected.
		/// </summary>
		int selectedIndex = -1;
	
		public int SelectedIndex {
			get => selectedIndex;
			// Listeners fire only when the value actually changes; assigning the same index again
			// is silent.
			set {
				var changed = this.selectedIndex != value;
				this.selectedIndex = value;
				if (changed && OnSelectedIndexChanged != null) {
					OnSelectedIndexChanged.Invoke(selectedIndex);
				}
			}
		}
	}
}
