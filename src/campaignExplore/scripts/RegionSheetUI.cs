using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    /// <summary>
    /// Selectable UI for region sheets, driving RegionSheetUiElement views.
    /// </summary>
    internal class RegionSheetUI : SelectableUI<RegionSheet, RegionSheetReference, RegionSheetUiElement>
    {
    }
}
