/*
 * Empty asset type; tests tell objectives apart by instance identity alone.
 */
namespace Rentetor.ValleLia.Missions
{
    public class ObjectiveType : RentetorScriptableObject
    {
    }
}
