/*
 * A selector row that passes its campaign sheet to a nested CampaignSheetUI each time the item
 * updates.
 */
using Rentetor.Tools.GUI;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetSelectorItem : SelectorItem<CampaignSheet>
    {
        [SerializeField] private CampaignSheetUI _view = null;

        protected override void OnUpdated()
        {
            base.OnUpdated();

            // Unity's bool check skips a view that is unassigned or destroyed.
            if (_view)
                _view.SetInstance(_item);
        }
    }
}
