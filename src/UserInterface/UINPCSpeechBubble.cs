/*
 * Fills an NPC speech bubble from an NPCNames value. AutoGetComponents wires the portrait to the
 * first Image under this object and the three texts to fixed child paths. Refresh stores the value
 * in Name and then runs four private setters. Each setter does its own lookup for that NPC: a
 * sprite name, two StringGetter strings and the dialogue popup data.
 */
using UnityEngine;
using UnityEngine.UI;
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Merchant speech bubble. Refresh fills in the portrait, name, title and line for one NPC.
    /// </summary>
    public class UINPCSpeechBubble : XBehaviour
    {
        //============================================================
        //  변수
        //============================================================
        //------------------------------------------------------------
        //  컴포넌트
        //----------------------------------------------------------
        public Image PortraitImage;
        /// <summary>
        /// DialogText is under the Icon Image child, so AutoGetComponents finds it by the nested
        /// path "Icon Image/Dialog Text".
        /// </summary>
        public UILocalizedText DialogText;
        public UILocalizedText NameText;
        public UILocalizedText ClassText;

        //------------------------------------------------------------
        //  프로퍼티
        //----------------------------------------------------------
        public NPCNames Name { get; set; }

        //============================================================
        //  컴포넌트 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoGetComponents
        //----------------------------------------------------------
        public override void AutoGetComponents()
        {
            //------------------------------------------------------------
            //  하위 경로의 Image 컴포넌트 찾기
            //----------------------------------------------------------
            PortraitImage = GetComponentInChildren<Image>();

            //------------------------------------------------------------
            //  하위 경로내포함 특정 컴포넌트 찾기
            //----------------------------------------------------------
            DialogText = this.FindComponent<UILocalizedText>("Icon Image/Dialog Text");
            // These paths are relative to this object, so renaming or moving those children breaks
            // the lookup.
            NameText = this.FindComponent<UILocalizedText>("Name Text");
            ClassText = this.FindComponent<UILocalizedText>("Class Text");
        }

        //============================================================
        //  업데이트
        //============================================================
        //------------------------------------------------------------
        //  Refresh
        //----------------------------------------------------------
        public void Refresh(NPCNames npcName)
        {
            // Name must be set first because the four setters below read it instead of taking a
            // parameter.
            Name = npcName;

            SetProtrait();
            SetNameText();
            SetClassText();
            SetDialogText();
        }

        //------------------------------------------------------------
        //  SetProtrait
        //----------------------------------------------------------
        private void SetProtrait()
        {
            // The portrait is found by a sprite name built from Name, not by a direct sprite
            // reference.
            PortraitImage.SetSprite(TSSpriteEx.GetPortraitSpriteName(Name), true);
        }

        //------------------------------------------------------------
        //  SetNameText
        //----------------------------------------------------------
        private void SetNameText()
        {
            // The name and class texts come from separate StringGetter lookups keyed by the same
            // NPC value.
            NameText.SetText(StringGetter.GetString(Name));
        }

        //------------------------------------------------------------
        //  SetClassText
        //----------------------------------------------------------
        private void SetClassText()
        {
            ClassText.SetText(StringGetter.GetClassString(Name));
        }

        //------------------------------------------------------------
        //  SetDialogText
        //----------------------------------------------------------
        private void SetDialogText()
        {
            StringDialoguePopupData npcData = JsonDataManager.FindStringDialoguePopupData(Name);
            // When no valid dialogue data is found for this NPC, DialogText is left unchanged and
            // keeps whatever line an earlier Refresh set.
            if (DataValidator.IsValid(npcData))
            {
                DialogText.SetText(npcData.GetString());
            }
        }
    }
}
