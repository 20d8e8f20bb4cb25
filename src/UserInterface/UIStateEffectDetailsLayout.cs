/*
 * Builds a list of state-effect detail panels for a skill and places them under this object. Setup
 * looks up a cloned skill record and, if it is valid, passes its state effects to
 * SpawnStateEffects. That method spawns one panel per entry other than None, sets it up and
 * records it, then one frame later SetLayoutParent moves every recorded panel under this transform
 * and resets its scale to one. Despawn closes every recorded panel and empties the list. Spawning
 * adds to the list without clearing it, so a second Setup without Despawn keeps the earlier panels
 * as well.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIStateEffectDetailsLayout : XBehaviour
    {
        private List<UIStateEffectDetails> _effectDetails = new List<UIStateEffectDetails>();

        public void Setup(SkillNames skillName)
        {
            SkillData data = JsonDataManager.FindSkillDataClone(skillName);

            if (data.IsValid())
            {
                SpawnStateEffects(data.StateEffectDetails);
            }
        }

        public void SpawnStateEffects(StateEffects[] statEffects)
        {
            if (statEffects.IsValidArray())
            {
                for (int i = 0; i < statEffects.Length; i++)
                {
                    if (StateEffects.None != statEffects[i])
                    {
                        // A spawned object that is not a UIStateEffectDetails becomes null through
                        // the as cast, and that entry is skipped.
                        UIStateEffectDetails details = ResourcesManager.SpawnDetails(UIDetailsNames.StateEffect) as UIStateEffectDetails;
                        if (details != null)
                        {
                            details.Setup(statEffects[i]);
                            _effectDetails.Add(details);
                        }
                    }
                }

                CoroutineNextFrame(SetLayoutParent);
            }
        }

        private void SetLayoutParent()
        {
            if (_effectDetails.IsValid())
            {
                for (int i = 0; i < _effectDetails.Count; i++)
                {
                    _effectDetails[i].transform.SetParent(transform);
                    _effectDetails[i].transform.localScale = Vector3.one;
                }
            }
        }

        public void Despawn()
        {
            if (_effectDetails.IsValid())
            {
                for (int i = 0; i < _effectDetails.Count; i++)
                {
                    _effectDetails[i].CloseWithFailure();
                }

                _effectDetails.Clear();
            }
        }
    }
}
