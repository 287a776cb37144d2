/*
 * Drives the online player scroll panel. It builds one cell entry for each player in
 * MatchMakingPlayer, shares a context with the scroll view, and turns presses of the previous and
 * next buttons into selection requests. Selection changes come back through the context's
 * OnSelectedIndexChanged into HandleSelectedIndexChanged, which updates the challenge page and the
 * name label. Start has to build cellData before it sets SelectedIndex, because that assignment
 * calls the handler right away.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace FancyScrollView
{
    public class ScrollManagerListOnline : PanelObject
    {

        [SerializeField] private ScrollViewManagerListOnline scrollView;
        [SerializeField] private Button prevCellButton;
        [SerializeField] private Button nextCellButton;

        private List<ScrollDataListOnline> cellData;
        private ScrollContextListOnline context;
        public Text TextName;

        void Awake()
        {
            prevCellButton.onClick.AddListener(HandlePrevButton);
            nextCellButton.onClick.AddListener(HandleNextButton);
        }

        void HandlePrevButton()
        {
            SelectCell(context.SelectedIndex - 1);
        }

        void HandleNextButton()
        {
            SelectCell(context.SelectedIndex + 1);
        }

        void SelectCell(int index)
        {
            // Requests out of range are dropped, so there is no wrap-around: at index 0, the
            // previous button asks for -1 and nothing happens.
            if (index < 0 || index >= cellData.Count)
            {
                return;
            }
            scrollView.UpdateSelection(index);
        }

        void HandleSelectedIndexChanged(int index)
        {
            // Runs only while a PanelChallenge instance exists, and in that case it also raises
            // the ad counter by one for each selection change.
            if (PanelChallenge.Instance != null) {
                PanelChallenge.Instance.HandleActiveCurrentPage(index);
                TextName.text = cellData[index].PlayerInfo.dislayName;
                GameManager.Instance.RuleShowAds.CountShowAdsCaseC += 1;
            }
        }

        void Start()
        {
            cellData = Enumerable.Range(0, MatchMakingPlayer.Instance.listPlayerInfo.Count())
                .Select(i => new ScrollDataListOnline()
                {
                    Message = "Cell " + i,
                    PlayerInfo = MatchMakingPlayer.Instance.listPlayerInfo[i],
                }).ToList();

            context = new ScrollContextListOnline()
            {
                OnSelectedIndexChanged = HandleSelectedIndexChanged
            };
            // The change from the initial -1 to 0 fires the handler at once, and the handler reads
            // cellData[0], so the player list needs at least one entry whenever PanelChallenge is
            // present.
            context.SelectedIndex = 0;

            scrollView.UpdateData(cellData, context);
            scrollView.UpdateSelection(context.SelectedIndex);
        }
    }
}
