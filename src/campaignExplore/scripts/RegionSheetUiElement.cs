using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Campaigns
{
    /// <summary>
    /// Base for views that redraw from a single RegionSheet in SetUp.
    /// </summary>
    public abstract class RegionSheetUiElement : SelectableUiElement<RegionSheet>
    {
    }
}
