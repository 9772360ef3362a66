/*
 * Stores an ordered list of regions as an editor-created asset and answers lookups on it by index,
 * by region, and whether a region is the final one. Mission and mission pool queries walk the
 * regions in list order and let each region append to a list the caller supplies. Results
 * therefore keep region order and are added after whatever that list already holds. The asset name
 * serves as both the unique id and the ToString text.
 */
using System;
using System.Collections.Generic;
using Rentetor.ValleLia.Missions;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignSheet", menuName = "ValleLia/Campaigns/CampaignSheet")]
    public class CampaignSheet : RentetorScriptableObject, ISelectable, IUpdateable, IUpdateable<Action>
    {
        [SerializeField] List<RegionSheet> _regions = default;

        public string UniqueId => name;
        public int RegionCount => _regions.SafeCount();

        public void FillRegions(List<RegionSheet> regions)
        {
            regions.AddRange(_regions);
        }

        public bool IsLastRegion(RegionSheet region)
        {
            // Compares against the final list entry only, so an earlier region in the list is
            // never the last one.
            return region == _regions.Last();
        }

        public PoolableList<RegionSheet> PoolRegions() => _regions.Pool();
        public PoolableList<RegionSheet> PoolRegions(out List<RegionSheet> regions) => _regions.Pool(out regions);

        public bool TryGetRegion(int index, out RegionSheet region)
        {
            // Succeeds only when the fetched entry is non-null, so a null slot in the list reads
            // as not found.
            region = _regions.SafeGetWithDefault(index);
            return region != null;
        }

        public bool TryGetRegionIndex(RegionSheet region, out int index)
        {
            // IndexOf gives the first position of the region, and -1 when it is absent, which maps
            // to false.
            index = _regions.IndexOf(region);
            return index >= 0;
        }

        [SerializeField] Values.FloatValueRef _coinToCreditConvertRatio = default;

        public float CoinToCreditConvertRatio => _coinToCreditConvertRatio.SafeGetOrDefault();

        public int ConvertCoinToCredit(int coin)
        {
            // Rounds down. A ratio of 0.5 and 5 coins give FloorToInt(2.5) = 2 credits, and -5
            // coins give -3.
            return Mathf.FloorToInt(CoinToCreditConvertRatio * coin);
        }

        public void FillMissionPools(List<MissionPool> pools)
        {
            foreach (RegionSheet region in _regions)
            {
                region.FillPools(pools);
            }
        }

        public void FillMissions(List<MissionSheet> missions)
        {
            foreach (RegionSheet region in _regions)
            {
                region.FillMissions(missions);
            }
        }

        public override string ToString()
        {
            return this.name;
        }

        public void SetRegions(List<RegionSheet> regions)
        {
            // Clears the list before copying, so afterwards the sheet holds exactly the given
            // regions, in their given order.
            _regions.Clear();
            _regions.AddRange(regions);
        }

        #region ISelectable implementation
        /// <summary>
        /// Sprite and DisplayName return null, and callback registration ignores its arguments.
        /// </summary>
        public Sprite Sprite => null;

        public string DisplayName => null;

        public void RegisterUpdateCallback(Action callback, bool toggle) { }
        #endregion
    }
}
