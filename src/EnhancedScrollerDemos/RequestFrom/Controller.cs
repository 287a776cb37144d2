/*
 * Feeds the discover manager's list of invite ids into a recycling scroller as fixed-height rows.
 * It toggles an empty placeholder and reloads the scroller at init and whenever a new-invite event
 * arrives.
 */
using System;
using System.Collections.Generic;
using Zalvevik.Common.Popup;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace EnhancedScrollerDemos.RequestFrom
{
    public class Controller : BaseView, IEnhancedScrollerDelegate
    {
        public EnhancedScroller scroller;
        public CellView cellViewPrefab;
        public float cellSize;
        [SerializeField] private GameObject _noRequestObj;
        /// <summary>
        /// Reads the manager's live list on each access, so the count and indexes match its current
        /// contents.
        /// </summary>
        IList<string> _data
        {
            get
            {
                return DiscoverManager.Instance.InviteDiscovers;
            }
        }

        void Awake()
        {
            // Set in Awake so the scroller has its data source before any reload.
            scroller.Delegate = this;
        }

        protected override void OnInit()
        {
            base.OnInit();
            LoadData();
        }

        protected override void OnAddEvent()
        {
            base.OnAddEvent();
            DiscoverManager.Instance.ReceiveInviteDiscoverHandler += Instance_ReceiveInviteDiscoverHandler;
        }

        protected override void OnRemoveEvent()
        {
            base.OnRemoveEvent();
            DiscoverManager.Instance.ReceiveInviteDiscoverHandler -= Instance_ReceiveInviteDiscoverHandler;
        }

        private void LoadData()
        {
            // An empty list shows the placeholder, but the scroller is still reloaded so that old
            // rows disappear.
            if (_data.Count > 0)
            {
                _noRequestObj.SetActive(false);
            }
            else
            {
                _noRequestObj.SetActive(true);
            }
            scroller.ReloadData();
        }

        private void Instance_ReceiveInviteDiscoverHandler()
        {
           LoadData();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return cellSize;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller returns a recycled cell of the prefab when one is free; SetData then
            // skips the fetch if the id is unchanged.
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
            cellView.SetData(_data[dataIndex]);
            return cellView;
        }
    }
}
