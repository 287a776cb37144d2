using UnityEngine;
using UnityEngine.UI;
using CommonUnity;

namespace FancyScrollView
{
    /// <summary>
    /// Empty type that fills TContext for the context-free variants and meets the class constraint.
    /// </summary>
    public sealed class FancyScrollViewNullContext { }

    /// <summary>
    /// コンテキストが不要なFancyScrollViewのサブクラスです
    /// </summary>
    public class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext> { }

    /// <summary>
    /// コンテキストが不要なFancyScrollViewCellのサブクラスです
    /// </summary>
    public class FancyScrollViewCell<TData> : FancyScrollViewCell<TData, FancyScrollViewNullContext> { }

    /// <summary>
    /// スクロールを実現するビューのスーパークラスです
    /// </summary>
    public class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class
    {
        /// <summary>
        /// コンテキストを設定します
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public virtual void SetContext(TContext context) { }

        /// <summary>
        /// セルを表示するデータを設定します
        /// </summary>
        /// <param name="itemData">セルに表示するデータ</param>
        public virtual void UpdateContent(TData itemData) { }

        /// <summary>
        /// セルのスクロール位置を設定します。各セルにスクロール位置が
        /// 渡されるので、この位置に応じて表示を変更します。
        /// たとえばUnity標準のAnimatorを使って見た目を切り替える場合は、この
        /// 位置をAnimatorのNormalizedTimeにセットすることでAnimator上に配置した
        /// Animationを再生できます。
        /// </summary>
        /// <param name="position">セルの位置</param>
        public virtual void UpdatePosition(float position) { }

        /// <summary>
        /// 表示状態を切り替える場合の処理です。
        /// 表示するデータがない場合や、ループ状のスクロールの場合に正しくセルの
        /// スクロールを表現できるよう、表示状態を切り替えることができます
        /// </summary>
        /// <param name="visible">表示状態</param>
        public virtual void SetVisible(bool visible)
        {
            // Hiding deactivates the whole GameObject, so the subclasses' OnDisable and OnEnable
            // run on every toggle; ScrollItemListOnline drops its data and stops its download
            // there, and must get new content after being shown again.
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// データのインデックスを取得、設定します
        /// </summary>
        /// <value>The index.</value>
        public int DataIndex { get; set; }
    }
}
