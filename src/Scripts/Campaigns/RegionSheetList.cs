/*
 * Asset type holding a list of region sheets, created through the asset menu.
 */
using UnityEngine;
using Values;

namespace Rentetor.ValleLia.Campaigns
{
	[CreateAssetMenu(fileName = "RegionSheet.list.asset", menuName = "ValleLia/Regions/RegionSheetList")]
	public class RegionSheetList : ListValue<RegionSheet> { }
}
