/*
 * Closes the generic value target over a single sprite and adds nothing.
 */
using UnityEngine;

namespace Rentetor.Tools.ValueTarget
{
    public class SpriteTarget : ValueTarget<Sprite>
    {
    }
}
