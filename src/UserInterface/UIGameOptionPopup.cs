using BeldeRen;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// The options panel (UIPopupNames.GameOption) that the title opens, and the base of the
    /// pause menu, which shows it as its "#Option" group. Each option is a button whose text is
    /// the option's name and its current value; a click changes the value in GameSetting, which
    /// stores it, and the texts are redrawn. Volumes step up by 10% and wrap from 100% to 0%;
    /// the other options switch. BackButton is left to the popup that shows the panel inside
    /// another menu; on its own the panel closes with cancel like any popup.
    /// </summary>
    public class UIGameOptionPopup : UIPopup
    {
        /// <summary>
        /// Gamepad focus of the option buttons starts here (their indexer's DefaultIndex).
        /// </summary>
        private const int OPTION_DEFAULT_SELECT_INDEX = 11000;
        private const float VOLUME_STEP = 0.1f;

        public TSUIPointerEventButton BackButton;
        public TSUIPointerEventIndexer[] Indexers;

        // --- [ Audio ] ---
        public TSUIPointerEventButton MasterVolumeButton;
        public TSUIPointerEventButton MusicVolumeButton;
        public TSUIPointerEventButton AmbienceVolumeButton;
        public TSUIPointerEventButton SFXVolumeButton;

        // --- [ Language ] ---
        public TSUIPointerEventButton LanguageButton;

        // --- [ Video ] ---
        public TSUIPointerEventButton VSyncButton;

        // --- [ Play ] ---
        public TSUIPointerEventButton CameraShakeButton;
        public TSUIPointerEventButton VibrationButton;
        public TSUIPointerEventButton TutorialButton;
        public TSUIPointerEventButton DamageTextButton;
        public TSUIPointerEventButton StateEffectTextButton;
        public TSUIPointerEventButton MonsterGaugeButton;
        public TSUIPointerEventButton MonsterGaugeTextButton;
        public TSUIPointerEventButton ItemOptionRangeButton;

        private static GameSetting Setting
        {
            get { return Singleton<GameSetting>.Instance; }
        }

        public override void AutoGetComponents()
        {
            Indexers = GetComponentsInChildren<TSUIPointerEventIndexer>();

            BackButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Option/Back Button");

            MasterVolumeButton = FindOptionButton("#Audio/Master Volume Button");
            MusicVolumeButton = FindOptionButton("#Audio/Music Volume Button");
            AmbienceVolumeButton = FindOptionButton("#Audio/Ambience Volume Button");
            SFXVolumeButton = FindOptionButton("#Audio/SFX Volume Button");

            LanguageButton = FindOptionButton("#Language/Language Button");

            VSyncButton = FindOptionButton("#Video/VSync Button");

            CameraShakeButton = FindOptionButton("#Play/Camera Shake Button");
            VibrationButton = FindOptionButton("#Play/Vibration Button");
            TutorialButton = FindOptionButton("#Play/Tutorial Button");
            DamageTextButton = FindOptionButton("#Play/Damage Text Button");
            StateEffectTextButton = FindOptionButton("#Play/State Effect Text Button");
            MonsterGaugeButton = FindOptionButton("#Play/Monster Gauge Button");
            MonsterGaugeTextButton = FindOptionButton("#Play/Monster Gauge Text Button");
            ItemOptionRangeButton = FindOptionButton("#Play/Item Option Range Button");
        }

        private TSUIPointerEventButton FindOptionButton(string path)
        {
            return this.FindComponent<TSUIPointerEventButton>("Rect/#Option/" + path);
        }

        protected override void Awake()
        {
            base.Awake();

            MasterVolumeButton?.RegisterClickEvent(StepMasterVolume);
            MusicVolumeButton?.RegisterClickEvent(StepMusicVolume);
            AmbienceVolumeButton?.RegisterClickEvent(StepAmbienceVolume);
            SFXVolumeButton?.RegisterClickEvent(StepSFXVolume);

            LanguageButton?.RegisterClickEvent(SwitchLanguage);

            VSyncButton?.RegisterClickEvent(SwitchVSync);

            CameraShakeButton?.RegisterClickEvent(SwitchCameraShake);
            VibrationButton?.RegisterClickEvent(SwitchVibration);
            TutorialButton?.RegisterClickEvent(SwitchTutorial);
            DamageTextButton?.RegisterClickEvent(SwitchDamageText);
            StateEffectTextButton?.RegisterClickEvent(SwitchStateEffectText);
            MonsterGaugeButton?.RegisterClickEvent(SwitchMonsterGauge);
            MonsterGaugeTextButton?.RegisterClickEvent(SwitchMonsterGaugeText);
            ItemOptionRangeButton?.RegisterClickEvent(SwitchItemOptionRange);
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent.Register(GlobalEventType.GAME_LANGUAGE_CHANGED, RefreshOptions);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent.Unregister(GlobalEventType.GAME_LANGUAGE_CHANGED, RefreshOptions);
        }

        public override void Open()
        {
            base.Open();

            RefreshOptions();
        }

        /// <summary>
        /// Numbers the option buttons again and moves gamepad focus to the first one. The pause
        /// menu moves it to its own buttons after this, while its option group is hidden.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            if (Indexers != null)
            {
                for (int i = 0; i < Indexers.Length; i++)
                {
                    Indexers[i]?.SetupIndex();
                }
            }

            UIManager.Instance?.PopupManager?.SelectController?.RefreshOpen(OPTION_DEFAULT_SELECT_INDEX, PointerEvents);
        }

        /// <summary>
        /// The changed settings are written to disk when the panel closes.
        /// </summary>
        public override void OnClose(bool result)
        {
            base.OnClose(result);

            PlayerPrefs.Save();
        }

        // --- [ Audio ] ---

        public void StepMasterVolume()
        {
            Setting.Audio.MasterVolume = StepVolume(Setting.Audio.MasterVolume);
            RefreshOptions();
        }

        public void StepMusicVolume()
        {
            Setting.Audio.MusicVolume = StepVolume(Setting.Audio.MusicVolume);
            RefreshOptions();
        }

        public void StepAmbienceVolume()
        {
            Setting.Audio.AmbienceVolume = StepVolume(Setting.Audio.AmbienceVolume);
            RefreshOptions();
        }

        public void StepSFXVolume()
        {
            Setting.Audio.SFXVolume = StepVolume(Setting.Audio.SFXVolume);
            RefreshOptions();
        }

        /// <summary>
        /// One step up, on the 10% marks: 0.35 gives 0.4, and 1 wraps to 0.
        /// </summary>
        private static float StepVolume(float volume)
        {
            if (volume >= 1f - VOLUME_STEP * 0.5f)
            {
                return 0f;
            }

            float steps = Mathf.Floor(volume / VOLUME_STEP + 0.5f) + 1f;
            return Mathf.Clamp01(steps * VOLUME_STEP);
        }

        // --- [ Language / Video ] ---

        /// <summary>
        /// The language change redraws every localized text, this panel's among them.
        /// </summary>
        public void SwitchLanguage()
        {
            Setting.Language.SwitchLanguage();
        }

        public void SwitchVSync()
        {
            Setting.Video.SwitchVSync();
            RefreshOptions();
        }

        // --- [ Play ] ---

        public void SwitchCameraShake()
        {
            Setting.Play.CameraShake = !Setting.Play.CameraShake;
            RefreshOptions();
        }

        public void SwitchVibration()
        {
            Setting.Play.Vibration = !Setting.Play.Vibration;
            RefreshOptions();
        }

        public void SwitchTutorial()
        {
            Setting.Play.UseTutorial = !Setting.Play.UseTutorial;
            RefreshOptions();
        }

        public void SwitchDamageText()
        {
            Setting.Play.UseDamageText = !Setting.Play.UseDamageText;
            RefreshOptions();
        }

        public void SwitchStateEffectText()
        {
            Setting.Play.UseStateEffectText = !Setting.Play.UseStateEffectText;
            RefreshOptions();
        }

        public void SwitchMonsterGauge()
        {
            Setting.Play.UseMonsterGauge = !Setting.Play.UseMonsterGauge;
            RefreshOptions();
        }

        public void SwitchMonsterGaugeText()
        {
            Setting.Play.ShowMonsterLifeText = !Setting.Play.ShowMonsterLifeText;
            RefreshOptions();
        }

        public void SwitchItemOptionRange()
        {
            Setting.Play.ShowItemOptionRange = !Setting.Play.ShowItemOptionRange;
            RefreshOptions();
        }

        // --- [ Text ] ---

        /// <summary>
        /// Writes every option's name and current value into its button.
        /// </summary>
        public void RefreshOptions()
        {
            SetVolumeText(MasterVolumeButton, "Option_MasterVolume", Setting.Audio.MasterVolume);
            SetVolumeText(MusicVolumeButton, "Option_MusicVolume", Setting.Audio.MusicVolume);
            SetVolumeText(AmbienceVolumeButton, "Option_AmbienceVolume", Setting.Audio.AmbienceVolume);
            SetVolumeText(SFXVolumeButton, "Option_SoundVolume", Setting.Audio.SFXVolume);

            SetOptionText(LanguageButton, "Option_Language", GetLanguageString(Setting.Language.Name));

            SetSwitchText(VSyncButton, "Option_VSync", Setting.Video.UseVSync);

            SetSwitchText(CameraShakeButton, "Option_CameraShake", Setting.Play.CameraShake);
            SetSwitchText(VibrationButton, "Option_Vibration", Setting.Play.Vibration);
            SetSwitchText(TutorialButton, "Option_Tutorial", Setting.Play.UseTutorial);
            SetSwitchText(DamageTextButton, "Option_DamageText", Setting.Play.UseDamageText);
            SetSwitchText(StateEffectTextButton, "Option_StateEffectText", Setting.Play.UseStateEffectText);
            SetSwitchText(MonsterGaugeButton, "Option_MonsterGauge", Setting.Play.UseMonsterGauge);
            SetSwitchText(MonsterGaugeTextButton, "Option_MonsterGaugeText", Setting.Play.ShowMonsterLifeText);
            SetSwitchText(ItemOptionRangeButton, "Option_ItemOptionRange", Setting.Play.ShowItemOptionRange);
        }

        private static void SetVolumeText(TSUIPointerEventButton button, string nameKey, float volume)
        {
            SetOptionText(button, nameKey, volume.GetPercentString());
        }

        private static void SetSwitchText(TSUIPointerEventButton button, string nameKey, bool isOn)
        {
            SetOptionText(button, nameKey, isOn ? "On" : "Off");
        }

        /// <summary>
        /// For example "Master Volume : 80%".
        /// </summary>
        private static void SetOptionText(TSUIPointerEventButton button, string nameKey, string value)
        {
            if (button != null && button.NameText != null)
            {
                button.NameText.SetText(StringGetter.GetString(nameKey) + " : " + value);
            }
        }

        /// <summary>
        /// Each language is written in itself.
        /// </summary>
        private static string GetLanguageString(LanguageNames languageName)
        {
            switch (languageName)
            {
                case LanguageNames.Korean:
                    return "한국어";
                case LanguageNames.English:
                    return "English";
            }
            return languageName.ToString();
        }
    }
}
