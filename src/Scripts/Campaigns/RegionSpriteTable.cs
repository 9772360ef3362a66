/*
 * Maps each region sheet to an addressable atlased sprite reference, and hands that serialized
 * dictionary to the base atlased sprite table, which does the lookups.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.Tables;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Serialization;

namespace Rentetor.ValleLia.Campaigns
{
	[CreateAssetMenu(fileName = "RegionSpriteTable", menuName = "ValleLia/Regions/RegionSpriteTable")]
	public class RegionSpriteTable : AtlasedSpriteReferenceTable<RegionSheet>
	{
		[Serializable]
		private class RegionSpriteRefPair : Pair<RegionSheet, AssetReferenceAtlasedSprite> { }
		
		[Serializable]
		private class SerializedRegionSpriteRefDictionary : SerializedDictionary<RegionSheet, AssetReferenceAtlasedSprite, RegionSpriteRefPair> { }
		
		/// <summary>
		/// Data saved under the older field name still loads into this dictionary.
		/// </summary>
		[SerializeField, FormerlySerializedAs("_entriesRef")] 
		private SerializedRegionSpriteRefDictionary _entries;

		protected override IDictionary<RegionSheet, AssetReferenceAtlasedSprite> Dictionary => _entries;
	}
}
