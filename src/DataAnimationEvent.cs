/*
 * Public methods for animation events that show or hide the player's character renderer and block
 * or unblock character input through global singletons.
 */
using BeldeRen;
using ObmeRix;

namespace ObmeRix
{
    public class DataAnimationEvent : XBehaviour
    {
        public void CallDisableCharacterModelAnimationEvent()
        {
            PlayerCharacter owner = Singleton<CharacterManager>.Instance.Player;
            // The player may not exist yet, so the call is skipped when it is null.
            if (owner != null)
            {
                owner.CharacterRenderer.SetActive(false);
            }
        }

        public void CallEnableCharacterModelAnimationEvent()
        {
            PlayerCharacter owner = Singleton<CharacterManager>.Instance.Player;
            if (owner != null)
            {
                owner.CharacterRenderer.SetActive(true);
            }
        }

        public void CallBlockCharacterInputAnimationEvent()
        {
            // Blocking is not undone automatically; a matching unblock event must follow.
            Singleton<Setting.GameSetting>.Instance.Input.BlockCharacterInput();
        }

        public void CallUnblockCharacterInputAnimationEvent()
        {
            Singleton<Setting.GameSetting>.Instance.Input.UnblockCharacterInput();
        }
    }
}
