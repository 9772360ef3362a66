/*
 * Looks up the current campaign sheet in a sprite-sheet table and sends the entry's GetValue to a
 * SpriteSheetTarget.
 */
using Rentetor.Tools;
using Rentetor.Tools.Tables;
using Rentetor.Tools.ValueTarget;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetSpriteSheetView : CampaignSheetUiElement
    {
        [SerializeField] private CampaignSpriteSheetTable  _table  = null;
        [SerializeField] private SpriteSheetTarget _target = null;

        protected override void SetUp(CampaignSheet sheet)
        {
            // A null sheet or a sheet missing from the table clears the target with null.
            if (sheet == null || !_table.TryGetValue(sheet, out var result))
            {
                _target.SafeSetValue(null);
                return;
            }

            _target.SafeSetValue(result.GetValue);
        }
    }
}
