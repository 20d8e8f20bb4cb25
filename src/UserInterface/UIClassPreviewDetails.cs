/*
 * Shows a preview of a character class by spawning that class's idle object under the Background
 * rect, at the anchored position of the Class Idle Point rect. Only one spawned object is held at
 * a time, because each Setup call despawns the previous one before spawning the next.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UIClassPreviewDetails : UIDetails
    {
        public RectTransform Background;
        public RectTransform ClassIdlePoint;

        private GameObject _idlePrefabs;

        public override void AutoGetComponents()
        {
            Background = this.FindComponent<RectTransform>("Rect/Background");
            ClassIdlePoint = this.FindComponent<RectTransform>("Rect/Class Idle Point");
        }

        public void Setup(CharacterClasses className)
        {
            SpawnIdlePrefabs(className);
        }

        private void SpawnIdlePrefabs(CharacterClasses className)
        {
            DespawnIdlePrefabs();

            // This is always true after the despawn above, so repeated Setup calls replace the
            // instance rather than stack a second one.
            if (_idlePrefabs == null)
            {
                Vector3 spawnPos = ClassIdlePoint.anchoredPosition3D;

                _idlePrefabs = ResourcesManager.SpawnUICharacterIdle(className, Background, spawnPos);
            }
        }

        private void DespawnIdlePrefabs()
        {
            if (_idlePrefabs != null)
            {
                ResourcesManager.Despawn(_idlePrefabs);
                _idlePrefabs = null;
            }
        }
    }
}
