/*
 * Turns an integer value into a region of the referenced campaign sheet and passes that region to
 * a RegionSheetUI. While enabled it listens to the campaign reference, so a campaign change reruns
 * UpdateTarget with the current index through OnValueChanged.
 */
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using System;

namespace Rentetor.ValleLia.Campaigns
{
    using UnityEngine;

    internal class CampaignRegionSheetByIndex : IntTarget
    {
        [SerializeField] private CampaignSheetReference _campaign = null;
        [SerializeField] private RegionSheetUI _region = null;

        private Action _onCampaignChangeCallback = null;
        /// <summary>
        /// Built once and reused, so subscribing and unsubscribing pass the same delegate instance
        /// without allocating a new one each time.
        /// </summary>
        private Action OnCampaignChangeCallback => _onCampaignChangeCallback ??= OnCampaignChange;

        protected override void OnAfterOnEnable()
        {
            base.OnAfterOnEnable();

            Register(true);
        }

        protected override void OnBeforeOnDisable()
        {
            Register(false);

            base.OnBeforeOnDisable();
        }

        protected override void UpdateTarget(int value)
        {
            CampaignSheet campaign = _campaign.SafeGetObject();

            // No campaign, or an index with no matching region, clears the UI with null instead of
            // keeping the previous region.
            if (campaign.IsNull() || !campaign.TryGetRegion(value, out RegionSheet region))
            {
                SetRegion(null);
                return;
            }

            SetRegion(region);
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
            _campaign.Listen(this, OnCampaignChangeCallback, toggle);
        }

        private void OnCampaignChange()
        {
            OnValueChanged();
        }
    }
}
