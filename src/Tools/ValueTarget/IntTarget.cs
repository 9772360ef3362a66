/*
 * Closes the generic value target over int, used for credit counts.
 */
namespace Rentetor.Tools.ValueTarget
{
    public class IntTarget : ValueTarget<int>
    {
    }
}
