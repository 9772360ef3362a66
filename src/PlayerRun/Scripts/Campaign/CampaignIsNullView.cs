/*
 * When set up with a campaign sheet, writes whether that sheet is null into a bool target, so that
 * the bound visuals can react to a missing campaign.
 */
using Rentetor.ValleLia.Campaigns;
using Rentetor.Tools.ValueTarget;

namespace Rentetor.ValleLia.PlayerRun.Campaign
{
    internal class CampaignIsNullView : CampaignSheetUiElement
    {
        [UnityEngine.SerializeField] BoolTarget _isNull = default;

        protected override void SetUp(CampaignSheet instance)
        {
			_isNull.SafeSetValue(instance.IsNull());
        }
    }
}
