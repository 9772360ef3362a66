/*
 * A serialized list of mission sheets. FillMissions appends them to a caller's list, skipping null
 * or destroyed entries and any mission already there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public class MissionPool : RentetorScriptableObject
    {
        [SerializeField] private List<MissionSheet> _missions = default;

        public bool Contains(MissionSheet mission) => _missions.Contains(mission);

        public void FillMissions(List<MissionSheet> missions) => missions.AddRangeNotNullNoDuplicate(_missions);
    }
}
