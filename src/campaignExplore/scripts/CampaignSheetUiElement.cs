/*
 * Base for views that show one campaign sheet; subclasses implement SetUp.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    public abstract class CampaignSheetUiElement : SelectableUiElement<CampaignSheet>
    {
    }
}
