/*
 * Something updateable that also offers a sprite and a display name to show.
 */
using UnityEngine;

namespace Rentetor.Tools.GUI
{
    public interface ISelectable : IUpdateable
    {
        Sprite Sprite { get; }
        string DisplayName { get; }
    }
}
