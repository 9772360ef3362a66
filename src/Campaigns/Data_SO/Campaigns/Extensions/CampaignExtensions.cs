/*
 * Extension helpers that gather missions and mission pools from campaign sheets into pooled lists,
 * and that look up a campaign's boss mission. Methods returning a PoolableList hand that pool to
 * the caller, who disposes it. ContainsMission shows this pattern with a using block. Each helper
 * fills its lists through the sheet's own Fill methods, so the order of the results follows region
 * order.
 */
using System.Collections.Generic;
using Rentetor.ValleLia.Missions;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    public static class CampaignExtensions
    {
        public static void FillMissions(this List<CampaignSheet> campaigns, List<MissionSheet> missions)
        {
            // A null or empty campaign list, or a null target list, leaves the missions untouched.
            if (campaigns.IsNullOrEmpty() || missions == null)
            {
                return;
            }
            foreach (CampaignSheet campaign in campaigns)
            {
                campaign.FillMissions(missions);
            }
        }
        public static PoolableList<MissionSheet> PoolMissions(this CampaignSheet campaign, out List<MissionSheet> missions)
        {
            PoolableList<MissionSheet> pool = PoolableList<MissionSheet>.Pool(out missions);
            campaign.FillMissions(missions);
            return pool;
        }
        public static bool ContainsMission(this CampaignSheet campaign, MissionSheet mission)
        {
            // The pooled mission list is disposed when the using block ends, after Contains has
            // been evaluated.
            using (campaign.PoolMissions(out var missions))
            {
                return missions.Contains(mission);
            }
        }

        public static PoolableList<MissionPool> PoolMissionPoolsContaining(this CampaignSheet campaign, MissionSheet mission, out List<MissionPool> pools)
        {
            PoolableList<MissionPool> output = PoolableList<MissionPool>.Pool(out pools);
            // The scratch list holding every pool is disposed at the end of this block. The output
            // list keeps only the pools that contain the mission and stays with the caller.
            using (PoolableList<MissionPool>.Pool(out var allPools))
            {
                campaign.FillMissionPools(allPools);
                foreach (MissionPool pool in allPools)
                {
                    if (pool.Contains(mission))
                    {
                        pools.Add(pool);
                    }
                }
            }

            return output;
        }

        public static string BossMissionId(this CampaignSheet campaign)
        {
            // Reads only the boss mission of the region at index 0. The null-conditional chain
            // returns null when that region or its boss is missing.
            using (campaign.PoolRegions(out var regions))
            {
                return regions.SafeGet(0).Safe()?.BossMission.Safe()?.UniqueId;
            }
        }

        public static MissionSheet BossMission(this CampaignSheet campaign)
        {
            using (campaign.PoolRegions(out var regions))
            {
                return regions.SafeGet(0).Safe()?.BossMission.Safe();
            }
        }
    }
}
