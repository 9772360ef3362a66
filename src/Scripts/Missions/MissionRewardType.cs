/*
 * Empty asset type; tests use its instances only as keys for reward weights.
 */
namespace Rentetor.ValleLia.Missions
{
    public class MissionRewardType : RentetorScriptableObject
    {
    }
}
