using Rentetor.Tools.ValueTarget;

namespace Rentetor.ValleLia.Campaigns
{
    /// <summary>
    /// String unique-id target specialised for RegionSheet.
    /// </summary>
    internal class RegionUniqueIdTarget : UUniqueIdTargetString<RegionSheet>
    {
    }
}
