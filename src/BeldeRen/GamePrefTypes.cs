namespace BeldeRen
{
    /// <summary>
    /// Keys of GamePrefs. The stored key is the game prefix followed by the member name, so a
    /// renamed member no longer finds its saved value.
    /// </summary>
    public enum GamePrefTypes
    {
        EARLY_ACCESS_ENTER_NOTICE,

        LOG_LEVEL_ERROR,
        LOG_LEVEL_WARNING,
        LOG_LEVEL_INFO,
        LOG_LEVEL_PROCESS,

        VISIBLE_CAMERA_COLLISION_CULLING_MASK,

        // Setting (ObmeRix.Setting)
        AUDIO_MASTER_VOLUME,
        AUDIO_MUSIC_VOLUME,
        AUDIO_AMBIENCE_VOLUME,
        AUDIO_SFX_VOLUME,
        AUDIO_MUTE_MUSIC,
        AUDIO_MUTE_SFX,

        LANGUAGE,

        VIDEO_VSYNC,

        PLAY_CAMERA_SHAKE,
        PLAY_VIBRATION,
        PLAY_USE_TUTORIAL,
        PLAY_USE_DAMAGE_TEXT,
        PLAY_USE_STATE_EFFECT_TEXT,
        PLAY_USE_MONSTER_GAUGE,
        PLAY_SHOW_MONSTER_LIFE_TEXT,
        PLAY_SHOW_ITEM_OPTION_RANGE,
        PLAY_SHOW_INVULNERABLE_RENDERER,
        PLAY_SHOW_MONSTER_ATTACK_COOLDOWN,
    }
}
