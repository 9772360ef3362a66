/*
 * Finds the addressable asset reference for a region in a table, loads the sprite, waits for the
 * load to finish and shows it in a SpriteTarget. At most one load handle is held at a time; it is
 * released before each new setup and when the object is destroyed.
 */
using Rentetor.Tools.Tables;
using Rentetor.Tools.ValueTarget;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Rentetor.ValleLia.Campaigns
{
    internal class RegionSheetSpriteView : RegionSheetUiElement
    {
        [SerializeField] private RegionSpriteTable  _table  = null;
        [SerializeField] private SpriteTarget _target = null;

        /// <summary>
        /// The handle is a struct with no null state, so this flag records whether it currently
        /// holds a load that must be released.
        /// </summary>
        private bool _hasLoadSpriteAsyncOperation = false;
        private AsyncOperationHandle<Sprite> _loadSpriteAsyncOperation;

        private void OnDestroy()
        {
            UnloadSprite();
        }

        protected override void SetUp(RegionSheet sheet)
        {
            // Releases the previous load first so handles do not pile up when the sheet changes.
            UnloadSprite();

            if (sheet == null || !_table.TryGetValue(sheet, out var result))
            {
                _target.SafeSetValue(null);
                return;
            }

            _loadSpriteAsyncOperation = Addressables.LoadAssetAsync<Sprite>(result.RuntimeKey);
            _hasLoadSpriteAsyncOperation = true;

            // Blocks until loading ends, so Result can be read on the next line.
            _loadSpriteAsyncOperation.WaitForCompletion();
            _target.SafeSetValue(_loadSpriteAsyncOperation.Result);
        }

        private void UnloadSprite()
        {
            if (_hasLoadSpriteAsyncOperation == false)
                return;

            // Clears the target before release so it does not keep showing the released sprite.
            _target.SafeSetValue(null);
            Addressables.Release(_loadSpriteAsyncOperation);

            _hasLoadSpriteAsyncOperation = false;
        }
    }
}
