using System;
using System.Collections;
using System.Collections.Generic;
using Rentetor.ValleLia.Missions;
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.Tools;
using UnityEngine;
using Rentetor.Tools.GUI;
using UnityEngine.Serialization;
using Values;

namespace Rentetor.ValleLia.Campaigns
{
	[CreateAssetMenu(fileName = "RegionSheet", menuName = "ValleLia/Campaigns/RegionSheet")]
	public class RegionSheet : RentetorScriptableObject, ISelectable, IUniqueId
	{
#region Serialized Fields

		[SerializeField] private BiomeSheet _biome;
		[SerializeField] private MissionSheet _boss;
		[SerializeField] private IntValueRef _missionCountBeforeBoss = new(4);
		[SerializeField] private IntRange _specificMissionsRange;
		[SerializeField] private MissionPool _specificPool;
		[SerializeField] private CompletionRegion _completion;
		[SerializeField, FormerlySerializedAs("_nodes")] private RegionNodeDictionary _sharedNodes;
		[SerializeField] private RegionLayoutMap _layouts;
		[SerializeField] private IntValueRef _creditPerMission;
		[SerializeField] private IntValueRef _creditBossKill;
		[SerializeField] private IntValueRef _tokenBossKill;
		[SerializeField] private BoolValueRef _skipOutpost;
		[SerializeField] private BoolValueRef _forbidSameRewards;
		[SerializeField] private bool _restrictObjectives;
		[SerializeField] private List<RestrictedObjective> _restrictedObjectivesList;
		
		#endregion

		#region Serialized Classes

		[Serializable]
		public struct SLayout : IEquatable<SLayout>, IPair<string, SLayout>, IEnumerable<KeyValuePair<string, SRegionNodeConfig>>
		{
			[SerializeField] private string _entryId;
			[SerializeField] private RegionNodeDictionary _nodes;
			
			public readonly string EntryId => _entryId;

			public SLayout(string entry)
			{
				_entryId = entry;
				_nodes = null;
			}

			public SLayout(SLayout layout) : this(layout._entryId, layout._nodes) { }

			public SLayout(string entry, SLayout layout) : this(entry, layout._nodes)
			{
				if (!TryGetValue(entry, out var node)) return;

				RemoveOverride(entry);
				this[layout._entryId] = node;
			}
			
			public SLayout(string entry, IDictionary<string, SRegionNodeConfig> nodes) : this(entry)
			{
				if (nodes.IsNullOrEmpty()) return;
				_nodes = new();
				foreach (var (k, v) in nodes)
					_nodes[k] = new(v);
			}

			public SLayout CreateCopy() => new(this);

			public SLayout CreateCopy(string newEntry) => new(newEntry, this);

			public SRegionNodeConfig this[string nodeId]
			{
				get => _nodes.SafeGetValue(nodeId);
				set => Nodes[nodeId] = value;
			}
			
			public IEnumerable<string> Keys => _nodes?.Keys;

			public bool TryGetValue(string nodeId, out SRegionNodeConfig config)
			{
				if (_nodes.IsNullOrEmpty())
				{
					config = default;
					return false;
				}

				return _nodes.TryGetValue(nodeId, out config);
			}

			public void OverrideConfig(string nodeId, SRegionNodeConfig config) => this[nodeId] = config;

			public void RemoveOverride(string nodeId) => _nodes.SafeRemove(nodeId);

			public bool Equals(SLayout other) => EntryId == other.EntryId && _nodes.Identical(other._nodes);

			public IEnumerator<KeyValuePair<string, SRegionNodeConfig>> GetEnumerator() => _nodes?.GetEnumerator();

			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
			
			private IDictionary<string, SRegionNodeConfig> Nodes => _nodes ??= new();

			public readonly string Key => EntryId;
			public readonly SLayout Value => this;
		}

		[Serializable]
		private class RegionLayoutMap : SerializedDictionary<string, SLayout>
		{
			public RegionLayoutMap() { }
			public RegionLayoutMap(IDictionary<string, SLayout> dictionary) : base(dictionary) { }
			public RegionLayoutMap(IEqualityComparer<string> comparer) : base(comparer) { }
			public RegionLayoutMap(int capacity) : base(capacity) { }
			public RegionLayoutMap(IEnumerable<(string, SLayout)> enumerable) : base(enumerable) { }
			public RegionLayoutMap(IDictionary<string, SLayout> dictionary, IEqualityComparer<string> comparer) : base(dictionary, comparer) { }
			public RegionLayoutMap(int capacity, IEqualityComparer<string> comparer) : base(capacity, comparer) { }
			public RegionLayoutMap(IEnumerable<(string, SLayout)> enumerable, IEqualityComparer<string> comparer) : base(enumerable, comparer) { }
		}

		[Serializable]
		private class RegionNodePair : Pair<string, SRegionNodeConfig> { }

		[Serializable]
		private class RegionNodeDictionary : SerializedDictionary<string, SRegionNodeConfig, RegionNodePair>
		{
			public RegionNodeDictionary() { }
			public RegionNodeDictionary(IDictionary<string, SRegionNodeConfig> dictionary) : base(dictionary) { }
			public RegionNodeDictionary(IEqualityComparer<string> comparer) : base(comparer) { }
			public RegionNodeDictionary(int capacity) : base(capacity) { }
			public RegionNodeDictionary(IEnumerable<(string, SRegionNodeConfig)> enumerable) : base(enumerable) { }
			public RegionNodeDictionary(IDictionary<string, SRegionNodeConfig> dictionary, IEqualityComparer<string> comparer) : base(dictionary, comparer) { }
			public RegionNodeDictionary(int capacity, IEqualityComparer<string> comparer) : base(capacity, comparer) { }
			public RegionNodeDictionary(IEnumerable<(string, SRegionNodeConfig)> enumerable, IEqualityComparer<string> comparer) : base(enumerable, comparer) { }
		}

		[Serializable]
		public class CompletionRegion
		{
			[SerializeField] private List<CompletionRegionMissionPool> _completionPools = new();

			public bool TryGetCompletionPool(int completionCount, out MissionPool pool)
			{
				var found = false;
				var minDifference = int.MaxValue;
				pool = null;
				foreach (var mpc in _completionPools)
				{
					var diff = mpc.count - completionCount;
					// Exact Match
					if (diff == 0)
					{
						pool = mpc.pool;
						return true;
					}
					if (diff < 0 || minDifference < diff) continue;
					
					minDifference = diff;
					pool = mpc.pool;
					found = true;
				}

				return found;
			}

			public List<CompletionRegionMissionPool> CompletionPools => _completionPools;
		#if UNITY_EDITOR
			private bool ValidatePools(List<CompletionRegionMissionPool> pools)
			{
				var max = int.MinValue;

				foreach (var mpc in pools)
				{
					if (max < mpc.count) max = mpc.count;
					else return false;
				}

				return true;
			}

			private void SortList()
			{
				_completionPools.Sort((a, b) => a.count.CompareTo(b.count));
			}
		#endif
		}

		[Serializable]
		public class CompletionRegionMissionPool
		{
			// ReSharper disable once InconsistentNaming
			public int count;
			[SerializeField] public MissionPool pool;
		}
		
		[Serializable]
		public class RestrictedObjective
		{
			public ObjectiveTypeList objectiveTypes;
			public int limit;
		}
		
		#endregion

		public string UniqueId => name;
		public BiomeSheet Biome => _biome;
		public MissionSheet BossMission => _boss;
		public int MissionCountBeforeBoss => _missionCountBeforeBoss;
		public int CreditPerMission => _creditPerMission;
		public int CreditBossKill => _creditBossKill;
		public int TokenBossKill => _tokenBossKill;
		public bool SkipOutpost => _skipOutpost;
		public bool ForbidSameRewards => _forbidSameRewards;

		[Obsolete("Use RegionSpriteTable instead")]
		public Sprite completedIcon => null;

		[Obsolete("Use RegionSpriteTable instead")]
		// ReSharper disable once InconsistentNaming
		public Sprite uncompletedIcon => null;

		public bool TryGetSharedNodeConfig(string nodeId, out SRegionNodeConfig config) => _sharedNodes.TryGetValue(nodeId, out config);

		public bool TryGetNodeConfig(string entryId, string nodeId, out SRegionNodeConfig config)
		{
			if (TryGetLayout(entryId, out var layout) && layout.TryGetValue(nodeId, out config)) return true;
			return TryGetSharedNodeConfig(nodeId, out config);
		}
		
		public bool TryGetCompletionPool(int completionCount, out MissionPool pool) => _completion.TryGetCompletionPool(completionCount, out pool);

		public bool TryGetSpecificMissionsPool(out IntRange missionsRange, out MissionPool pool)
		{
			missionsRange = _specificMissionsRange;
			pool = _specificPool;
			return missionsRange.max > 0 && pool.IsNotNull();
		}

		public bool TryGetLayout(string entryId, out SLayout layout)
		{
			if (entryId.IsNullOrEmpty() || _layouts.IsNullOrEmpty())
			{
				layout = default;
				return false;
			}
			return _layouts.TryGetValue(entryId, out layout);
		}

		public bool TryGetRestrictedObjectives(MissionSheet mission, out RestrictedObjective restrictedObjectives)
		{
			if(_restrictObjectives && !_restrictedObjectivesList.IsNullOrEmpty())
			{
				var type = mission.Objectives[0].ObjectiveType;
				foreach (var restrictedObjective in _restrictedObjectivesList)
				{
					if (restrictedObjective.objectiveTypes.GetValue.Contains(type))
					{
						restrictedObjectives = restrictedObjective;
						return true;
					}
				}
			}

			restrictedObjectives = null;
			return false;
		}
		
		public void FillPools(List<MissionPool> pools)
		{
			pools.AddNotNullNoDuplicate(_specificPool);

			foreach (var node in _sharedNodes.Values)
			{
				if (node.OverrideMission.IsNotNull()) continue;
				if (node.OverrideMissionPool.IsNotNull())
				{
					pools.AddNotNullNoDuplicate(node.OverrideMissionPool);
					continue;
				}

				if (node.MainRewards.IsNullOrEmpty()) continue;
				foreach (var rewardWeight in node.MainRewards)
				{
					if (rewardWeight.OverrideMissionPool.IsNotNull())
						pools.AddNotNullNoDuplicate(rewardWeight.OverrideMissionPool);
					else
						pools.AddNotNullNoDuplicate(node.DefaultMissionPool);
				}
			}
		}

		public void FillMissions(List<MissionSheet> missions)
		{
			missions.AddNotNullNoDuplicate(BossMission);

			using (PoolableList<MissionPool>.Pool(out var pools))
			{
				FillPools(pools);

				foreach (var pool in pools)
					pool.FillMissions(missions);
			}
			
			foreach (var pair in _sharedNodes)
				missions.AddNotNullNoDuplicate(pair.Value.OverrideMission);
		}

		public void FillLayout(List<SLayout> layouts)
		{
			if (_layouts.IsNullOrEmpty()) return;

			layouts.AddRange(_layouts.Values);
		}

	#if UNITY_EDITOR
		public CompletionRegion EditorCompletion => _completion;
	#endif

		public Sprite Sprite => null;

		public string DisplayName => null;

		public void RegisterUpdateCallback(Action callback, bool toggle) { }
	
	#if UNITY_EDITOR
		private bool ShowSpecificPool() => _specificMissionsRange.max > 0;

		// ReSharper disable once UnusedMember.Local
		private IEnumerable<MissionPool> GetPools()
		{
			var pools = new List<MissionPool>(SafeEditorUtility.SafeGetAssets<MissionPool>());
			var biome = _biome;
			if (biome == null) return pools;

			pools.RemoveAll(p => p != null && p.Biome != biome);

			return pools;
		}

		// ReSharper disable once UnusedMember.Local
		private IEnumerable<MissionSheet> GetBossMissions()
		{
			var missions = new List<MissionSheet>(SafeEditorUtility.SafeGetAssets<MissionSheet>());

			missions.RemoveAll(m => m != null && !m.IsBossMission);

			return missions;
		}
	#endif
	}

	[Serializable]
	public struct SRegionNodeConfig : IEquatable<SRegionNodeConfig>
	{
		[SerializeField] private MissionSheet _overrideMission;
		[SerializeField] private MissionPool _overrideMissionPool;
		[SerializeField] private MissionPool _defaultMissionPool;
		[SerializeField] private List<SRewardData> _mainRewards;
		
		public MissionSheet OverrideMission { get => _overrideMission; set => _overrideMission = value; }
		public MissionPool OverrideMissionPool { get => _overrideMissionPool; set => _overrideMissionPool = value; }
		public MissionPool DefaultMissionPool { get => _defaultMissionPool; set => _defaultMissionPool = value; }
		public List<SRewardData> MainRewards { get => _mainRewards; set => _mainRewards = value; }

		[Serializable]
		public struct SRewardData : IEquatable<SRewardData>
		{
			public MissionRewardType Type;
			public int Weight;
			[FormerlySerializedAs("MissionPool")] public MissionPool OverrideMissionPool;

		#if UNITY_EDITOR
			private System.Collections.IEnumerable GetRewardTypes() => SafeEditorUtility.SafeGetAssets<MissionRewardType>();

			private System.Collections.IEnumerable GetMissionPools() => SafeEditorUtility.SafeGetAssets<MissionPool>();

		#endif

			public bool Equals(SRewardData other)
			{
				return Type == other.Type && OverrideMissionPool == other.OverrideMissionPool && Weight == other.Weight;
			}
		}

		public SRegionNodeConfig(SRegionNodeConfig config)
		{
			_overrideMission = config._overrideMission;
			_overrideMissionPool = config._overrideMissionPool;
			_defaultMissionPool = config._defaultMissionPool;
			_mainRewards = config._mainRewards is null ? null : new(config._mainRewards);
		}

		public void CopyTo(SRegionNodeConfig target)
		{
			_mainRewards = _mainRewards.Synchronize(target.MainRewards); 
		}
		
		public SRegionNodeConfig CreateCopy() => new(this);

		public bool Equals(SRegionNodeConfig other)
		{
			return OverrideMission == other.OverrideMission &&
			       OverrideMissionPool == other.OverrideMissionPool &&
			       DefaultMissionPool == other.DefaultMissionPool &&
			       MainRewards.IdenticalInOrder(other.MainRewards);
		}


		public int GetMainRewardWeight(MissionRewardType rewardType)
		{
			if (_mainRewards.IsNullOrEmpty()) return 1;
			foreach (var rewardData in _mainRewards)
			{
				if (rewardData.Type == rewardType)
					return rewardData.Weight;
			}

			return 0;
		}

		public bool IsMissionInPools(MissionSheet missionSheet)
		{
			foreach (var mainReward in _mainRewards)
			{
				if (mainReward.Weight <= 0) continue;
				var pool = mainReward.OverrideMissionPool;
				if (!pool.IsNull() && pool.Contains(missionSheet))
					return true;
			}

			return false;
		}

		public bool TryGetMissionPool(MissionRewardType mainReward, out MissionPool pool)
		{
			if (_mainRewards.IsNullOrEmpty()) return (pool = _defaultMissionPool);
			foreach (var rewardData in _mainRewards)
			{
				if (rewardData.Type != mainReward) continue;
				pool = rewardData.OverrideMissionPool;
				if (pool.IsNull()) pool = _defaultMissionPool;
				return pool.IsNotNull();
			}

			return (pool = _defaultMissionPool);
		}
	}
}
