/*
 * Declares an empty asset type with no fields or behavior of its own.
 */
namespace Rentetor.ValleLia.LevelBuilding
{
    public class BiomeSheet : RentetorScriptableObject
    {
    }
}
