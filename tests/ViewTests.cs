/*
 * Checks the campaign screen's views against a CampaignScreen built fresh for each fact, since
 * xUnit creates a new class instance per test. Facts drive the screen through its List, Selected
 * and RegionIndex values and read what the views' targets hold. A few add their own views to the
 * screen's objects or to new GameObjects, wiring private fields through Serializer.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.PropertyDriver;
using Rentetor.Tools.ValueTarget;
using Rentetor.ValleLia.Campaigns;
using Rentetor.ValleLia.PlayerRun.Campaign;
using UnityEngine;
using Values;
using Xunit;
using static DataTests;

public class ViewTests
{
    private readonly CampaignScreen _screen = new CampaignScreen();

    /// <summary>
    /// Null when the target holds no sprite, using Unity's object truth test.
    /// </summary>
    private static string SpriteName(ValueTarget<Sprite> target) => target.GetValue ? target.GetValue.name : null;

    [Fact]
    public void SelectorShowsOneItemPerCampaignWithSeparators()
    {
        Transform content = _screen.Content;
        // Three campaigns give five children: items at even indexes, separators carrying
        // PoolableTransform at odd ones.
        Assert.Equal(5, content.childCount);
        for (int i = 0; i < 5; i++)
            Assert.Equal(i % 2 == 1, content.GetChild(i).GetComponent<PoolableTransform>() != null);
        Assert.Equal(new[] { "Valley.png", "Coast.png", "Peaks.png" }, _screen.Items().ConvertAll(item => SpriteName(item.GetComponent<SpriteTarget>())));

        // With one campaign a single item remains and every separator is gone.
        _screen.List.SetValue(new List<CampaignSheet> { _screen.Campaigns[2] });
        List<CampaignSheetSelectorItem> items = _screen.Items();
        Assert.Equal("Peaks.png", SpriteName(Assert.Single(items).GetComponent<SpriteTarget>()));
        var separators = new List<PoolableTransform>();
        content.GetComponentsInChildren(separators);
        Assert.Empty(separators);

        items[0].Select();
        Assert.Same(_screen.Campaigns[2], _screen.Selected.GetValue);

        // Restoring all three gives three items and five children again, so separators return.
        _screen.List.SetValue(new List<CampaignSheet>(_screen.Campaigns));
        Assert.Equal(3, _screen.Items().Count);
        Assert.Equal(5, content.childCount);
    }

    [Fact]
    public void CampaignViewsShowTheCampaign()
    {
        GameObject ui = _screen.SelectedSprite.gameObject;
        Sprite[] sheet = { new Sprite(), new Sprite() };
        var sheets = Asset<CampaignSpriteSheetTable>();
        // Only Campaigns[1] has a sprite sheet entry.
        Serializer.Get<IDictionary<CampaignSheet, ValueRef<Sprite[]>>>(sheets, "_entries")[_screen.Campaigns[1]] = new ValueRef<Sprite[]>(sheet);
        var sheetView = ui.AddComponent<CampaignSheetSpriteSheetView>();
        Serializer.Set(sheetView, "_table", sheets);
        Serializer.Set(sheetView, "_target", ui.AddComponent<SpriteSheetTarget>());
        var medals = ui.AddComponent<CampaignSheetMedalIconView>();
        // This BoolTarget is already on the fixture's object; it reads false while a campaign is
        // selected and true once the selection is null.
        BoolTarget isNull = ui.GetComponent<BoolTarget>();

        _screen.Selected.SetValue(_screen.Campaigns[1]);
        Assert.Equal("Coast.png", SpriteName(_screen.SelectedSprite));
        Assert.Same(sheet, ui.GetComponent<SpriteSheetTarget>().GetValue);
        Assert.False(isNull.GetValue);
        Assert.Empty(Serializer.Get<List<SpriteTarget>>(medals, "_list"));

        _screen.Selected.SetValue(_screen.Campaigns[0]);
        // Campaigns[0] has no sheet entry, so the sheet target clears to null.
        Assert.Null(ui.GetComponent<SpriteSheetTarget>().GetValue);

        _screen.Selected.SetValue(null);
        Assert.Null(_screen.SelectedSprite.GetValue);
        Assert.True(isNull.GetValue);
    }

    [Fact]
    public void BridgeFollowsTheSelectedCampaignWhileEnabled()
    {
        Assert.Null(_screen.SelectedSprite.GetValue);
        _screen.Selected.SetValue(_screen.Campaigns[2]);
        Assert.Equal("Peaks.png", SpriteName(_screen.SelectedSprite));

        // Deactivating the object disables the bridge, so later selections no longer reach it and
        // the old sprite stays.
        _screen.SelectedSprite.gameObject.SetActive(false);
        _screen.Selected.SetValue(_screen.Campaigns[0]);
        Assert.Equal("Peaks.png", SpriteName(_screen.SelectedSprite));
    }

    [Fact]
    public void RegionByIndexFollowsTheCampaign()
    {
        // Campaign 1 at region 1 gives 21 credits per mission, 200 for the boss and 2 tokens.
        _screen.Items()[1].Select();
        _screen.RegionIndex.SetValue(1);
        Assert.Equal((21, 200, 2), (_screen.CreditPerMission.GetValue, _screen.CreditBossKill.GetValue, _screen.TokenBossKill.GetValue));

        // Changing the campaign while the index stays 1 switches the values to Campaigns[2]'s
        // region 1.
        _screen.Selected.SetValue(_screen.Campaigns[2]);
        Assert.Equal((31, 300, 3), (_screen.CreditPerMission.GetValue, _screen.CreditBossKill.GetValue, _screen.TokenBossKill.GetValue));

        _screen.RegionIndex.SetValue(2);
        // At index 2 the values reset to zero and the sprite to null.
        Assert.Equal((0, 0, 0), (_screen.CreditPerMission.GetValue, _screen.CreditBossKill.GetValue, _screen.TokenBossKill.GetValue));
        Assert.Null(_screen.RegionSprite.GetValue);
    }

    [Fact]
    public void RegionByIndexInListFollowsTheList()
    {
        var list = Asset<RegionSheetList>();
        list.SetValue(new List<RegionSheet>());
        GameObject gameObject = CampaignScreen.Make("Region", null);
        var byIndex = gameObject.AddComponent<RegionSheetByIndexInList>();
        Serializer.Set(byIndex, "_regions", list);
        Serializer.Set(byIndex, "_region", gameObject.AddComponent<RegionSheetUI>());
        var credits = gameObject.AddComponent<IntTarget>();
        Serializer.Set(gameObject.AddComponent<RegionSheetRewardsView>(), "_creditsPerMission", credits);
        // Activated only after the private fields are wired; with the list still empty, index 1
        // shows 0 credits.
        gameObject.SetActive(true);
        byIndex.SetValue(1);
        Assert.Equal(0, credits.GetValue);

        // The list is filled in place and then set again to the same object, after which region 1
        // of Campaigns[2] gives 31.
        _screen.Campaigns[2].FillRegions(list.GetValue);
        list.SetValue(list.GetValue);
        Assert.Equal(31, credits.GetValue);
    }

    [Fact]
    public void RegionSpriteIsReleasedOnChangeAndOnDestroy()
    {
        _screen.Items()[0].Select();
        Sprite first = _screen.RegionSprite.GetValue;
        // The loaded sprite is named after its load key.
        Assert.Equal("regions/Valley-0", first.name);

        _screen.RegionIndex.SetValue(1);
        // Changing the index releases the old sprite, which Unity's truth test then reports as
        // destroyed.
        Assert.False(first);
        Sprite second = _screen.RegionSprite.GetValue;
        Assert.Equal("regions/Valley-1", second.name);

        // Destroying the root releases the current sprite too and clears the target.
        Object.Destroy(_screen.Root);
        Assert.False(second);
        Assert.Null(_screen.RegionSprite.GetValue);
    }

    [Fact]
    public void RewardsViewReportsItsDrivenProperties()
    {
        var tracked = new HashSet<SDrivenProperty>();
        _screen.RegionSprite.GetComponent<RegionSheetRewardsView>().FillDrivenProperty(tracked);
        // Three driven properties are expected, and the token target's _valueRef field is among
        // them.
        Assert.Equal(3, tracked.Count);
        Assert.Contains((SDrivenProperty)(_screen.TokenBossKill, "_valueRef"), tracked);
    }

    [Fact]
    public void RegionUniqueIdTargetShowsTheRegionsId()
    {
        var target = new GameObject("Id").AddComponent<RegionUniqueIdTarget>();
        target.SetValue(Asset<RegionSheet>("Valley-0"));
        Assert.Equal("Valley-0", target.GetValue);
        // The target shows the region's unique id, here its asset name; null clears it to null.
        target.SetValue((RegionSheet)null);
        Assert.Null(target.GetValue);
    }

    [Fact]
    public void TablesAnswerTheirEntries()
    {
        RegionSheet region = Asset<RegionSheet>();
        var regions = Asset<RegionTable>();
        var sprite = new Sprite();
        Serializer.Get<IDictionary<RegionSheet, Sprite>>(regions, "_entries")[region] = sprite;
        Assert.True(regions.TryGetValue(region, out Sprite found));
        Assert.Same(sprite, found);
        Assert.False(regions.TryGetValue(Asset<RegionSheet>(), out _));
        // A null key fails rather than matching anything.
        Assert.False(regions.TryGetValue(null, out _));

        var texts = Asset<CampaignTextTable>();
        Serializer.Get<IDictionary<CampaignSheet, string>>(texts, "_entries")[_screen.Campaigns[0]] = "The valley";
        Assert.True(texts.TryGetValue(_screen.Campaigns[0], out string text));
        Assert.Equal("The valley", text);
        Assert.False(texts.TryGetValue(_screen.Campaigns[1], out _));
    }
}
