/*
 * Editor-created asset type that holds a list of campaign sheets through the ListValue base.
 */
using Rentetor.Tools.GUI;
using Rentetor.Tools.Tables;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignSheet.list.asset", menuName = "ValleLia/Campaigns/CampaignSheetList")]
    public class CampaignSheetList : Values.ListValue<CampaignSheet>
    {

    }
}
