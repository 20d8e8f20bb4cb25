using System.Collections.Generic;

using UnityEngine;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// 캐릭터 슬롯 토글들을 관리하는 토글 그룹 클래스
    /// </summary>
    public class UIMyCharacterToggleGroup : XToggleGroup {
        /// <summary>
        /// Manages one toggle per owned character and turns on the toggle of the selected
        /// character.
        /// </summary>
        private const string CHARACTER_TOGGLE_PREFAB_NAME = "UIMyCharacterToggle";

        private readonly List<UIMyCharacterToggle> _characterToggles = new List<UIMyCharacterToggle>();

        protected VProfile ProfileInfo {
            get {
                return GameApp.GetSelectedProfile();
            }
        }

        protected override void OnStart() {
            base.OnStart();
            SetupCharacterToggles();
        }

        /// <summary>
        /// 소지한 캐릭터들의 슬롯 토글들을 설정하는 메서드
        /// </summary>
        private void SetupCharacterToggles() {
            // Toggle positions follow the character list, so toggle i is character i.
            int slots = ProfileInfo.Characters.Count;

            Log.Info(LogTags.UI, "소지한 캐릭터의 토글들을 생성합니다. 캐릭터 수: ", slots.ToString());

            int selectedSlotIndex = ProfileInfo.SelectedCharacterIndex;
            for (int i = 0; i < slots; ++i) {
                AddCharacterToggle(i);

                if (selectedSlotIndex == i) {
                    // Selection is put off by a frame, presumably so spawned toggles finish
                    // starting; turning it on also makes the profile select that character again.
                    CoroutineNextFrame(() => SelectCharacterToggle(selectedSlotIndex));
                }
            }
        }

        /// <summary>
        /// 캐릭터 토글 추가 메소드
        /// </summary>
        /// <param name="toggleIndex">추가할 토글의 인덱스</param>
        public void AddCharacterToggle(int toggleIndex) {
            Log.Info(LogTags.UI, "캐릭터의 토글을 생성합니다. 인덱스: ", toggleIndex.ToString());

            var characterInfo = ProfileInfo.FindCharacter(toggleIndex);

            UIMyCharacterToggle characterToggle = SpawnToggle(CHARACTER_TOGGLE_PREFAB_NAME) as UIMyCharacterToggle;
            if (characterToggle != null) {
                characterToggle.Setup(characterInfo);
                _characterToggles.Add(characterToggle);
            }
        }

        /// <summary>
        /// 캐릭터 토글 제거 메소드
        /// </summary>
        /// <param name="toggleIndex">제거할 토글의 인덱스</param>
        public void RemoveCharacterToggle(int toggleIndex) {
            // 제거할 토글의 인덱스가 유효하지 않은 경우 함수 종료
            if (toggleIndex < 0) {
                return;
            }
            // 제거할 토글의 인덱스가 토글 리스트의 범위를 벗어난 경우 함수 종료
            if (_characterToggles.Count <= toggleIndex) {
                return;
            }

            // 지정된 인덱스의 토글을 UI에서 제거(비활성화)
            DespawnToggle(toggleIndex);
            // 지정된 인덱스의 토글에 대한 등록된 이벤트 핸들러(콜백)을 해제
            _characterToggles[toggleIndex].UnregisterToggleOnCallback();
            // 지정된 인덱스의 토글을 메모리에서 해제
            _characterToggles[toggleIndex].Despawn();
            // 토글 리스트에서 지정된 인덱스에 위치한 토글을 제거
            _characterToggles.RemoveAt(toggleIndex);

            // 토글 인덱스 갱신
            RefreshTogglesIndex();
        }

        /// <summary>
        /// 선택된 캐릭터 토글 변경 메소드
        /// </summary>
        /// <param name="toggleIndex">선택할 토글의 인덱스</param>
        public void SelectCharacterToggle(int toggleIndex) {
            // 선택할 토글의 인덱스가 유효하지 않은 경우 함수 종료
            if (toggleIndex < 0) {
                return;
            }
            // 선택할 토글의 인덱스가 토글 리스트의 범위를 벗어나는 경우 함수 종료
            if (_characterToggles.Count <= toggleIndex) {
                return;
            }

            // Out-of-range indices, such as a saved index beyond the character count, are ignored.
            _characterToggles[toggleIndex].IsOn = true;
        }

        /// <summary>
        /// 캐릭터 슬롯 토글을 순회하며 토글 인덱스를 갱신하는 메서드
        /// </summary>
        private void RefreshTogglesIndex() {
            for (int i = 0; i < _characterToggles.Count; i++) {
                _characterToggles[i].ToggleIndex = i;
            }
        }
    }
}
