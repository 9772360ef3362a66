/*
 * Moves a car transform among origin, trick and destination points taken from one shared
 * configuration, either over the configured duration through coroutines or instantly.
 */
using System.Collections;
using UnityEngine;

namespace Rentetor.ValleLia.Campaigns
{
	public class CampaignCarAnimation : MonoBehaviour
	{
		[SerializeField] private Transform _car;
		[SerializeField] private CampaignCarConfiguration _configuration;
		
		internal IEnumerator PlayToTrick()
		{
			// Snapping to the origin first makes the timed move start from the same point whatever
			// the car's previous position.
			_car.position = _configuration.Origin;
			yield return _car.LerpPosition(_configuration.Duration, _configuration.Trick);
		}

		internal IEnumerator PlayToDestination() => _car.LerpPosition(_configuration.Duration, _configuration.Destination);

		internal void ToDestination() => _car.position = _configuration.Destination;

		internal void ToOrigin() => _car.position = _configuration.Origin;

		internal void ToTrick() => _car.position = _configuration.Trick;
	}
}
