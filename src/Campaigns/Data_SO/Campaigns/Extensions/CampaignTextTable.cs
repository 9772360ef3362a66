/*
 * Editor-created text table keyed by campaign sheets, with all of its behaviour coming from
 * AssetListTextTable.
 */
using Rentetor.Tools.Tables;

namespace Rentetor.ValleLia.Campaigns
{
    [UnityEngine.CreateAssetMenu(fileName = "CampaignTextTable", menuName = "ValleLia/Campaigns/CampaignTextTable")]
    public class CampaignTextTable : AssetListTextTable<CampaignSheet>{}
}
