/*
 * Exercises the campaign data assets entirely in memory. Each fact builds sheets with
 * ScriptableObject.CreateInstance and reaches private serialized fields through Serializer by
 * field name. It then checks lookups, fills, pooling, unlock order, car animation and node reward
 * rules against small hand-built graphs. The helpers at the top compose those graphs: Asset names
 * an instance, Campaign and Pool fill ordered lists, and SharedNodes exposes a region's node
 * dictionary for direct writes. The car test plays the engine's part itself, stepping coroutines
 * through RunFrames and recording the car's position after every step.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.ValleLia.Campaigns;
using Rentetor.ValleLia.Missions;
using UnityEngine;
using Values;
using Xunit;
using SRewardData = Rentetor.ValleLia.Campaigns.SRegionNodeConfig.SRewardData;

// Unity's world is single-threaded, and so are the shared pools.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    /// <summary>
    /// Creates an unsaved asset instance and names it. It is internal so the view tests can reuse
    /// it through a static import; facts where only identity counts leave the default name.
    /// </summary>
    internal static T Asset<T>(string name = "") where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// Region order follows the arguments, so index 0 is the first region passed; with no regions
    /// the campaign is empty, which the "empty" cases rely on.
    /// </summary>
    private static CampaignSheet Campaign(string name, params RegionSheet[] regions)
    {
        var campaign = Asset<CampaignSheet>(name);
        campaign.SetRegions(new List<RegionSheet>(regions));
        return campaign;
    }

    /// <summary>
    /// Appends missions to the pool's private list in argument order. One mission may sit in
    /// several pools, which MissionsAndPools uses to check that missions are listed once.
    /// </summary>
    private static MissionPool Pool(params MissionSheet[] missions)
    {
        var pool = Asset<MissionPool>();
        Serializer.Get<List<MissionSheet>>(pool, "_missions").AddRange(missions);
        return pool;
    }

    /// <summary>
    /// Returns the region's own dictionary object, so entries written through it land in the region
    /// without a setter.
    /// </summary>
    private static IDictionary<string, SRegionNodeConfig> SharedNodes(RegionSheet region) =>
        Serializer.Get<IDictionary<string, SRegionNodeConfig>>(region, "_sharedNodes");

    [Fact]
    public void CampaignRegions()
    {
        RegionSheet first = Asset<RegionSheet>("a"), last = Asset<RegionSheet>("b");
        CampaignSheet campaign = Campaign("c", first, last);

        Assert.Equal(2, campaign.RegionCount);
        // With two regions, index 1 is the last one, while index 2 is one past the end and fails.
        Assert.True(campaign.TryGetRegion(1, out RegionSheet region));
        Assert.Same(last, region);
        Assert.False(campaign.TryGetRegion(2, out region));
        Assert.True(campaign.TryGetRegionIndex(last, out int index));
        Assert.Equal(1, index);
        // A region that was never added has no index.
        Assert.False(campaign.TryGetRegionIndex(Asset<RegionSheet>(), out _));
        Assert.True(campaign.IsLastRegion(last));
        Assert.False(campaign.IsLastRegion(first));
        // A campaign with no regions reports no region as last.
        Assert.False(Campaign("empty").IsLastRegion(first));

        var filled = new List<RegionSheet>();
        campaign.FillRegions(filled);
        Assert.Equal(new[] { first, last }, filled);
        // Both pooling forms, the out-list and the PoolableList wrapper, give the regions in order
        // and are disposed by their using blocks.
        using (campaign.PoolRegions(out List<RegionSheet> pooled))
            Assert.Equal(new[] { first, last }, pooled);
        using (PoolableList<RegionSheet> pooled = campaign.PoolRegions())
            Assert.Equal(new[] { first, last }, pooled.List);
    }

    [Fact]
    public void CoinToCreditIsFloored()
    {
        CampaignSheet campaign = Campaign("c");
        // With a ratio of 0.5, 7 coins make 3.5 credits; the expected 3 shows the result is
        // floored, since rounding would give 4.
        Serializer.Get<FloatValueRef>(campaign, "_coinToCreditConvertRatio").SetValue(0.5f);
        Assert.Equal(3, campaign.ConvertCoinToCredit(7));
    }

    [Fact]
    public void MissionsAndPools()
    {
        MissionSheet boss = Asset<MissionSheet>("boss"), fixedMission = Asset<MissionSheet>("fixed");
        MissionSheet specificMission = Asset<MissionSheet>("s"), nodeMission = Asset<MissionSheet>("n"), rewardMission = Asset<MissionSheet>("r"), defaultMission = Asset<MissionSheet>("d");
        // nodePool repeats specificMission, and the pool named ignored holds an unnamed mission
        // that is expected in none of the results.
        MissionPool specific = Pool(specificMission), nodePool = Pool(nodeMission, specificMission), rewardPool = Pool(rewardMission), defaultPool = Pool(defaultMission), ignored = Pool(Asset<MissionSheet>());
        var region = Asset<RegionSheet>("r");
        Serializer.Set(region, "_boss", boss);
        Serializer.Set(region, "_specificPool", specific);
        IDictionary<string, SRegionNodeConfig> nodes = SharedNodes(region);
        // A node with a fixed OverrideMission: its OverrideMissionPool is expected to be left out
        // of the pools, while the fixed mission still counts as a campaign mission.
        nodes["fixed"] = new SRegionNodeConfig { OverrideMission = fixedMission, OverrideMissionPool = ignored };
        nodes["pool"] = new SRegionNodeConfig { OverrideMissionPool = nodePool };
        // The first reward contributes its override pool and the second has none; the node's
        // DefaultMissionPool is expected after the reward pools.
        nodes["rewards"] = new SRegionNodeConfig
        {
            DefaultMissionPool = defaultPool,
            MainRewards = new List<SRewardData> { new SRewardData { OverrideMissionPool = rewardPool }, new SRewardData() },
        };
        // A node with a default pool but no main rewards; its pool is expected to be left out.
        nodes["empty"] = new SRegionNodeConfig { DefaultMissionPool = ignored };
        CampaignSheet campaign = Campaign("c", region), other = Campaign("o", Asset<RegionSheet>());

        var pools = new List<MissionPool>();
        campaign.FillMissionPools(pools);
        // Expected order: the region's specific pool first, then node pools in the order the nodes
        // were written: override, reward, default.
        Assert.Equal(new[] { specific, nodePool, rewardPool, defaultPool }, pools);

        var missions = new List<MissionSheet>();
        // other's only region has no boss, pools or nodes, so it adds nothing.
        new List<CampaignSheet> { campaign, other }.FillMissions(missions);
        // Boss first, then each pool's missions in pool order, with specificMission listed once
        // although two pools hold it, and the fixed override mission last.
        Assert.Equal(new[] { boss, specificMission, nodeMission, rewardMission, defaultMission, fixedMission }, missions);
        using (campaign.PoolMissions(out List<MissionSheet> pooled))
            Assert.Equal(missions, pooled);

        // A fixed override mission counts as part of the campaign; other holds nothing, not even
        // this campaign's boss.
        Assert.True(campaign.ContainsMission(fixedMission));
        Assert.False(other.ContainsMission(boss));
        // Only pools holding the mission, in FillMissionPools order: specific, then nodePool.
        using (campaign.PoolMissionPoolsContaining(specificMission, out List<MissionPool> containing))
            Assert.Equal(new[] { specific, nodePool }, containing);
    }

    [Fact]
    public void BossMissionIsTheFirstRegionsBoss()
    {
        MissionSheet first = Asset<MissionSheet>("first");
        RegionSheet a = Asset<RegionSheet>(), b = Asset<RegionSheet>();
        Serializer.Set(a, "_boss", first);
        Serializer.Set(b, "_boss", Asset<MissionSheet>("second"));

        // With bosses in both regions the first region's boss wins, and its id is expected to
        // equal the asset name.
        Assert.Same(first, Campaign("c", a, b).BossMission());
        Assert.Equal("first", Campaign("c", a, b).BossMissionId());
        Assert.Null(Campaign("empty").BossMissionId());
        // The first region has no boss, so the result is null although the second region has one.
        Assert.Null(Campaign("no boss", Asset<RegionSheet>(), a).BossMission());
    }

    [Fact]
    public void CampaignTable()
    {
        RegionSheet a0 = Asset<RegionSheet>("a0"), b0 = Asset<RegionSheet>("b0"), b1 = Asset<RegionSheet>("b1");
        CampaignSheet a = Campaign("a", a0), b = Campaign("b", b0, b1);
        var table = Asset<CampaignsTable>();
        // A null sheet sits between a and b, and GetSheet, FillCampaign and Fill are expected to
        // pass over it.
        table.Sheets.AddRange(new[] { a, null, b });

        Assert.Same(b, table.GetSheet("b"));
        Assert.Null(table.GetSheet("c"));
        var campaigns = new List<CampaignSheet> { b };
        // FillCampaign appends to the caller's list: b was already there and is not added again,
        // so only a follows it.
        table.FillCampaign(campaigns);
        Assert.Equal(new[] { b, a }, campaigns);
        var regions = new List<RegionSheet>();
        // Region names resolve across all campaigns in the order given; the unknown name x is
        // dropped.
        table.Fill(new List<string> { "b1", "x", "a0" }, regions);
        Assert.Equal(new[] { b1, a0 }, regions);

        table.Sheets.Remove(null);
        Assert.True(table.TryGetCampaign(b1, out CampaignSheet found));
        Assert.Same(b, found);
        // A region in no campaign fails and sets found to null.
        Assert.False(table.TryGetCampaign(Asset<RegionSheet>(), out found));
        Assert.Null(found);
    }

    [Fact]
    public void UnlockingFollowsTheOrder()
    {
        CampaignSheet free = Campaign("free"), a = Campaign("a"), b = Campaign("b"), c = Campaign("c");
        var rule = Asset<CampaignsUnlockRule>();
        // free is unlocked from the start; a, b and c unlock in that order.
        Serializer.Get<List<CampaignSheet>>(rule, "_unlocked").Add(free);
        Serializer.Get<List<CampaignSheet>>(rule, "_unlockOrder").AddRange(new[] { a, b, c });

        var available = new List<CampaignSheet>();
        // Given a and c, the expected result is free, then a, then b; c is not listed although it
        // was given.
        rule.FillAvailableCampaigns(new List<CampaignSheet> { a, c }, available);
        Assert.Equal(new[] { free, a, b }, available);

        // The next unlock after a is b; c ends the order and free is not in it, so both fail.
        Assert.True(rule.TryGetNextUnlock(a, out CampaignSheet next));
        Assert.Same(b, next);
        Assert.False(rule.TryGetNextUnlock(c, out next));
        Assert.False(rule.TryGetNextUnlock(free, out next));
        // For the list holding only a the expected next unlock is c, not b; with all three given
        // none is left and next comes back null.
        Assert.True(rule.TryGetNextUnlock(new List<CampaignSheet> { a }, out next));
        Assert.Same(c, next);
        Assert.False(rule.TryGetNextUnlock(new List<CampaignSheet> { a, b, c }, out next));
        Assert.Null(next);
    }

    // The engine's part: runs a coroutine one frame a step, nested coroutines included; gives the car's place each frame.
    private static List<Vector3> RunFrames(IEnumerator routine, Transform car)
    {
        // Enumerators wait on a stack, so a yielded IEnumerator runs to its end before the one
        // that yielded it resumes.
        var running = new Stack<IEnumerator>(new[] { routine });
        var frames = new List<Vector3>();
        while (running.Count > 0)
        {
            // A finished enumerator is popped and its parent advances on the next pass. A nested
            // one is pushed without counting a frame. Any other yielded value, null included, ends
            // one frame and records where the step left the car.
            if (!running.Peek().MoveNext())
                running.Pop();
            else if (running.Peek().Current is IEnumerator nested)
                running.Push(nested);
            else
                frames.Add(car.position);
        }
        return frames;
    }

    [Fact]
    public void CampaignCarMovesFrameByFrame()
    {
        var configuration = Asset<CampaignCarConfiguration>();
        Vector3 origin = new Vector3(0, 0, 0), trick = new Vector3(6, 0, 0), destination = new Vector3(10, 0, 0);
        Serializer.Set(configuration, "_origin", origin);
        Serializer.Set(configuration, "_trick", trick);
        Serializer.Set(configuration, "_destination", destination);
        Serializer.Set(configuration, "_duration", 1f);
        Assert.Equal(0.4f, configuration.GetTrickLerpTime(), 5);

        var car = new GameObject("car");
        var animation = car.AddComponent<CampaignCarAnimation>();
        Serializer.Set(animation, "_car", car.transform);
        Serializer.Set(animation, "_configuration", configuration);

        // Starting at the destination lets the first frame show that PlayToTrick moves the car
        // back to the origin.
        car.transform.position = destination;
        List<Vector3> frames = RunFrames(animation.PlayToTrick(), car.transform);
        Assert.Equal(origin, frames[0]);
        // About 50 frames, with frame 25 near x=3, half of the trick's 6, so progress is expected
        // to be even per frame.
        Assert.InRange(frames.Count, 50, 51);
        Assert.InRange(frames[25].x, 2.9f, 3.1f);
        // When the routine ends the car sits exactly on the trick point.
        Assert.Equal(trick, car.transform.position);
        frames = RunFrames(animation.PlayToDestination(), car.transform);
        Assert.Equal(trick, frames[0]);
        Assert.Equal(destination, car.transform.position);

        // The instant setters place the car in one call, with no frames to run.
        animation.ToOrigin();
        Assert.Equal(origin, car.transform.position);
        animation.ToTrick();
        Assert.Equal(trick, car.transform.position);
        animation.ToDestination();
        Assert.Equal(destination, car.transform.position);
    }

    [Fact]
    public void NodeConfigsAndLayouts()
    {
        SRegionNodeConfig shared1 = new SRegionNodeConfig { DefaultMissionPool = Pool() }, shared2 = new SRegionNodeConfig { DefaultMissionPool = Pool() };
        SRegionNodeConfig over = new SRegionNodeConfig { OverrideMissionPool = Pool() };
        var region = Asset<RegionSheet>();
        SharedNodes(region)["n1"] = shared1;
        SharedNodes(region)["n2"] = shared2;
        // The layout's entry id is "entry", it overrides only n1, and it is stored in the region
        // under that same id.
        var layout = new RegionSheet.SLayout("entry");
        layout.OverrideConfig("n1", over);
        Serializer.Get<IDictionary<string, RegionSheet.SLayout>>(region, "_layouts")["entry"] = layout;

        Assert.True(region.TryGetSharedNodeConfig("n1", out SRegionNodeConfig config) && config.Equals(shared1));
        // The named layout's override comes first, else the region's shared config. An unknown
        // layout id also falls back to shared configs, and a node in neither fails.
        Assert.True(region.TryGetNodeConfig("entry", "n1", out config) && config.Equals(over));
        Assert.True(region.TryGetNodeConfig("entry", "n2", out config) && config.Equals(shared2));
        Assert.True(region.TryGetNodeConfig("other", "n1", out config) && config.Equals(shared1));
        Assert.False(region.TryGetNodeConfig("entry", "n3", out _));
        Assert.True(region.TryGetLayout("entry", out RegionSheet.SLayout found) && found.Equals(layout));
        // No layout is stored under the empty id, and a fresh region has none at all.
        Assert.False(region.TryGetLayout("", out _));
        var layouts = new List<RegionSheet.SLayout>();
        region.FillLayout(layouts);
        Assert.Single(layouts);
        Assert.False(Asset<RegionSheet>().TryGetLayout("entry", out _));
    }

    [Fact]
    public void LayoutCopiesAndOverrides()
    {
        SRegionNodeConfig a = new SRegionNodeConfig { DefaultMissionPool = Pool() }, b = new SRegionNodeConfig { OverrideMissionPool = Pool() };
        var layout = new RegionSheet.SLayout("entry");
        layout.OverrideConfig("n1", a);
        layout.OverrideConfig("other", b);

        // A copy starts equal but owns its overrides: re-pointing n1 in it leaves the original's
        // n1 on a.
        RegionSheet.SLayout copy = layout.CreateCopy();
        Assert.True(copy.Equals(layout));
        copy.OverrideConfig("n1", b);
        Assert.False(copy.Equals(layout));
        Assert.True(layout["n1"].Equals(a));

        // Copying with entry id "other" moves the override stored under "other" to the old entry
        // id "entry". The copy keeps nothing under "other", while the original does.
        RegionSheet.SLayout moved = layout.CreateCopy("other");
        Assert.Equal("other", moved.EntryId);
        Assert.True(moved["entry"].Equals(b));
        Assert.False(moved.TryGetValue("other", out _));
        Assert.True(layout.TryGetValue("other", out _));

        var entries = new List<string>();
        foreach (KeyValuePair<string, SRegionNodeConfig> pair in layout)
            entries.Add(pair.Key);
        Assert.Equal(new[] { "n1", "other" }, entries);

        // With both overrides removed the layout equals a fresh one with the same entry id, while
        // a different entry id makes them unequal, so Equals weighs the entry id too.
        layout.RemoveOverride("n1");
        layout.RemoveOverride("other");
        Assert.True(layout.Equals(new RegionSheet.SLayout("entry")));
        Assert.False(layout.Equals(new RegionSheet.SLayout("else")));
    }

    [Fact]
    public void CompletionPoolIsExactElseNearestHigher()
    {
        MissionPool two = Pool(), five = Pool();
        var region = Asset<RegionSheet>();
        List<RegionSheet.CompletionRegionMissionPool> pools = Serializer.Get<RegionSheet.CompletionRegion>(region, "_completion").CompletionPools;
        // Entries are added out of count order, 5 before 2.
        pools.Add(new RegionSheet.CompletionRegionMissionPool { count = 5, pool = five });
        pools.Add(new RegionSheet.CompletionRegionMissionPool { count = 2, pool = two });

        // Exact count 5 gives five, and 3, with no exact entry, takes the nearest higher count, 5.
        Assert.True(region.TryGetCompletionPool(5, out MissionPool pool));
        Assert.Same(five, pool);
        Assert.True(region.TryGetCompletionPool(3, out pool));
        Assert.Same(five, pool);
        // For 0 the answer is two, not the first-listed five, so the nearest count wins over list
        // order. 6 is above every count, so the lookup fails with a null pool.
        Assert.True(region.TryGetCompletionPool(0, out pool));
        Assert.Same(two, pool);
        Assert.False(region.TryGetCompletionPool(6, out pool));
        Assert.Null(pool);
    }

    [Fact]
    public void SpecificMissionsPoolNeedsARangeAndAPool()
    {
        var region = Asset<RegionSheet>();
        MissionPool specific = Pool();
        // A range with no specific pool fails.
        Serializer.Set(region, "_specificMissionsRange", new IntRange { min = 1, max = 3 });
        Assert.False(region.TryGetSpecificMissionsPool(out _, out _));

        Serializer.Set(region, "_specificPool", specific);
        Assert.True(region.TryGetSpecificMissionsPool(out IntRange range, out MissionPool pool));
        Assert.Equal(3, range.max);
        Assert.Same(specific, pool);

        // A range of 0 to 0 fails even with the pool set.
        Serializer.Set(region, "_specificMissionsRange", new IntRange { min = 0, max = 0 });
        Assert.False(region.TryGetSpecificMissionsPool(out _, out _));
    }

    [Fact]
    public void RestrictedObjectivesMatchTheFirstObjective()
    {
        ObjectiveType drift = Asset<ObjectiveType>(), jump = Asset<ObjectiveType>();
        var types = Asset<ObjectiveTypeList>();
        types.SetValue(new List<ObjectiveType> { drift });
        var restricted = new RegionSheet.RestrictedObjective { objectiveTypes = types, limit = 2 };
        var region = Asset<RegionSheet>();
        Serializer.Get<List<RegionSheet.RestrictedObjective>>(region, "_restrictedObjectivesList").Add(restricted);
        // Builds a mission whose objectives keep the argument order, since only the first
        // objective decides the match.
        MissionSheet Mission(params ObjectiveType[] objectives)
        {
            var mission = Asset<MissionSheet>();
            foreach (ObjectiveType objective in objectives)
                mission.Objectives.Add(new MissionObjective { ObjectiveType = objective });
            return mission;
        }

        // Until _restrictObjectives is set, even a drift-first mission finds no restriction.
        Assert.False(region.TryGetRestrictedObjectives(Mission(drift), out _));
        Serializer.Set(region, "_restrictObjectives", true);
        // A mission starting with drift matches although it also holds jump. One starting with
        // jump fails even though drift follows, and found is null.
        Assert.True(region.TryGetRestrictedObjectives(Mission(drift, jump), out RegionSheet.RestrictedObjective found));
        Assert.Same(restricted, found);
        Assert.False(region.TryGetRestrictedObjectives(Mission(jump, drift), out found));
        Assert.Null(found);
    }

    [Fact]
    public void RegionSettingsAndRewards()
    {
        var region = Asset<RegionSheet>();
        Assert.Equal(4, region.MissionCountBeforeBoss);
        Assert.False(region.SkipOutpost);

        // Some settings get new IntValueRef objects, others set the value inside the existing
        // BoolValueRef; all six are read back through the properties.
        Serializer.Set(region, "_missionCountBeforeBoss", new IntValueRef(6));
        Serializer.Set(region, "_creditPerMission", new IntValueRef(10));
        Serializer.Set(region, "_creditBossKill", new IntValueRef(100));
        Serializer.Set(region, "_tokenBossKill", new IntValueRef(2));
        Serializer.Get<BoolValueRef>(region, "_skipOutpost").SetValue(true);
        Serializer.Get<BoolValueRef>(region, "_forbidSameRewards").SetValue(true);
        Assert.Equal((6, 10, 100, 2, true, true),
            (region.MissionCountBeforeBoss, region.CreditPerMission, region.CreditBossKill, region.TokenBossKill, region.SkipOutpost, region.ForbidSameRewards));
    }

    [Fact]
    public void NodeRewardRules()
    {
        MissionRewardType coins = Asset<MissionRewardType>(), parts = Asset<MissionRewardType>(), tokens = Asset<MissionRewardType>();
        MissionSheet mission = Asset<MissionSheet>();
        MissionPool fallback = Pool(), coinPool = Pool(mission);
        var node = new SRegionNodeConfig
        {
            DefaultMissionPool = fallback,
            MainRewards = new List<SRewardData>
            {
                new SRewardData { Type = coins, Weight = 3, OverrideMissionPool = coinPool },
                new SRewardData { Type = parts, Weight = 0, OverrideMissionPool = Pool(Asset<MissionSheet>()) },
            },
        };

        // A listed type gives its weight (coins, 3), and an unlisted type gives 0, while a node
        // with no main rewards gives 1 for any type.
        Assert.Equal(3, node.GetMainRewardWeight(coins));
        Assert.Equal(0, node.GetMainRewardWeight(tokens));
        Assert.Equal(1, new SRegionNodeConfig().GetMainRewardWeight(coins));

        // A reward's override pool comes first. A type with no reward falls back to the default
        // pool, as does any type on a node without rewards. With no default either, the lookup
        // fails.
        Assert.True(node.TryGetMissionPool(coins, out MissionPool pool));
        Assert.Same(coinPool, pool);
        Assert.True(node.TryGetMissionPool(tokens, out pool));
        Assert.Same(fallback, pool);
        Assert.True(new SRegionNodeConfig { DefaultMissionPool = fallback }.TryGetMissionPool(coins, out pool));
        Assert.Same(fallback, pool);
        Assert.False(new SRegionNodeConfig().TryGetMissionPool(coins, out _));

        Assert.True(node.IsMissionInPools(mission));
        Assert.False(node.IsMissionInPools(Asset<MissionSheet>()));

        // The copy is equal but owns a new MainRewards list, so removing from it leaves the node
        // unchanged and the two then differ.
        SRegionNodeConfig copy = node.CreateCopy();
        Assert.True(copy.Equals(node));
        Assert.NotSame(node.MainRewards, copy.MainRewards);
        copy.MainRewards.RemoveAt(1);
        Assert.False(copy.Equals(node));

        List<SRewardData> own = copy.MainRewards;
        // CopyTo fills the node from the copy while the copy keeps its own list object; afterwards
        // the two are equal.
        copy.CopyTo(node);
        Assert.Same(own, copy.MainRewards);
        Assert.True(copy.Equals(node));
    }
}
