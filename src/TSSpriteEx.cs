/*
 * Builds sprite asset names for the UI by joining a fixed prefix, and sometimes a suffix, with the
 * lowercased name of an enum value or data field, mostly through extension methods on the game's
 * name enums. Most methods share one static StringBuilder: each clears it, appends, and returns
 * ToString, so a call depends on no earlier call but two calls must not run at the same time. Some
 * methods look up cloned data through JsonDataManager and check it with DataValidator before
 * choosing a name. The input methods pick a prefix from the Rewired controller type, strip spaces
 * from key names, and two of them wrap the result in a "<sprite name=...>" rich-text tag.
 */
using System.Text;
using Rewired;
using ObmeRix.Data;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public static class TSSpriteEx
    {
        /// <summary>
        /// Character card sprite name, the prefix plus the key's lowercase string; a key whose
        /// lowercase string is "abc" gives "ui_character_card_abc".
        /// </summary>
        public static string GetSpriteName(this CharacterNames key)
        {
            // Clearing comes first because the builder is shared; without it the text left by the
            // previous call would sit in front of this result.
            _stringBuilder.Clear();
            _stringBuilder.Append(CHARACTER_CARD_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        // 아이템 등급 박스, ui_inventory_item_text_box
        public static string GetGradeBoxName(this GradeNames key)
        {
            // The grade's lowercase string is the only part that varies, so every GradeNames value
            // maps to one sprite name under this prefix.
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_inventory_item_text_box_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        // 장비 등급 컬러 배경, ui_item_equipment_grade_blue
        public static string GetItemSlotGradeName(this GradeNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_item_equipment_grade_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        // 유물 인포팝업 등급 배경, ui_relic_info_popup_panel_blue
        public static string GetRelicItemSlotGradeName(this GradeNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_relic_info_popup_panel_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        // 아이템 디자인 프레임, ui_item_design_frame_blue
        public static string GetGradeDesignFrameName(this GradeNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_item_design_frame_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Resolves the enum through a cloned item data lookup and hands off to the ItemData
        /// overload, so the name depends on the item's type and grades, not only on its enum name.
        /// </summary>
        public static string GetSpriteName(this ItemNames key)
        {
            ItemData data = JsonDataManager.FindItemDataClone(key);
            return data.GetSpriteName();
        }

        #region /* 아이템 */

        /// <summary>
        /// Chooses one of three name patterns by item type. Equipment with the Legendary grade uses
        /// the runeword idle format, Prayers items use the synergy icon prefix, and everything
        /// else, including equipment without Legendary, uses the inventory image prefix. Data that
        /// fails validation returns an empty string before the builder is touched.
        /// </summary>
        public static string GetSpriteName(this ItemData data)
        {
            if (DataValidator.IsValid(data) == false)
            {
                return string.Empty;
            }

            _stringBuilder.Clear();

            // 전설 아이템
            if (data.Type == ItemTypes.Equipment)
            {
                if (data.ContainsGrade(GradeNames.Legendary))
                {
                    string itemName = data.Name.ToLowerString();

                    // AppendFormat fills the {0} slot, so an item name lowering to "abc" gives
                    // "ui_item_runewords_abc_idle".
                    _stringBuilder.AppendFormat(
                        LEGENDARY_ITEM_IDLE_FORMAT,
                        itemName);
                    return _stringBuilder.ToString();
                }
            }
            // 유물 아이템
            else if (data.Type == ItemTypes.Prayers)
            {
                _stringBuilder.Clear();
                _stringBuilder.Append(RELIC_SYNERGY_FORMAT);
                _stringBuilder.Append(data.Name.ToLowerString());
                return _stringBuilder.ToString();
            }

            // 일반 아이템
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(data.Name.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Paired with GetDetailsLoopName: both use the same runeword prefix and key and differ
        /// only in the "_info_start" and "_info_idle" suffixes, e.g.
        /// "ui_item_runewords_abc_info_start" and "ui_item_runewords_abc_info_idle".
        /// </summary>
        public static string GetDetailsStartName(this ItemNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_item_runewords_");
            _stringBuilder.Append(key.ToLowerString());
            _stringBuilder.Append("_info_start");
            return _stringBuilder.ToString();
        }

        public static string GetDetailsLoopName(this ItemNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_item_runewords_");
            _stringBuilder.Append(key.ToLowerString());
            _stringBuilder.Append("_info_idle");
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Runeword design image, built straight from the enum key without any data lookup, unlike
        /// GetSpriteName on ItemNames.
        /// </summary>
        public static string GetSpriteDesignName(this ItemNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_runeword_design_image_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 소모품 */

        /// <summary>
        /// Essences, potions, runes, relics, recipes, elixirs, food and soul gems all share the
        /// inventory image prefix, so values from different enums that lower to the same text
        /// resolve to the same sprite name.
        /// </summary>
        public static string GetSpriteName(this EssenceNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this PotionNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this RuneNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Rune image for the book view, using a separate prefix from the inventory image of the
        /// same rune.
        /// </summary>
        public static string GetBookContentsRuneSpriteName(this RuneNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_item_book_image_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 유물 */

        public static string GetSpriteName(this RelicNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Synergy icons use the same prefix as the Prayers branch of the ItemData overload, so a
        /// prayers item and a synergy with the same lowercase name share one sprite.
        /// </summary>
        public static string GetSpriteName(this RelicSynergyNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(RELIC_SYNERGY_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 제작 */

        public static string GetSpriteName(this RecipeNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 비약 */

        public static string GetSpriteName(this ElixirNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 식재료 */

        public static string GetSpriteName(this FoodNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this SoulGemNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append(INVENTORY_ITEM_FORMAT);
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 종교 */

        /// <summary>
        /// A prayers entry has no sprite of its own: its cloned data is looked up and its Synergy
        /// field is passed to the GetSpriteName overload matching that field's type.
        /// </summary>
        public static string GetSpriteName(this PrayersNames key)
        {
            return GetSpriteName(JsonDataManager.FindPrayersDataClone(key).Synergy);
        }

        #endregion

        #region /* 스테이지 */

        /// <summary>
        /// The world map icon methods fill the {0} slot of a constant with string.Format instead of
        /// using the shared builder; a key lowering to "abc" gives "ui_worldmap_icon_abc_lock".
        /// </summary>
        public static string GetLockSpriteName(this MapIconTypes key)
        {
            return string.Format(WORLDMAP_LOCK_ICON_FORMAT, key.ToLowerString());
        }

        public static string GetUnlockSpriteName(this MapIconTypes key)
        {
            return string.Format(WORLDMAP_UNLOCK_ICON_FORMAT, key.ToLowerString());
        }

        public static string GetOverLockSpriteName(this MapIconTypes key)
        {
            return string.Format(WORLDMAP_LOCK_MOUSEOVER_ICON_FORMAT, key.ToLowerString());
        }

        /// <summary>
        /// Mouse-over variant for the unlocked state, e.g. "ui_worldmap_icon_abc_unlock_mouseover".
        /// </summary>
        public static string GetOverUnlockSpriteName(this MapIconTypes key)
        {
            return string.Format(
                WORLDMAP_UNLOCK_MOUSEOVER_ICON_FORMAT,
                key.ToLowerString());
        }

        public static string GetSpriteFrameName(this MapIconTypes key)
        {
            return string.Format(WORLDMAP_FRAME_ICON_FORMAT, key.ToLowerString());
        }

        #endregion

        #region /* NPC */

        /// <summary>
        /// None maps to a fixed dummy portrait instead of being built from its enum string.
        /// </summary>
        public static string GetPortraitSpriteName(this NPCNames key)
        {
            if (key == NPCNames.None)
            {
                return "npc_portrait_dummy";
            }

            _stringBuilder.Clear();
            _stringBuilder.Append("npc_portrait_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// None gets no special case here, so it is built from its enum string like any other
        /// value.
        /// </summary>
        public static string GetUnlockPortraitSpriteName(this NPCNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("npc_portrait_");
            _stringBuilder.Append(key.ToLowerString());
            _stringBuilder.Append("_unlock");
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Area background for the world map, keyed by area rather than by NPC.
        /// </summary>
        public static string GetSpriteBackgroundName(this AreaNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_worldmap_area_background_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion /* NPC */

        #region /* 게임 속성, 원소 */

        /// <summary>
        /// Background colour tile for an element in the skill info box; GetSpriteName on
        /// GameElements gives the matching icon under a different prefix.
        /// </summary>
        public static string GetSpriteBackgroundName(this GameElements key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_info_box_element_color_bg_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this GameElements key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_info_box_element_icon_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 스킬 */

        /// <summary>
        /// Replace removes every "mon_" in the lowercase skill name, wherever it appears, not only
        /// at the start; "mon_abc" gives "ui_elite_attribute_abc".
        /// </summary>
        public static string GetEliteSpriteName(this SkillNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_elite_attribute_");
            var name = key.ToLowerString().Replace("mon_", "");
            _stringBuilder.Append(name);
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// The icon comes from the skill data's IconSkillName, not from the key, so several skills
        /// can point at one icon. If the lookup fails validation, only the bare prefix
        /// "ui_skill_icon_" is returned.
        /// </summary>
        public static string GetSpriteName(this SkillNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_icon_");
            var data = JsonDataManager.FindSkillDataClone(key);
            if (DataValidator.IsValid(data))
            {
                _stringBuilder.Append(data.IconSkillName.ToLowerString());
                return _stringBuilder.ToString();
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Fixed placeholder icons for three use types; any other use type gives an empty string.
        /// </summary>
        public static string GetSpriteName(this SkillUseTypes key)
        {
            switch (key)
            {
                case SkillUseTypes.Active:
                    return "ui_skill_icon_active_dummy";

                case SkillUseTypes.Passive:
                    return "ui_skill_icon_passive_dummy";

                case SkillUseTypes.SelectPassive:
                    return "ui_skill_icon_selectpassive_dummy";
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike GetSpriteName on SkillNames, this appends the key itself plus "_max", and the
        /// looked-up data only serves as an existence check; an invalid lookup gives
        /// "ui_skill_icon_".
        /// </summary>
        public static string GetMaxSpriteName(this SkillNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_icon_");
            var data = JsonDataManager.FindSkillDataClone(key);
            if (DataValidator.IsValid(data) == true)
            {
                _stringBuilder.Append(key.ToLowerString());
                _stringBuilder.Append("_max");
                return _stringBuilder.ToString();
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the first entry of the skill's Conditions when it differs from the skill itself.
        /// If it is the skill itself, an error is logged and None is returned, and invalid data
        /// also gives None. Valid data must have at least one condition, since index 0 is read
        /// directly.
        /// </summary>
        private static SkillNames GetConnectSkill(SkillNames skillName)
        {
            SkillData skill = JsonDataManager.FindSkillDataClone(skillName);
            if (DataValidator.IsValid(skill) == true)
            {
                if (skillName != skill.Conditions[0])
                {
                    return skill.Conditions[0];
                }

                Log.Error(
                    "기술 데이터의 조건이 자기자신입니다. {0}",
                   skillName.ToLogString());
            }

            return SkillNames.None;
        }

        /// <summary>
        /// Instant, Active and SelectActive all collapse to the active background, while Passive
        /// and SelectPassive keep their own names; any other value leaves only the prefix.
        /// </summary>
        public static string GetSkillBackgroundSpriteName(this SkillUseTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_tree_tile_background_");
            switch (key)
            {
                case SkillUseTypes.Instant:
                case SkillUseTypes.Active:
                case SkillUseTypes.SelectActive:
                    _stringBuilder.Append(SkillUseTypes.Active.ToLowerString());
                    break;

                case SkillUseTypes.Passive:
                case SkillUseTypes.SelectPassive:
                    _stringBuilder.Append(key.ToLowerString());
                    break;
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Same use type mapping as the tile background, under the fill prefix, so background and
        /// fill always resolve to the same variant.
        /// </summary>
        public static string GetSkillFillSpriteName(this SkillUseTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_tree_tile_fill_");
            switch (key)
            {
                case SkillUseTypes.Instant:
                case SkillUseTypes.Active:
                case SkillUseTypes.SelectActive:
                    _stringBuilder.Append(SkillUseTypes.Active.ToLowerString());
                    break;

                case SkillUseTypes.Passive:
                case SkillUseTypes.SelectPassive:
                    _stringBuilder.Append(key.ToLowerString());
                    break;
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Differs from the background and fill mapping: SelectPassive collapses to passive, and
        /// only four values are handled, so any other value, Instant included, gives the bare
        /// prefix.
        /// </summary>
        public static string GetSkillTileLockSpriteName(this SkillUseTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_skill_tree_tile_lock_");
            switch (key)
            {
                case SkillUseTypes.Active:
                case SkillUseTypes.SelectActive:
                    _stringBuilder.Append(SkillUseTypes.Active.ToLowerString());
                    break;

                case SkillUseTypes.Passive:
                case SkillUseTypes.SelectPassive:
                    _stringBuilder.Append(SkillUseTypes.Passive.ToLowerString());
                    break;
            }

            return _stringBuilder.ToString();
        }

        #endregion

        #region /* 장비 */

        /// <summary>
        /// Each sub-category maps to its "1" item and reuses the full item lookup, so the result
        /// follows that item's type and grade rules. Sub-categories not listed return null, not the
        /// empty string used elsewhere in this class.
        /// </summary>
        public static string GetDefaultItemSpirteName(this ItemSubCategories key)
        {
            switch (key)
            {
                case ItemSubCategories.OneHandedSword:
                    return GetSpriteName(ItemNames.OneHandedSword1);

                case ItemSubCategories.TwoHandedSword:
                    return GetSpriteName(ItemNames.TwoHandedSword1);

                case ItemSubCategories.OneHandedAxe:
                    return GetSpriteName(ItemNames.OneHandedAxe1);

                case ItemSubCategories.TwoHandedAxe:
                    return GetSpriteName(ItemNames.TwoHandedAxe1);

                case ItemSubCategories.Blunt:
                    return GetSpriteName(ItemNames.Blunt1);

                case ItemSubCategories.Knife:
                    return GetSpriteName(ItemNames.Knife1);

                case ItemSubCategories.Talisman:
                    return GetSpriteName(ItemNames.Talisman1);

                case ItemSubCategories.Helmet:
                    return GetSpriteName(ItemNames.Helmet1);

                case ItemSubCategories.Armor:
                    return GetSpriteName(ItemNames.Armor1);

                case ItemSubCategories.Gloves:
                    return GetSpriteName(ItemNames.Gloves1);

                case ItemSubCategories.Belt:
                    return GetSpriteName(ItemNames.Belt1);

                case ItemSubCategories.Boots:
                    return GetSpriteName(ItemNames.Boots1);

                case ItemSubCategories.Amulet:
                    return GetSpriteName(ItemNames.Amulet1);

                case ItemSubCategories.Ring:
                    return GetSpriteName(ItemNames.Ring1);
            }

            return null;
        }

        /// <summary>
        /// Gamble image names: the off-hand slot uses "orb", both ring slots share "ring", and
        /// every other slot uses its own lowercase name.
        /// </summary>
        public static string GetSpirteName(this EquipmentSlotTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_store_gamble_item_image_");
            switch (key)
            {
                case EquipmentSlotTypes.OffHand:
                    _stringBuilder.Append("orb");
                    break;

                case EquipmentSlotTypes.Ring1:
                case EquipmentSlotTypes.Ring2:
                    _stringBuilder.Append("ring");
                    break;

                default:
                    _stringBuilder.Append(key.ToLowerString());
                    break;
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Craft symbol names merge the two ring slots into "ring" like the gamble image, but the
        /// off-hand slot keeps its own name here.
        /// </summary>
        public static string GetTypeSpirteName(this EquipmentSlotTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_blacksmith_craft_item_symbol_");
            if (key == EquipmentSlotTypes.Ring1 || key == EquipmentSlotTypes.Ring2)
            {
                _stringBuilder.Append("ring");
            }
            else
            {
                _stringBuilder.Append(key.ToLowerString());
            }

            return _stringBuilder.ToString();
        }

        #endregion /* 장비 */

        #region /* 액션 */

        // 아이템 스탯 보조 아이콘, ui_inventory_item_text_box_mini_icon_ignorehitdown
        public static string GetStatMiniIconName(this StatNames key)
        {
            // Stat mini icons are keyed directly by the stat's lowercase string under the item
            // text box prefix.
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_inventory_item_text_box_mini_icon_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        // 액션별 조이스틱
        public static string GetInputStickSpriteName(ActionNames actionName)
        {
            // Plain static method, not an extension. UI directional moves map to the d-pad,
            // movement axes and the first cursor axes to the left stick, and the second cursor
            // axes and Comparison to the right stick; any other action gives an empty string.
            switch (actionName)
            {
                case ActionNames.UIMoveUp:
                case ActionNames.UIMoveDown:
                case ActionNames.UIMoveLeft:
                case ActionNames.UIMoveRight:
                    return "ui_joystick_d-pad";

                case ActionNames.MoveHorizontal:
                case ActionNames.MoveVertical:
                case ActionNames.UICursorHorizontal:
                case ActionNames.UICursorVertical:
                    return "ui_joystick_leftstick";

                case ActionNames.UICursorHorizontal2:
                case ActionNames.UICursorVertical2:
                case ActionNames.Comparison:
                    return "ui_joystick_rightstick";

                default:
                    return string.Empty;
            }
        }

        #endregion /* 액션 */

        /// <summary>
        /// The prefix comes from the Rewired controller type, and any type other than mouse,
        /// keyboard or joystick returns empty. Spaces in the key are removed before the whole name
        /// goes through ToLowerString, so Keyboard with "Left Shift" appends "LeftShift" after
        /// "ui_input_keyboard_".
        /// </summary>
        public static string GetInputSpriteName(ControllerType controllerType, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            // Cleared only after the empty key check, so an empty or null key returns without
            // touching the builder.
            _stringBuilder.Clear();
            switch (controllerType)
            {
                case ControllerType.Mouse:
                    _stringBuilder.Append("ui_input_mouse_button_");
                    break;

                case ControllerType.Keyboard:
                    _stringBuilder.Append("ui_input_keyboard_");
                    break;

                case ControllerType.Joystick:
                    _stringBuilder.Append("ui_input_joystick_");
                    break;

                default:
                    return string.Empty;
            }

            // 입력 키 표시 규칙 수정.
            key = key.Replace(" ", "");
            _stringBuilder.Append(key);

            return _stringBuilder.ToString().ToLowerString();
        }

        // 입력 매핑 시 사용.
        public static string GetInputMouseSpriteName(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            // Matching uses case-sensitive substring tests in this order, so a key containing both
            // "Use" and "Discard" becomes "mouse1". For example, "UseItem" gives
            // "ui_input_mouse_button_mouse1" and "UISubmitClick" gives
            // "ui_input_mouse_button_mouse0". Keys matching neither group pass through with spaces
            // removed.
            if (key.Contains("Equip") ||
                key.Contains("Use") ||
                key.Contains("ResetSkill"))
            {
                key = "mouse1";
            }
            else if (key.Contains("Discard") ||
                key.Contains("UISubmitClick"))
            {
                key = "mouse0";
            }

            // 입력 키 표시 규칙 수정.
            key = key.Replace(" ", "");

            _stringBuilder.Clear();
            _stringBuilder.Append("ui_input_mouse_button_");
            // Uses ToLower, not ToLowerString, and lowercases only the key, since the prefix is
            // already lowercase.
            _stringBuilder.Append(key.ToLower());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Layout is prefix, button type, underscore, state, e.g. type "abc" in state "on" gives
        /// "ui_button_abc_on".
        /// </summary>
        public static string GetSpriteButtonName(this ButtonTypes key, ButtonIconStates state)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_button_");
            _stringBuilder.Append(key.ToLowerString() + "_");
            _stringBuilder.Append(state.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Same layout as the ButtonTypes overload, keyed by UI button name and toggle state.
        /// </summary>
        public static string GetSpriteButtonName(this UIButtonNames key, ToggleButtonStates state)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_button_");

            _stringBuilder.Append(key.ToLowerString() + "_");
            _stringBuilder.Append(state.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Large inventory bag tab panel, one sprite per tab state.
        /// </summary>
        public static string GetSpriteInvenLargeTab(this TabStates key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_inventory_bag_tab_large_panel_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// World area icons, minimap objects and interaction use types all share the
        /// "ui_worldmap_icon_" prefix, as do the MapIconTypes formats, so values with equal
        /// lowercase names resolve to the same sprite.
        /// </summary>
        public static string GetSpriteName(this UIWorldAreaIconNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_worldmap_icon_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this MinimapObjectNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_worldmap_icon_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        public static string GetSpriteName(this InteractionObjectUseTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_worldmap_icon_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Selection frame sprite keyed by frame type.
        /// </summary>
        public static string GetSpriteName(this UISelectFrameTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_select_frame_");
            _stringBuilder.Append(key.ToLowerString());
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Currency icon keyed by currency name.
        /// </summary>
        public static string GetSpriteName(this CurrencyNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("ui_currency_");
            _stringBuilder.Append(key.ToLowerString());

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// The name holds the synergy's number of activation thresholds and then the current tier
        /// suffix. For example, ActivatingCounts {2, 4} with three matching relics gives
        /// "ui_relic_synergy_icon_panel_2_activating1", and Append on the int writes its decimal
        /// digits.
        /// </summary>
        public static string GetSpritePanelName(this RelicSynergyNames key, UIModeTypes mode, RelicNames ignoreRelicName = RelicNames.None)
        {
            RelicSynergyData synergy = JsonDataManager.FindRelicSynergyDataClone(key);
            if (DataValidator.IsValid(synergy) == true)
            {
                _stringBuilder.Clear();
                _stringBuilder.Append("ui_relic_synergy_icon_panel_");
                _stringBuilder.Append(synergy.ActivatingCounts.Length);
                _stringBuilder.Append(GetSpriteFillamount(key, mode, synergy.ActivatingCounts, ignoreRelicName));
            }

            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Counts the selected character's relics in this synergy, leaving out ignoreRelicName, and
        /// Preview mode adds one. Thresholds are scanned from the last down, and the first one met
        /// gives a 1-based tier. With {2, 4} and a count of 3: index 1 needs 4, which fails, and
        /// index 0 needs 2, which passes, giving "_activating1"; in Preview the count becomes 4 and
        /// gives "_activating2". No selected character, or no threshold met, gives an empty string.
        /// </summary>
        private static string GetSpriteFillamount(RelicSynergyNames name, UIModeTypes mode, int[] activatingCounts, RelicNames ignoreRelicName = RelicNames.None)
        {
            var selectedCharacter = GameApp.GetSelectedCharacter();
            if (selectedCharacter != null)
            {
                int count = selectedCharacter.Relic.FindRelicSynergyCount(name, ignoreRelicName);
                if (mode == UIModeTypes.Preview)
                {
                    count++;
                }

                for (int i = activatingCounts.Length - 1; i >= 0; --i)
                {
                    if (activatingCounts[i] <= count)
                    {
                        return "_activating" + (i + 1);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks up the current binding of the action through the TSInputManager singleton, strips
        /// spaces, and wraps the result in a sprite tag for the current controller type. Mouse
        /// shares the keyboard prefix here, unlike GetInputSpriteName, so a binding "Space" gives
        /// "&lt;sprite name=ui_input_keyboard_space&gt;".
        /// </summary>
        public static string ConvertSpriteString(this ActionNames actionName)
        {
            if (actionName == ActionNames.None)
            {
                return string.Empty;
            }

            string keyNames = Singleton<TSInputManager>.Instance.GetKey(actionName);
            if (string.IsNullOrEmpty(keyNames))
            {
                return string.Empty;
            }

            // 입력 키 표시 규칙 수정.
            keyNames = keyNames.Replace(" ", "");

            ControllerType controllerType = Singleton<TSInputManager>.Instance.CurrentControllerType;
            switch (controllerType)
            {
                case ControllerType.Mouse:
                case ControllerType.Keyboard:
                    return "<sprite name=ui_input_keyboard_" + keyNames.ToLower() + ">";

                case ControllerType.Joystick:
                    return "<sprite name=ui_input_joystick_" + keyNames.ToLower() + ">";
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts controllerType verbatim and lowercases only keyName, which must not be null,
        /// since ToLower is called on it; ("A", "joystick") gives "&lt;sprite
        /// name=ui_input_joystick_a&gt;".
        /// </summary>
        public static string ConvertSpriteString(
            this string keyName, string controllerType)
        {
            return "<sprite name=ui_input_" + controllerType + "_" + keyName.ToLower() + ">";
        }

        /// <summary>
        /// Shared by most methods in this class. Each call clears it before appending and returns a
        /// new string from ToString, so returned values never change afterwards, but calls running
        /// at the same time on different threads would mix their text.
        /// </summary>
        private static readonly StringBuilder _stringBuilder = new();

        #region /* 공용 */

        private const string CHARACTER_CARD_FORMAT = "ui_character_card_";

        /// <summary>
        /// The only one of these constants with a {0} slot; it is filled with AppendFormat, while
        /// the other three are plain prefixes passed to Append.
        /// </summary>
        private const string LEGENDARY_ITEM_IDLE_FORMAT = "ui_item_runewords_{0}_idle";
        private const string RELIC_SYNERGY_FORMAT = "ui_synergy_icon_";
        private const string INVENTORY_ITEM_FORMAT = "ui_item_inven_image_";

        #endregion /* 공용 */

        #region /* 스테이지 */

        /// <summary>
        /// Each world map format has a {0} slot for the lowercase icon type and is filled with
        /// string.Format.
        /// </summary>
        private const string WORLDMAP_LOCK_ICON_FORMAT = "ui_worldmap_icon_{0}_lock";
        private const string WORLDMAP_UNLOCK_ICON_FORMAT = "ui_worldmap_icon_{0}_unlock";
        private const string WORLDMAP_LOCK_MOUSEOVER_ICON_FORMAT = "ui_worldmap_icon_{0}_lock_mouseover";
        private const string WORLDMAP_UNLOCK_MOUSEOVER_ICON_FORMAT = "ui_worldmap_icon_{0}_unlock_mouseover";
        private const string WORLDMAP_FRAME_ICON_FORMAT = "ui_worldmap_icon_{0}_frame";

        #endregion /* 스테이지 */
    }
}
