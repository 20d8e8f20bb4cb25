/*
 * Holds the MonsterParts children and launches them all in the direction stored by SetDirection.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix {
    public class MonsterPartsGroup : XBehaviour {
        public MonsterParts[] Parts;

        /// <summary>
        /// Stays false until SetDirection is called, so an earlier Setup gives every part the
        /// mirrored, left-facing angles.
        /// </summary>
        bool _isFacingRight;

        public override void AutoGetComponents() {
            Parts = GetComponentsInChildren<MonsterParts>();
        }

        /// <summary>
        /// 파편 초기 속도 처리
        /// </summary>
        public void Setup() {
            // Parts comes from AutoGetComponents; if it is null, nothing is launched.
            if (Parts != null) {
                for (int i = 0; i < Parts.Length; i++) {
                    Parts[i].Setup(_isFacingRight);
                }
            }
        }

        public void SetDirection(bool isFacingRight) {
            _isFacingRight = isFacingRight;
        }
    }
}
