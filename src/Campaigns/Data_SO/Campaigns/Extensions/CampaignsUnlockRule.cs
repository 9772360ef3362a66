/*
 * Decides which campaigns are open to the player. Every entry in _unlocked is offered
 * unconditionally. _unlockOrder is a chain in which each campaign opens once the previous one is
 * completed. Availability is added to the caller's list, and entries already present in that list
 * are not added again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignsUnlockRule", menuName = "ValleLia/Campaigns/CampaignsUnlockRule")]
    public class CampaignsUnlockRule : RentetorScriptableObject
    {
        [SerializeField] List<CampaignSheet> _unlocked = default;
        [SerializeField] List<CampaignSheet> _unlockOrder = default;

        public void FillAvailableCampaigns(List<CampaignSheet> completed, List<CampaignSheet> available)
        {
            foreach (CampaignSheet campaign in _unlocked)
            {
                available.AddNotNullNoDuplicate(campaign);
            }

            // Adds order entries up to and including the first one not yet completed. For example,
            // with order A, B, C and only A completed, A and B become available.
            for (int i = 0; i < _unlockOrder.Count; i++)
            {
                CampaignSheet campaign = _unlockOrder[i];
                available.AddNotNullNoDuplicate(campaign);

                if (!completed.Contains(campaign))
                {
                    break;
                }
            }
        }

        public bool TryGetNextUnlock(CampaignSheet current, out CampaignSheet nextUnlock)
        {
            int index = _unlockOrder.IndexOf(current);

            // Fails for a campaign that is not in the order and for the final one. With four
            // entries, only indices 0 to 2 have a successor.
            if (index < 0 || index > _unlockOrder.Count - 2)
            {
                nextUnlock = null;
                return false;
            }

            nextUnlock = _unlockOrder[index + 1];
            return true;
        }

        public bool TryGetNextUnlock(List<CampaignSheet> completed, out CampaignSheet nextUnlock)
        {
            // Finds the first campaign not yet completed and returns the one after it, not that
            // campaign itself. For example, with order A, B, C and only A completed, the result is
            // C. When every campaign is completed, the result is false.
            foreach (CampaignSheet campaign in _unlockOrder)
            {
                if (!completed.Contains(campaign))
                {
                    return TryGetNextUnlock(campaign, out nextUnlock);
                }
            }

            nextUnlock = null;
            return false;
        }
    }
}
