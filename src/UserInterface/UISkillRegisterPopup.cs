/*
 * Skill register popup that spawns one slot for each active skill of the selected character for a
 * given action, links the slots into a three-wide selection grid, and shows a skill details popup
 * on request. Setup clears earlier slots, stores the action and start index, and spawns new slots.
 * When the start index is non-zero, it rebuilds the selection links after a short timer. While the
 * popup is open, any left click that doesn't land on a skill slot despawns it, using the parent
 * canvas's GraphicRaycaster found in OnStart.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillRegisterPopup : UIPopup
    {
        public Transform SpawnPoint;
        public Vector3 DetailsOffset;

        /// <summary>
        /// Slots spawned by the latest Setup; Clear despawns them and empties the list.
        /// </summary>
        private List<UCSkillRegisterSlot> _slots = new List<UCSkillRegisterSlot>();

        /// <summary>
        /// 레이캐스팅용 캔버스
        /// </summary>
        private Canvas _canvas;

        private GraphicRaycaster _gr;
        private PointerEventData _ped;

        private ActionNames CurrentActionName
        {
            get;
            set;
        }

        /// <summary>
        /// Base for selection indices: slot i gets _selectStartIndex + 10 + i.
        /// </summary>
        private int _selectStartIndex;

        public int MaxSlotCount
        {
            get;
            set;
        }

        public override void AutoGetComponents()
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            // OnStart must have run before a click reaches DespawnMouseEvent, which uses _gr and
            // _ped.
            _canvas = this.FindFirstParentComponent<Canvas>();
            _gr = _canvas.GetComponent<GraphicRaycaster>();
            // Created without an event system and reused for every raycast; only its position
            // changes.
            _ped = new PointerEventData(null);
        }

        private void Update()
        {
            // 마우스 클릭처리
            if (Input.GetMouseButtonDown(0))
            {
                DespawnMouseEvent();
            }
        }

        /// <summary>
        /// 팝업 열려있는 상태에서 마우스 클릭 이벤트를 체크하여 반환
        /// </summary>
        private void DespawnMouseEvent()
        {
            List<RaycastResult> results = new List<RaycastResult>();

            _ped.position = Input.mousePosition;

            _gr.Raycast(_ped, results);

            // A click that hits no UI under this canvas closes the popup.
            if (results.Count == 0)
            {
                Despawn();
                return;
            }

            int index;

            for (index = 0; index < results.Count; index++)
            {
                GameObject go = results[index].gameObject;

                // A hit counts as a slot when the slot component sits on the hit object's
                // grandparent.
                if (go.transform.parent.parent.GetComponent<UCSkillRegisterSlot>() != null)
                {
                    return;
                }

                // Despawns once, after the last result has been checked without finding a slot.
                if (index == results.Count - 1)
                {
                    Despawn();
                }
            }
        }

        public override void Despawn()
        {
            //선택 슬롯 프레임 반환
            if (_slots.Count > 0)
            {
                for (int i = 0; i < _slots.Count; i++)
                {
                    _slots[i].DespawnSelectSlotFrame();
                }
            }

            // Selection frames are returned first; the slot objects stay in _slots until the next
            // Clear.
            base.Despawn();
        }

        public void Setup(ActionNames actionName, int startindex = 0)
        {
            Clear();

            // 액션 이름
            CurrentActionName = actionName;
            _selectStartIndex = startindex;

            SetSlot();

            if (_selectStartIndex != 0)
            {
                // With a start index of 0 no refresh runs, so PointerEvents is not rebuilt for the
                // new slots.
                CoroutineNextTimer(0.02f, RefreshSelectIndex);
            }
        }

        public void RefreshSelectIndex()
        {
            SetPointerEvents(_selectStartIndex);
            // Opens selection at _selectStartIndex + 10, the index SetPointerEvents gave the first
            // slot.
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RefreshOpen(_selectStartIndex + 10, PointerEvents);
        }

        /// <summary>
        /// 스킬 슬롯 초기화
        /// </summary>
        private void Clear()
        {
            for (int i = 0; i < _slots.Count; i++)
            {
                _slots[i].DespawnSelectSlotFrame();
                _slots[i].Despawn();
            }

            _slots.Clear();
        }

        /// <summary>
        /// 스킬 슬롯 설정
        /// </summary>
        private void SetSlot()
        {
            VCharacter character = GameApp.GetSelectedCharacter();

            if (character == null)
            {
                return;
            }

            // 스킬 목록 가져오기
            List<SkillNames> skills = character.Skill.GetActiveSkills();

            // 없을경우 할것이 없음
            if (skills.IsValid() == false)
            {
                return;
            }

            // Updated only when the character has active skills; otherwise it keeps its earlier
            // value.
            MaxSlotCount = skills.Count;

            for (int i = 0; i < skills.Count; i++)
            {
                // Slots receive 1-based positions.
                SpawnSlot(skills[i], i + 1);
            }
        }

        /// <summary>
        /// 스킬 슬롯 연결
        /// </summary>
        private void SetPointerEvents(int slotIndex)
        {
            // Rebuilt from the current slots on every call, and each slot's old links are cleared
            // before new ones are set.
            PointerEvents = _slots.ToArray();

            int startIndex = slotIndex + 10;

            for (int i = 0; i < PointerEvents.Length; i++)
            {
                PointerEvents[i].ClearSelectIndex();
                PointerEvents[i].SelectIndex = startIndex + i;

                // Example with 5 slots and start index 5 (indices 15 to 19): slot 0 right 16, up
                // 18; slot 1 left 15, right 17, up 19; slot 2 left 16; slot 3 right 19, down 15;
                // slot 4 left 18, down 16. Up points to the next row (+3) and down to the previous
                // one (−3).
                if (i % 3 == 0 || i % 3 == 1)
                {
                    if (i >= 3)
                    {
                        if (i + 1 != PointerEvents.Length)
                        {
                            PointerEvents[i].SelectRightIndex = PointerEvents[i].SelectIndex + 1;
                        }
                    }
                    else
                    {
                        if (PointerEvents.Length >= 3)
                        {
                            if (i < 2)
                            {
                                PointerEvents[i].SelectRightIndex = PointerEvents[i].SelectIndex + 1;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                PointerEvents[i].SelectRightIndex = PointerEvents[i].SelectIndex + 1;
                            }
                        }
                    }
                }

                if (i % 3 != 0)
                {
                    PointerEvents[i].SelectLeftIndex = PointerEvents[i].SelectIndex - 1;
                }

                if (i >= 3)
                {
                    PointerEvents[i].SelectDownIndex = PointerEvents[i].SelectIndex - 3;
                }

                if (i + 3 < PointerEvents.Length)
                {
                    PointerEvents[i].SelectUpIndex = PointerEvents[i].SelectIndex + 3;
                }
            }
        }

        /// <summary>
        /// 스킬 슬롯 스폰
        /// </summary>
        private void SpawnSlot(SkillNames skillName, int index)
        {
            UCSkillRegisterSlot cell = ResourcesManager.SpawnPrefab<UCSkillRegisterSlot>(
                "UCSkillRegisterSlot", SpawnPoint);

            if (cell != null)
            {
                cell.SkillRegisterPopup = this;
                // Passes the popup's own anchored position and the 1-based index to the slot.
                cell.Setup(skillName, CurrentActionName, anchoredPosition3D, index);

                // 리스트 담기
                _slots.Add(cell);
            }
        }

        private UISkillDetails _details;

        public void SpawnDetails(SkillNames skillName, Vector3 offset)
        {
            // None shows nothing and leaves any open details as they are.
            if (skillName == SkillNames.None)
            {
                return;
            }

            // Closing the previous details first means _details is null below, so a new popup is
            // always spawned.
            DespawnDetails();

            // 스킬 상세설명 팝업 생성
            if (_details == null)
            {
                UIDetails details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.CharacterSkill);
                if (details != null)
                {
                    _details = details as UISkillDetails;
                    _details.Setup(skillName);
                    // Only the y of offset is used; for example, offset (40, −60) places the
                    // details 60 below the popup position plus DetailsOffset.
                    _details.anchoredPosition3D = anchoredPosition3D + DetailsOffset + new Vector3(0, offset.y);
                }
            }
        }

        public void DespawnDetails()
        {
            // 스킬 상세설명 팝업 반환
            if (_details != null)
            {
                // Closed as a failure and the reference dropped, so the next call can spawn a new
                // one.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
