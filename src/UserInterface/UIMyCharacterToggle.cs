using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// 캐릭터 슬롯을 표시하는 토글 클래스.
    /// 캐릭터 슬롯 갯수만큼 생성되며 선택된 캐릭터 슬롯이 자동 선택 되고, 
    /// 토글이 On 상태가 될 때 선택한 캐릭터 인덱스로 변경합니다. 
    /// </summary>
    public class UIMyCharacterToggle : XToggle {

        // 보유 캐릭터 정보 및 표시 컴포넌트
        public XTextPro CharacterDescText;

        private VProfile ProfileInfo {
            get {
                return GameApp.GetSelectedProfile();
            }
        }

        // ========== 슬롯 정보 토글에 추가 ========== //

        public override void AutoGetComponents() {
            CharacterDescText = this.FindComponent<XTextPro>("CharacterDesc Text");
        }

        /// <summary>
        /// 캐릭터 정보로 레벨과 이름 텍스트를 설정함
        /// </summary>
        public void Setup(VCharacter characterInfo) {
            if (CharacterDescText != null) {
                string levelString = StringGetter.GetLevelString(characterInfo.Level);
                levelString += " ";
                levelString += EnumStringEx.ToLogString(characterInfo.Name);
                CharacterDescText.SetText(levelString);
            }
        }

        /// <summary>
        /// 토글ON시 해당 토글의 캐릭터를 선택
        /// </summary>
        protected override void OnToggleOn() {
            base.OnToggleOn();
            // ToggleIndex is used as the character index, so it must stay in step with the
            // profile's character list order.
            ProfileInfo.SelectCharacter(ToggleIndex);
        }
    }
}
