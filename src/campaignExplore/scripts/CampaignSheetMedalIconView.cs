/*
 * Supplies CampaignIconView with the completed icon of each region of the campaign, in region
 * order. Regions without a completedIcon are skipped, so they produce no empty slot.
 */
using Rentetor.Tools;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    public class CampaignSheetMedalIconView : CampaignIconView
    {
        protected override void FillIcons(CampaignSheet instance, List<Sprite> icons)
        {
            // The base calls this only with a non-null sheet; the pooled region list is returned
            // when the block ends.
            using (PoolableList<RegionSheet> regions = instance.PoolRegions())
            {
                foreach (RegionSheet sheet in regions.List)
                {
                    if (sheet.completedIcon == null)
                        continue;

                    icons.Add(sheet.completedIcon);
                }
            }
        }
    }
}
