/*
 * Binds the generic SelectableUI to campaign sheets, their reference type and their element views.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetUI : SelectableUI<CampaignSheet, CampaignSheetReference, CampaignSheetUiElement >
    {
    }
}
