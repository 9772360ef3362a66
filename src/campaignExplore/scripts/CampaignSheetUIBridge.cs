/*
 * Campaign-sheet form of SelectableUIBridge, tied to CampaignSheetUI; it adds no members.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetUIBridge : SelectableUIBridge<CampaignSheet, CampaignSheetReference, CampaignSheetUiElement, CampaignSheetUI>
    {
    }
}
