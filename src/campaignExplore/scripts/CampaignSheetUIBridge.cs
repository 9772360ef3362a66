using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetUIBridge : SelectableUIBride<CampaignSheet, CampaignSheetReference, CampaignSheetUiElement, CampaignSheetUI>
    {
    }
}
