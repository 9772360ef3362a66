/*
 * Asset type that stores a reference to one region sheet, created through the asset menu.
 */
using UnityEngine;
using Rentetor.Tools.References;

namespace Rentetor.ValleLia.Campaigns
{
	[CreateAssetMenu(fileName = "RegionSheet.reference.asset", menuName = "ValleLia/Regions/RegionSheetReference")]
	public class RegionSheetReference : Reference<RegionSheet>
	{
	}
}
