/*
 * Shows a popup that pages through the locally stored replay videos in a scroll view, with
 * prev/next buttons, a row of index dots and a share button. OnShow or Setup copies
 * VideoLocalManager's video list into cellData and hands it, with a fresh context, to the scroll
 * view. Every selection change returns through HandleSelectedIndexChanged. That method pauses
 * playing cells, highlights the matching dot, records the index for sharing and toggles the
 * share-reward notice. Sharing sends the video file out and requests a one-time reward for that
 * video.
 */
using Zalvevik.Common.Popup;
using GameSparks.Api.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FancyScrollView
{

    public class ReplayVideoPopup : BasePopup
    {
        #region Private SerializeField

        [SerializeField] private ReplayVideoScrollView scrollView;

        [SerializeField] private Button prevCellButton;

        [SerializeField] private Button nextCellButton;

        [SerializeField] private Text selectedItemInfo;

        [SerializeField] private Image[] imagesActiveIndex;

        [SerializeField] private Image imgBtnShare;

        [SerializeField] private GameObject notiGetShare;
        #endregion

        #region Private Const

        /// <summary>
        /// Key under which Build stores the starting index and OnShow reads it back.
        /// </summary>
        private const string INDEX_KEY = "IndexKey";

        #endregion

        #region Private params
        /// <summary>
        /// Replaced by an empty list on every OnShow; HandleSelectedIndexChanged walks whatever
        /// cells it holds to pause playback.
        /// </summary>
        public static List<ReplayVideoCell> replayVideoCells;

        /// <summary>
        /// Mirrors VideoLocalManager.Instance.videoLocal in the same order, so an index here also
        /// indexes the manager's list, as HandleSelectedIndexChanged and BtnShareVideo_Click
        /// assume.
        /// </summary>
        private List<VideoData> cellData = new List<VideoData>();

        private ReplayVideoContext context;

        Color32 colorActiveIndex = new Color32(253, 153, 156, 255);

        Color32 colorNotActiveIndex = new Color32(37, 37, 37, 255);

        public Button closeBtn;

        private int _index = 0;
        /// <summary>
        /// Selected cell index, set in HandleSelectedIndexChanged and used to pick the video to
        /// share.
        /// </summary>
        private int _indexCell = 0;
        #endregion

        public override string PopupName
        {
            get => "VideoLocal";
        }

        /// <summary>
        /// Packs the starting index into the Hashtable that OnShow expects as its data.
        /// </summary>
        public static Hashtable Build(int index = 0)
        {
            var param = new Hashtable();
            param.Add(INDEX_KEY, index);
            return param;
        }
        protected override void OnShow(object data)
        {
            base.OnShow(data);
            if(data != null)
            {
                var param = data as Hashtable;
                _index  = (int)param[INDEX_KEY];
            }
            replayVideoCells = new List<ReplayVideoCell>();
            cellData.Clear();
            cellData.AddRange(VideoLocalManager.Instance.videoLocal);

            // Hide every dot, then re-show one per video up to the dot count; with 3 videos and 5
            // dots, dots 0 to 2 show and 3 to 4 stay hidden.
            for (int i = 0; i < imagesActiveIndex.Length; i++)
            {
                imagesActiveIndex[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
            for (int i = 0; i < cellData.Count; i++)
            {
                if (i < imagesActiveIndex.Length)
                {
                    imagesActiveIndex[i].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
            // The callback is attached before SelectedIndex is set, so the popup is ready for
            // selection changes before the scroll view receives the data.
            context = new ReplayVideoContext();
            context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
            context.SelectedIndex = _index;
           scrollView.UpdateData(cellData, context);

            scrollView.UpdateSelection(context.SelectedIndex);
        }
        protected override void OnAddEvent()
        {
            base.OnAddEvent();

            prevCellButton.onClick.AddListener(HandlePrevButton);
            nextCellButton.onClick.AddListener(HandleNextButton);
        }

        protected override void OnRemoveEvent()
        {
            base.OnRemoveEvent();
            prevCellButton.onClick.RemoveListener(HandlePrevButton);
            nextCellButton.onClick.RemoveListener(HandleNextButton);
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
            // Out-of-range steps are ignored, so prev at the first cell and next at the last do
            // nothing; there is no wraparound.
            if (index < 0 || index >= cellData.Count)
            {
                return;
            }

            scrollView.UpdateSelection(index);
        }

        void HandleSelectedIndexChanged(int index)
        {
            selectedItemInfo.text = $"Selected item info: index {index}";
            _indexCell = index;
            // Any cell still playing is toggled through its play/pause handler, so leaving a video
            // pauses it.
            foreach (var i in replayVideoCells)
            {
                if (i.GetVideoPlay().GetIsPlay())
                {
                    i.GetVideoPlay().BtnPlayOrPause_Click();
                }
            }
            for (int i = 0; i < imagesActiveIndex.Length; i++)
            {
                imagesActiveIndex[i].color = colorNotActiveIndex;
            }
            // Only indices below imagesActiveIndex.Length have a dot to highlight.
            if (index < imagesActiveIndex.Length)
            {
                imagesActiveIndex[index].color = colorActiveIndex;
            }

            // The notice marks a video whose share reward has not been claimed yet.
            if (VideoLocalManager.Instance.videoLocal[_indexCell].isShare)
            {
                notiGetShare.SetActive(false);
            }
            else
            {
                notiGetShare.SetActive(true);
            }
        }
        /// <summary>
        /// Rebuilds the data and selection like OnShow but with a caller-given index; it leaves the
        /// dots and replayVideoCells as they are.
        /// </summary>
        public void Setup(int indexSelect = 0)
        {
            cellData.Clear();

            cellData.AddRange(VideoLocalManager.Instance.videoLocal);

            context = new ReplayVideoContext();
            context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
            context.SelectedIndex = indexSelect;



            scrollView.UpdateData(cellData, context);

            scrollView.UpdateSelection(context.SelectedIndex);
        }
        public void BtnShareVideo_Click()
        {
            NativeShare shareVideo = new NativeShare();
            shareVideo.AddFile(VideoLocalManager.GetPathPersistentDataPath(cellData[_indexCell].name), null).SetText("#FaceDance").SetTitle("#FaceDance").Share();
            // The reward is only requested for a video not yet marked shared; a failed response
            // leaves the flag and notice unchanged, so a later share can try again.
            if (!cellData[_indexCell].isShare)
            {
                var e = new LogEventRequest_getVideoShareReward();
                e.Send((res) =>
                {
                    if (!res.HasErrors)
                    {
                        VideoLocalManager.Instance.SaveVideoWhenShare(_indexCell);
                        notiGetShare.SetActive(false);
                    }
                });
            }
            // Tracked on every tap, whether or not a reward request was sent or succeeded.
            SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.SHARE_VIDEO);
        }
        
    }
}
