/*
 * Maps each region sheet directly to a sprite rather than an addressable reference, and feeds that
 * serialized dictionary to the base sprite table.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.Tables;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
	[CreateAssetMenu(fileName = "RegionSpriteTable", menuName = "ValleLia/Regions/RegionSpriteTable")]
	public class RegionTable : SpriteTable<RegionSheet>
	{
		[Serializable]
		private class RegionSpritePair : Pair<RegionSheet, Sprite> { }

		[Serializable]
		private class SerializedRegionSpriteDictionary : SerializedDictionary<RegionSheet, Sprite, RegionSpritePair> { }
		
		[SerializeField]
		private SerializedRegionSpriteDictionary _entries;

		/// <summary>
		/// The base table reads its entries only through this override.
		/// </summary>
		protected override IDictionary<RegionSheet, Sprite> Dictionary => _entries;
	}
}
