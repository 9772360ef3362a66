/*
 * A list-valued asset of objective types that tells its listeners whenever it is set.
 */
namespace Rentetor.ValleLia.Missions
{
    public class ObjectiveTypeList : Values.ListValue<ObjectiveType>
    {
    }
}
