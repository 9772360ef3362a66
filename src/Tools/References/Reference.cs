using UnityEngine;
using Values;

namespace Rentetor.Tools.References
{
    // The slot that holds the chosen object, e.g. the selected campaign.
    public abstract class Reference<T> : Value<T> where T : Object
    {
    }
}
