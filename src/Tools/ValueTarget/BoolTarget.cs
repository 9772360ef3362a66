/*
 * Closes the generic value target over bool and adds no members.
 */
namespace Rentetor.Tools.ValueTarget
{
    public class BoolTarget : ValueTarget<bool>
    {
    }
}
