/*
 * Editor-created asset that maps campaign sheets to sprites. The mapping is kept in a serialized
 * dictionary, which the SpriteTable base reads through the Dictionary property.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.Tables;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignSpriteTable", menuName = "ValleLia/Campaigns/CampaignSpriteTable")]
    public class CampaignSpriteTable : SpriteTable<CampaignSheet>
    {
        /// <summary>
        /// These nested classes close the generic pair and dictionary over CampaignSheet and Sprite
        /// and are marked Serializable, so that the field below can be stored in the asset.
        /// </summary>
        [Serializable] class CampaignSpritePair : Pair<CampaignSheet, Sprite> { }
        [Serializable] class SerializedCampaignSpriteDictionary : SerializedDictionary<CampaignSheet, Sprite, CampaignSpritePair> { }
        [SerializeField] SerializedCampaignSpriteDictionary _entries = default;

        protected override IDictionary<CampaignSheet, Sprite> Dictionary => _entries;
    }
}
