/*
 * Adapts the generic Selector to campaign sheets. Options are read from the _entries list, the
 * chosen sheet is written to the _selected reference, item views come from a dedicated pooler and
 * separators from their own transform pooler.
 */
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using System;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSheetSelector : Selector<CampaignSheet, CampaignSheetSelectorItem>
    {
        [Serializable] private class SelectorItemPooler : BehaviourPooler<CampaignSheetSelectorItem>
        {
            private SelectorItemPooler(int count) : base(count) { }
        }

        [SerializeField] private CampaignSheetReference _selected    = null;
        [SerializeField] private CampaignSheetList      _entries     = null;
        [SerializeField] private SelectorItemPooler     _pooler      = null;
        [SerializeField] private TransformPooler        _separatorPooler = null;

        protected override Values.ListValue<CampaignSheet>  DataSource => _entries;
        protected override Tools.References.Reference<CampaignSheet> SelectedItem => _selected;
        protected override Pooler<CampaignSheetSelectorItem> Pooler => _pooler;

        protected override Pooler<PoolableTransform> PoolerSeparator => _separatorPooler;
        /// <summary>
        /// Separators are used only if a separator pooler exists and has a prefab; the
        /// null-conditional makes a missing pooler yield false.
        /// </summary>
        protected override bool UseSeparator => _separatorPooler?.Prefab != null;
    }
}
