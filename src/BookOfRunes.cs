/*
 * A map object that opens the BookOfRunes popup. AutoSetting marks it as activated by interaction,
 * usable any number of times and showing the interaction UI. Initialization fills the popup text
 * from string keys derived from Name, which Awake sets first. Appear and Disappear show or hide
 * the stump sprite together with an NPC-type minimap icon keyed by the GameObject's name. Operate
 * schedules the popup after the character's interact animation, using a different delay on the
 * first activation than on later uses.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 룬의 서
    /// </summary>
    public class BookOfRunes : MapObject
    {
        public SpriteRenderer StumpRenderer;

        protected override void Awake()
        {
            base.Awake();
            // Set in Awake, so Name is already valid when Initialization builds the string keys
            // from it.
            Name = MapObjectNames.BookOfRunes;
        }

        public override void AutoSetting()
        {
            // 상호작용으로 활성화합니다.
            ActivatedByInteraction = true;

            // 무한으로 가능한 조작
            InfinityOperation = true;

            // 상호작용 UI 사용
            UseInteractionUI = true;
        }

        public override void Initialization()
        {
            base.Initialization();

            // 상호작용 팝업 이름 설정 
            string key = StringGetter.GetStringKey(Name);
            string subKey = StringGetter.GetSubStringKey(Name);
            SetInteractionPopupString(key, subKey);
        }

        public override void Appear()
        {
            base.Appear();

            if (StumpRenderer != null)
            {
                StumpRenderer.enabled = true;
            }

            // The icon id is the GameObject name, and Disappear passes the same name so it removes
            // the same icon.
            SpawnMinimapIcon(MinimapObjectNames.NPC, $"{name}");
        }

        public override void Disappear()
        {
            base.Disappear();

            if (StumpRenderer != null)
            {
                StumpRenderer.enabled = false;
            }

            DespawnHUDMinimapIcon(MinimapObjectNames.NPC, $"{name}");
        }

        public override void Operate()
        {
            // IsActive is read before base.Operate runs. While inactive, the activate-animation
            // flag is set and the popup waits CharacterInteractDurationOnActivate; otherwise it
            // waits CharacterInteractDurationOnOperate.
            if (!IsActive)
            {
                // 세팅
                UseCharacterInteractAnimationOnActivate = true;
                CoroutineNextTimer(CharacterInteractDurationOnActivate, SpawnPopup);
            }
            else
            {
                CoroutineNextTimer(CharacterInteractDurationOnOperate, SpawnPopup);
            }

            base.Operate();
        }

        private void SpawnPopup()
        {
            // The second argument is passed as null.
            UIManager.Instance.PopupManager.CallInteractionSpawnPopup(UIPopupNames.BookOfRunes, null);
        }
    }
}
