/*
 * Closes the generic value target over sprite arrays and adds nothing.
 */
using UnityEngine;

namespace Rentetor.Tools.ValueTarget
{
    public class SpriteSheetTarget : ValueTarget<Sprite[]>
    {
    }
}
