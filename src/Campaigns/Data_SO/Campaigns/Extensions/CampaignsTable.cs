/*
 * Editor-created registry of campaign sheets that resolves ids to campaigns and to regions, and
 * finds the campaign that owns a given region. Each lookup scans the sheets in list order and
 * stops at the first match. When ids are duplicated, the earliest entry therefore wins.
 */
using System.Collections.Generic;
using Rentetor.Tools.Tables;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignsTable", menuName = "ValleLia/Campaigns/CampaignsTable")]
    public class CampaignsTable : RentetorScriptableObject
    {
        [SerializeField] List<CampaignSheet> _sheets = default;
        public List<CampaignSheet> Sheets => _sheets;

        public void FillCampaign(List<CampaignSheet> list)
        {
            list.AddRangeNotNullNoDuplicate(_sheets);
        }

        public CampaignSheet GetSheet(string id)
        {
            foreach (var sheet in _sheets)
            {
                if (sheet != null && sheet.UniqueId == id)
                {
                    return sheet;
                }
            }
            return null;
        }

        public void Fill(List<string> regionIds, List<RegionSheet> regionSheets)
        {
            // Ids that match no region are skipped, so regionSheets can grow by fewer entries than
            // there are ids. Matches are appended in id order.
            foreach (var id in regionIds)
            {
                if (TryGetRegion(id, out var sheet))
                {
                    regionSheets.Add(sheet);
                }
            }
        }

        public bool TryGetCampaign(RegionSheet region, out CampaignSheet campaign)
        {
            foreach (CampaignSheet sheet in _sheets)
            {
                // Returns the first sheet whose region list contains the region. The index that
                // was found is discarded.
                if (sheet.TryGetRegionIndex(region, out _))
                {
                    campaign = sheet;
                    return true;
                }
            }

            campaign = null;
            return false;
        }

        private bool TryGetRegion(string id, out RegionSheet sheet)
        {
            foreach (var campaign in _sheets)
            {
                // Null campaign entries are skipped instead of being queried.
                if (campaign.IsNull())
                {
                    continue;
                }
                // Walks each campaign's regions by index and stops at the first region whose
                // UniqueId equals id, so the search covers campaigns in list order.
                for (int i = 0; i < campaign.RegionCount; i++)
                {
                    if (campaign.TryGetRegion(i, out sheet) && sheet.UniqueId == id)
                    {
                        return true;
                    }
                }
            }

            sheet = null;
            return false;
        }
    }
}
