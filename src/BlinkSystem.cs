/*
 * Gathers every BlinkEntity under this object at Awake into a dictionary keyed by each entity's
 * Name, then forwards commands to the entity with the requested name. The string overloads convert
 * the text to a BlinkNames value with DataConverter.ToEnum before the lookup. A name with no
 * registered entity is ignored without error.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class BlinkSystem : MonoBehaviour
	{
		public Dictionary<BlinkNames, BlinkEntity> _entities = new Dictionary<BlinkNames, BlinkEntity>();

		protected void Awake()
		{
			// Without an includeInactive argument, children that are inactive at Awake are left
			// out, so they cannot be driven by name later.
			var tempEntities = GetComponentsInChildren<BlinkEntity>();
			if (tempEntities != null)
			{
				for (int i = 0; i < tempEntities.Length; i++)
				{
					// Add throws on a duplicate key, so no two child entities may share the same
					// Name.
					_entities.Add(tempEntities[i].Name, tempEntities[i]);
				}
			}
		}

		public void SetBlinkPosition(string blinkNameString)
		{
			var blinkName = DataConverter.ToEnum<BlinkNames>(blinkNameString, true);
			SetBlinkPosition(blinkName);
		}

		public void SetBlinkPosition(BlinkNames blinkName)
		{
			if (_entities.ContainsKey(blinkName))
			{
				_entities[blinkName].SetBlinkPosition();
			}
		}

		public void Blink(string blinkNameString)
		{
			var blinkName = DataConverter.ToEnum<BlinkNames>(blinkNameString, true);
			if (_entities.ContainsKey(blinkName))
			{
				_entities[blinkName].Blink();
			}
		}

		public void BlinkDisapper(string blinkNameString)
		{
			var blinkName = DataConverter.ToEnum<BlinkNames>(blinkNameString, true);
			if (_entities.ContainsKey(blinkName))
			{
				// When DisappearFeedbacks is null, the call is skipped and nothing plays.
				_entities[blinkName].DisappearFeedbacks?.PlayFeedbacks();
			}
		}

		public void StartBlink(BlinkNames blinkName)
		{
			if (_entities.ContainsKey(blinkName))
			{
				_entities[blinkName].StartBlink();
			}
		}

		public void SetBlinkPositionGroup(BlinkNames blinkName, PositionGroup positionGroup)
		{
			// 타겟까지 Idle에 있기 때문에 예외처리를 해준다.
			if (blinkName == BlinkNames.Target)
			{
				// Returning here skips both the group assignment and the position update, so
				// Target is never moved through this method.
				return;
			}

			if (_entities.ContainsKey(blinkName))
			{
				_entities[blinkName].PositionGroup = positionGroup;
			}

			// This runs even when the name is not registered, but the overload checks the key
			// itself, so in that case nothing happens.
			SetBlinkPosition(blinkName);
		}
	}
}
