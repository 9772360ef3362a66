/*
 * Builds a campaign selection screen in code from three campaigns with two regions each. It first
 * creates the sheet assets with their reward values and sprite-table entries, then a GameObject
 * tree whose selector, selected-campaign view and region views all share the Selected reference.
 * Every component is added and wired while Root is still inactive, so no OnEnable runs until the
 * final Root.SetActive(true). At that point the selector fills Content from List, and the other
 * views first read their wired fields. Callers then read the result through Items() and the
 * exposed targets.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using Rentetor.ValleLia.Campaigns;
using Rentetor.ValleLia.PlayerRun.Campaign;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Values;

// The engine's part: the assets as Unity's loader gives them, and the campaign screen's GameObjects built
// inactive, their serialized fields wired, then activated. Sprites are blank placeholders.
internal class CampaignScreen
{
    /// <summary>
    /// Sheets in creation order; List gets a copy of this list, so adding to it later does not
    /// reach the selector.
    /// </summary>
    public readonly List<CampaignSheet> Campaigns = new List<CampaignSheet>();
    public readonly CampaignSheetList List = ScriptableObject.CreateInstance<CampaignSheetList>();
    public readonly CampaignSheetReference Selected = ScriptableObject.CreateInstance<CampaignSheetReference>();
    public readonly CampaignSpriteTable CampaignSprites = ScriptableObject.CreateInstance<CampaignSpriteTable>();
    public readonly RegionSpriteTable RegionSprites = ScriptableObject.CreateInstance<RegionSpriteTable>();
    /// <summary>
    /// Built inactive by Make, and it stays so until the constructor's last line.
    /// </summary>
    public readonly GameObject Root = Make("CampaignScreen", null);
    public readonly Transform Content;
    public readonly SpriteTarget SelectedSprite;
    public readonly CampaignRegionSheetByIndex RegionIndex;
    public readonly IntTarget CreditPerMission, CreditBossKill, TokenBossKill;
    public readonly SpriteTarget RegionSprite;

    public CampaignScreen()
    {
        foreach (string name in new[] { "Valley", "Coast", "Peaks" })
        {
            var campaign = ScriptableObject.CreateInstance<CampaignSheet>();
            campaign.name = name;
            var regions = new List<RegionSheet>();
            for (int i = 0; i < 2; i++)
            {
                var sheet = ScriptableObject.CreateInstance<RegionSheet>();
                sheet.name = $"{name}-{i}";
                // Campaigns.Count is still the current campaign's index here. Per-mission credits
                // therefore come out as 10 and 11 for Valley, 20 and 21 for Coast, and 30 and 31
                // for Peaks.
                Serializer.Set(sheet, "_creditPerMission", new IntValueRef(10 * (Campaigns.Count + 1) + i));
                // Boss rewards depend only on the campaign, not the region: both Coast regions
                // give 200 credits and 2 tokens.
                Serializer.Set(sheet, "_creditBossKill", new IntValueRef(100 * (Campaigns.Count + 1)));
                Serializer.Set(sheet, "_tokenBossKill", new IntValueRef(Campaigns.Count + 1));
                // Each region maps to an asset reference whose key is "regions/" plus the sheet
                // name, such as "regions/Coast-1".
                Serializer.Get<IDictionary<RegionSheet, AssetReferenceAtlasedSprite>>(RegionSprites, "_entries")[sheet] = new AssetReferenceAtlasedSprite($"regions/{sheet.name}");
                regions.Add(sheet);
            }
            campaign.SetRegions(regions);
            Serializer.Get<IDictionary<CampaignSheet, Sprite>>(CampaignSprites, "_entries")[campaign] = new Sprite { name = $"{name}.png" };
            Campaigns.Add(campaign);
        }
        List.SetValue(new List<CampaignSheet>(Campaigns));

        // Prefabs is a second inactive root, so its Item and Separator templates receive no
        // OnEnable while they sit there; the poolers clone them into Content.
        GameObject prefabs = Make("Prefabs", null);
        GameObject item = Make("Item", prefabs.transform);
        Serializer.Set(item.AddComponent<CampaignSheetSelectorItem>(), "_view", AddCampaignUI(item));
        GameObject separator = Make("Separator", prefabs.transform);
        separator.AddComponent<PoolableTransform>();

        var selector = Make("Selector", Root.transform).AddComponent<CampaignSheetSelector>();
        Content = Make("Content", selector.transform).transform;
        Serializer.Set(selector, "_selected", Selected);
        Serializer.Set(selector, "_entries", List);
        // Both poolers get their template and the same Content root, so items and separators
        // become siblings that Selector orders by sibling index.
        foreach (var (pooler, prefab) in new (string, Object)[] { ("_pooler", item.GetComponent<CampaignSheetSelectorItem>()), ("_separatorPooler", separator.GetComponent<PoolableTransform>()) })
        {
            Serializer.Set(Serializer.Get<object>(selector, pooler), "_prefab", prefab);
            Serializer.Set(Serializer.Get<object>(selector, pooler), "_root", Content);
        }

        GameObject selected = Make("Selected", Root.transform);
        var bridge = selected.AddComponent<CampaignSheetUIBridge>();
        Serializer.Set(bridge, "_reference", Selected);
        Serializer.Set(bridge, "_ui", AddCampaignUI(selected));
        // The only SpriteTarget on Selected is the one AddCampaignUI added, so this reads the
        // sprite shown for the chosen campaign.
        SelectedSprite = selected.GetComponent<SpriteTarget>();

        // RegionIndex is wired to Selected and to the RegionSheetUI on Region. The rewards and
        // sprite views on Region are wired to the targets exposed here, which Program reads back.
        RegionIndex = Make("RegionIndex", Root.transform).AddComponent<CampaignRegionSheetByIndex>();
        GameObject region = Make("Region", RegionIndex.transform);
        Serializer.Set(RegionIndex, "_campaign", Selected);
        Serializer.Set(RegionIndex, "_region", region.AddComponent<RegionSheetUI>());
        var rewards = region.AddComponent<RegionSheetRewardsView>();
        Serializer.Set(rewards, "_creditsPerMission", CreditPerMission = region.AddComponent<IntTarget>());
        Serializer.Set(rewards, "_creditsBossKill", CreditBossKill = region.AddComponent<IntTarget>());
        Serializer.Set(rewards, "_tokenBossKill", TokenBossKill = region.AddComponent<IntTarget>());
        var sprite = region.AddComponent<RegionSheetSpriteView>();
        Serializer.Set(sprite, "_table", RegionSprites);
        Serializer.Set(sprite, "_target", RegionSprite = region.AddComponent<SpriteTarget>());

        // Must stay last: activation runs OnEnable down the tree, children in the order they were
        // added, and every field set above must already be in place by then.
        Root.SetActive(true);
    }

    // The campaign selector's items, in their order on screen.
    public List<CampaignSheetSelectorItem> Items()
    {
        var items = new List<CampaignSheetSelectorItem>();
        // Only active items are collected, so items the pooler has deactivated are left out; the
        // order follows Content's children, which Selector arranges by sibling index.
        Content.GetComponentsInChildren(items);
        return items;
    }

    // A root is built inactive; a child is active below its inactive parent.
    public static GameObject Make(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(parent != null);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// Puts a sprite view wired to CampaignSprites and a new SpriteTarget, plus a
    /// CampaignIsNullView wired to a new BoolTarget, on the same object as the returned
    /// CampaignSheetUI.
    /// </summary>
    private CampaignSheetUI AddCampaignUI(GameObject gameObject)
    {
        var view = gameObject.AddComponent<CampaignSheetSpriteView>();
        Serializer.Set(view, "_table", CampaignSprites);
        Serializer.Set(view, "_target", gameObject.AddComponent<SpriteTarget>());
        Serializer.Set(gameObject.AddComponent<CampaignIsNullView>(), "_isNull", gameObject.AddComponent<BoolTarget>());
        return gameObject.AddComponent<CampaignSheetUI>();
    }
}
