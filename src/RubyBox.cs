/*
 * A box that costs one ruby key to open. Initialization sets its interaction popup strings from
 * the box name and shows a price UI of one RubyKey. TryOperate goes ahead only when the base check
 * passes and the key currency allows using one; otherwise the player gets a required-key soliloquy
 * and failed interaction feedback. Opening spends the key, starts the drop spawner, removes the
 * price UI and shows the box's operate string as floaty text.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix
{
    public class RubyBox : BaseBox
    {
        public override void Initialization()
        {
            base.Initialization();

            var key = StringGetter.GetStringKey(Name);
            var stringSubkey = StringGetter.GetSubStringKey(Name);

            SetInteractionPopupString(key, stringSubkey);

            CurrencyName = CurrencyNames.RubyKey;
            Price = 1;
            SpawnPriceUI();
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            if (base.TryOperate(character))
            {
                // A failed base check returns false with no key message; only a key shortage leads
                // to the soliloquy below.
                bool enable = ProfileInfo.Currency.TryUse(CurrencyNames.RubyKey, 1);
                if (enable)
                {
                    // 보물상자 열쇠를 사용합니다.
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.RewardBox_Unlock);
                    return true;
                }

                XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.RequiredKey);
                OnFailedInteractionUI();
            }

            return false;
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            ProfileInfo.Currency.Use(CurrencyNames.RubyKey, 1);
            if (DropObjectSpawner != null)
            {
                // The opening sound waits the same SpawnDelayTime the spawner uses before its
                // drop.
                CoroutineNextTimer(DropObjectSpawner.SpawnDelayTime, PlayOpenSFX);
                DropObjectSpawner.StartDrop();
            }

            DespawnPriceUI();
            SpawnFloatyText();
        }

        private void SpawnFloatyText()
        {
            var floatyText = ResourcesManager.SpawnFloatyText(StringGetter.GetOperateString(Name), 
                UIFloatyMoveNames.Content,
                transform);
            if (floatyText != null)
            {
                floatyText.StartMove();
            }
        }

        private void PlayOpenSFX()
        {
            // 보물상자 여는 소리를 재생합니다.
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Open_Artifact_UniqueSlot);
        }
    }
}
