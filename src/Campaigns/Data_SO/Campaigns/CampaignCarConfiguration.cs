/*
 * Holds the serialized positions, duration and radius for one campaign car as an asset created
 * from the editor menu, and derives from them the time at which the car reaches its trick point.
 */
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
    [CreateAssetMenu(fileName = "CampaignCarConfiguration", menuName = "ValleLia/Campaigns/CampaignCarConfiguration")]
    internal class CampaignCarConfiguration : RentetorScriptableObject
    {
        [SerializeField] Vector3 _origin = default;
        public Vector3 Origin => _origin;

        [SerializeField] Vector3 _destination = default;
        public Vector3 Destination => _destination;

        [SerializeField] Vector3 _trick = default;
        public Vector3 Trick => _trick;


        [SerializeField] float _duration = default;
        public float Duration => _duration;

        [SerializeField] float _radius = default;
        public float Radius => _radius;

        /// <summary>
        /// Scales Duration by the distance from Trick to Destination over the distance from Origin
        /// to Destination. For example, origin (0,0,0), destination (10,0,0), trick (4,0,0) and
        /// duration 5 give 6 * 5 / 10 = 3.
        /// </summary>
        public float GetTrickLerpTime()
        {
            float distance = Vector3.Distance(Origin, Destination);
            return Vector3.Distance(Trick, Destination) * Duration/distance;
        }
    }
}
