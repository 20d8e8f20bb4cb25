namespace ObmeRix
{
    /// <summary>
    /// Log categories. A tagged BeldeRen.Log call prints only when LogSettingAsset has the tag
    /// switched on; the order follows the groups of the developer log panel.
    /// </summary>
    public enum LogTags
    {
        // Character
        Character,
        CharacterSpawn,
        Ability,
        Detect,
        Physics,
        ForceVelocity,
        Blink,

        // Battle
        Battle,
        Attack,
        Damage,
        Skill,
        Passive,
        PassiveTrigger,
        Buff,
        State,
        Projectile,
        Stat,
        Vital,
        BattleResource,

        // AI
        AI_Action,
        AI_Decision,
        AI_Transition,

        // Data
        Data,
        JsonData,
        ScriptableData,
        GameData,
        GamePref,
        Resource,

        // Interaction
        AreaEvent,
        Interaciton,
        NPC,
        DropObject,

        // Map object
        Portal,

        // Renderer
        Animation,
        Renderer,
        Effect,

        // Setting
        Audio,
        Camera,
        Global,
        Input,
        Cursor,

        // Inventory
        Item,
        ItemDrop,
        ItemEquip,
        ItemOption,
        Currency,
        Weapon,
        Relic,
        Prayers,
        Potion,
        Elixir,
        Food,
        Essence,
        SoulGem,
        Recipe,
        Sell,

        // Quest
        Quest,
        QuestCondition,

        // Stage
        Tile,
        Stage,

        // Timeline
        Timeline,

        // UI
        UI,
        UI_Gauge,
        UI_Popup,
        UI_Details,
        UI_Inventory,
        UI_Skill,
        UI_SelectEvent,
        TradePopup_DataFlow,
        TradePopup_SearchSlot,
        BookOfRunes,
        HUDCharacter,
        PromotionPopup,
        WorldMapPopup_Input,
        WorldMapPopup_Data,
        InventoryPopup_DataFlow,
        InventoryPopup_Search,
        InventoryPopup_Equip,
        InventoryPopup_Relic,

        // String
        String,
        Setting,

        // Develop
        Develop,
    }
}
