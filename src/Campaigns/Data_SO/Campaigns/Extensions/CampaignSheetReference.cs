/*
 * Editor-created asset that refers to a single campaign sheet through the Reference base.
 */
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignSheet.reference.asset", menuName = "ValleLia/Campaigns/CampaignSheetReference")]
    public class CampaignSheetReference : Reference<CampaignSheet>
    {

    }
}
