/*
 * Abstract base with no members, shared by the asset types shown.
 */
using UnityEngine;

namespace Rentetor
{
    public abstract class RentetorScriptableObject : ScriptableObject
    {
    }
}
