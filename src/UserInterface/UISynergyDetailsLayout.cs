/*
 * Builds a list of relic synergy detail panels, for a relic's synergies, a given array or a single
 * synergy, and shows them in Order mode. Each panel is spawned without a parent and added to a
 * list. A call queued through CoroutineNextFrame then moves every listed panel under this object.
 * Setup calls add to the list without clearing it, so earlier panels stay until Despawn closes
 * them all and empties the list.
 */
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISynergyDetailsLayout : XBehaviour
    {
        private List<UIRelicSynergyDetails> _synergyDetails = new List<UIRelicSynergyDetails>();

        /// <summary>
        /// This is true when DataValidator accepts the list of spawned panels.
        /// </summary>
        public bool Showable => DataValidator.IsValid(_synergyDetails);

        public void Setup(RelicNames relicName)
        {
            RelicData relicData = JsonDataManager.FindRelicDataClone(relicName);
            if (DataValidator.IsValid(relicData))
            {
                Setup(relicData.Synergies);
            }
        }

        public void Setup(RelicSynergyNames[] synergyNames)
        {
            if (DataValidator.IsValidArray(synergyNames))
            {
                for (int i = 0; i < synergyNames.Length; i++)
                {
                    // A spawn that is not a UIRelicSynergyDetails is skipped, so the list can end
                    // up shorter than the array.
                    var synergyDetail = ResourcesManager.SpawnDetails(UIDetailsNames.RelicSynergy, null) as UIRelicSynergyDetails;
                    if (synergyDetail != null)
                    {
                        synergyDetail.Setup(UIModeTypes.Order, synergyNames[i]);
                        _synergyDetails.Add(synergyDetail);
                    }
                }

                CoroutineNextFrame(SetLayoutParent);
            }
        }

        public void Setup(RelicSynergyNames synergyName)
        {
            var synergyDetail = ResourcesManager.SpawnDetails(UIDetailsNames.RelicSynergy, null) as UIRelicSynergyDetails;
            if (synergyDetail != null)
            {
                synergyDetail.Setup(UIModeTypes.Order, synergyName);
                _synergyDetails.Add(synergyDetail);
            }

            CoroutineNextFrame(SetLayoutParent);
        }

        private void SetLayoutParent()
        {
            if (DataValidator.IsValid(_synergyDetails))
            {
                for (int i = 0; i < _synergyDetails.Count; i++)
                {
                    _synergyDetails[i].transform.SetParent(transform);
                    // SetParent keeps the world position by default, which can change the local
                    // scale, so the scale is reset to one.
                    _synergyDetails[i].transform.localScale = Vector3.one;
                }
            }
        }

        public void Despawn()
        {
            if (DataValidator.IsValid(_synergyDetails))
            {
                for (int i = 0; i < _synergyDetails.Count; i++)
                {
                    _synergyDetails[i].CloseWithFailure();
                }
                _synergyDetails.Clear();
            }
        }
    }
}
