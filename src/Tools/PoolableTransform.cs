/*
 * An empty component that gives a pooler a type to clone, as the selector does for separators.
 */
using UnityEngine;

namespace Rentetor.Tools
{
    public class PoolableTransform : MonoBehaviour
    {
    }
}
