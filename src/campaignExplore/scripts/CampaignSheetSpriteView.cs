/*
 * Looks up the current campaign sheet in a sprite table and shows the found sprite in a
 * SpriteTarget.
 */
using Rentetor.Tools.ValueTarget;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    using Rentetor.Tools.Tables;

    internal class CampaignSheetSpriteView : CampaignSheetUiElement
    {
        [SerializeField] private CampaignSpriteTable  _table  = null;
        [SerializeField] private SpriteTarget _target = null;

        protected override void SetUp(CampaignSheet sheet)
        {
            // A null sheet or a missing table entry clears the target with null.
            if (sheet == null || !_table.TryGetValue(sheet, out var result))
            {
                _target.SafeSetValue(null);
                return;
            }

            _target.SafeSetValue(result);
        }
    }
}
