/*
 * Turns an integer value into an entry of a region list and passes it to a RegionSheetUI. While
 * enabled it listens to the list, so a change in the list reruns UpdateTarget with the current
 * index through OnValueChanged.
 */
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using System;

namespace Rentetor.ValleLia.Campaigns
{
    using UnityEngine;

    internal class RegionSheetByIndexInList : IntTarget
    {
        [SerializeField] private RegionSheetList _regions = null;
        [SerializeField] private RegionSheetUI _region = null;

        private Action _onListChangeCallback = null;
        /// <summary>
        /// Built once and reused, so subscribing and unsubscribing pass the same delegate instance
        /// without allocating a new one.
        /// </summary>
        private Action OnListChangeCallback => _onListChangeCallback ??= OnListChange;

        protected override void OnAfterOnEnable()
        {
            base.OnAfterOnEnable();

            Register(true);
        }

        protected override void OnBeforeOnDisable()
        {
            // Unsubscribes before the base disable, the reverse of the order used on enable.
            Register(false);

            base.OnBeforeOnDisable();
        }

        protected override void UpdateTarget(int value)
        {
            var list = Values.ValueExtensions.SafeGetValue(_regions);

            SetRegion(list.SafeGet(value));
        }

        private void SetRegion(RegionSheet sheet)
        {
            // With no UI assigned, the region is simply dropped.
            if (_region.IsNull())
                return;

            _region.SetInstance(sheet);
        }

        private void Register(bool toggle)
        {
            _regions.Listen(this, OnListChangeCallback, toggle);
        }

        private void OnListChange()
        {
            OnValueChanged();
        }
    }
}
