/*
 * Shows a variable number of sprites for the current campaign sheet. A subclass fills a temporary
 * list through FillIcons, then SetUp resizes the pooled list of sprite targets to that count and
 * gives each target the sprite at the same index. A null sheet reduces the targets to zero. The
 * temporary list is borrowed from a pool and handed back when the using block ends.
 */
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    public abstract class CampaignIconView : CampaignSheetUiElement
    {
        [Serializable] private class IconPooler : BehaviourPooler<SpriteTarget>
        {
            public IconPooler(int initialCount) : base(initialCount) { }
        }

        [SerializeField] private IconPooler _pooler = null;
        [SerializeField] private List<SpriteTarget> _list = new List<SpriteTarget>();

        protected override void SetUp(CampaignSheet instance)
        {
            if (instance == null)
                _pooler.FreeOrGetCount(_list, 0);
            else using (PoolableList<Sprite> poolable = PoolableList<Sprite>.Pool())
            {
                List<Sprite> icons = poolable.List;

                FillIcons(instance, icons);

                int count = icons.SafeCount();
                // The loop below indexes _list up to count - 1, so this call must leave at least
                // count targets in it.
                _pooler.FreeOrGetCount(_list, count);

                for (int i = 0; i < count; i++)
                    _list[i].SetValue(icons[i]);
            }
        }

        private void FillItems()
        {
            if (_pooler.Root.IsNull())
                return;

            _pooler.Root.GetComponentsInChildren(_list);
        }

        /// <summary>
        /// Only called with a non-null sheet; the order of the added sprites is the order of the
        /// targets.
        /// </summary>
        protected abstract void FillIcons(CampaignSheet instance, List<Sprite> icons);
    }
}
