/*
 * Binds the generic SpriteSheetTable to campaign sheets and adds no members.
 */
using Rentetor.Tools.Tables;
using Rentetor.Tools.Tables.Generic;

namespace Rentetor.ValleLia.Campaigns
{
    internal class CampaignSpriteSheetTable : SpriteSheetTable<CampaignSheet> { }
}
