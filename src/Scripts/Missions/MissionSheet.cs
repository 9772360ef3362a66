/*
 * A mission sheet holds a serialized list of objectives, each carrying one ObjectiveType. Its
 * unique id is simply the asset's name, so renaming the asset changes the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public class MissionSheet : RentetorScriptableObject
    {
        [SerializeField] private List<MissionObjective> _objectives = default;

        public string UniqueId => name;
        public List<MissionObjective> Objectives => _objectives;
    }

    [Serializable]
    public class MissionObjective
    {
        public ObjectiveType ObjectiveType;
    }
}
