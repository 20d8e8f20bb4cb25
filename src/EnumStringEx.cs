/*
 * Turns game enums, and a few plain strings, into log text, with each category tagged by one color
 * index from the companion partial file. Most name overloads share one path: when
 * ScriptableDataManager.CheckLogWithLoadString is true they look up display text through
 * StringGetter and fall back to the enum's own name if that lookup is null or empty; otherwise
 * they use the enum name directly. Type and category enums skip the lookup and always print their
 * names. Several overloads handle a None value specially, either as disabled text or as a bare
 * uncolored name, and the grade overload bypasses GetColorString entirely.
 */
namespace ObmeRix
{
	public static partial class EnumStringEx
	{
		// Stat
		public static string ToLogString(this StatNames content)
		{
			// The flag is checked on every call, so the choice between looked-up text and the enum
			// identifier is made per value rather than once.
			if (Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				// Null and empty lookups are treated alike, so a stat without a display entry
				// still logs as its enum identifier instead of as blank text.
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(STAT_COLOR_INDEX, content.ToString());
				}

				return GetColorString(STAT_COLOR_INDEX, contentString);
			}

			return GetColorString(STAT_COLOR_INDEX, content.ToString());
		}

		// Buff
		public static string ToLogString(this BuffNames content)
		{
			if (Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				// Unlike the stat path, this branch takes the enum name rather than a StringGetter
				// lookup, so it produces the same text as the flag-off path for every value except
				// None.
				string contentString = content.ToString();
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(BUFF_COLOR_INDEX, content.ToString());
				}

				return GetColorString(BUFF_COLOR_INDEX, contentString);
			}

			// Reached only with the flag off, so None is rendered by ToDisableString here but
			// colored as an ordinary buff when the flag is on.
			if (content == BuffNames.None)
			{
				return BeldeRen.ColorStringEx.ToDisableString(content);
			}

			return GetColorString(BUFF_COLOR_INDEX, content.ToString());
		}

		/// <summary>
		/// Buff types print their enum names under the buff color, with no lookup and no flag
		/// check.
		/// </summary>
		public static string ToLogString(this BuffTypes content)
		{
			return GetColorString(BUFF_COLOR_INDEX, content.ToString());
		}

		/// <summary>
		/// State effects are grouped under the buff color as well and always print their enum
		/// names.
		/// </summary>
		public static string ToLogString(this StateEffects content)
		{
			return GetColorString(BUFF_COLOR_INDEX, content.ToString());
		}

		// Character
		public static string ToLogString(this CharacterNames content)
		{
			// Character names, classes and styles, and NPC names further down, all share
			// CHARACTER_COLOR_INDEX, so they appear in one color regardless of kind.
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
				}

				return GetColorString(CHARACTER_COLOR_INDEX, contentString);
			}

			return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this CharacterClasses content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
				}

				return GetColorString(CHARACTER_COLOR_INDEX, contentString);
			}

			return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this CharacterStyles content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
				}

				return GetColorString(CHARACTER_COLOR_INDEX, contentString);
			}

			return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
		}

		// NPC
		public static string ToLogString(this NPCNames content)
		{
			// None returns before the flag check as the bare enum name, with no color index and
			// without the disabled styling that other None values receive.
			if (content == NPCNames.None)
			{
				return NPCNames.None.ToString();
			}

			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
				}

				return GetColorString(CHARACTER_COLOR_INDEX, contentString);
			}

			return GetColorString(CHARACTER_COLOR_INDEX, content.ToString());
		}

		// ForceVelocity
		public static string ToLogString(this FVNames content)
		{
			// None always goes through ToDisableString whatever the load-string flag; force
			// velocities never use a lookup.
			if (content == FVNames.None)
			{
				return BeldeRen.ColorStringEx.ToDisableString(content);
			}

			return GetColorString(FORCE_VELOCITY_COLOR_INDEX, content.ToString());
		}

		// Hitmark
		public static string ToLogString(this HitmarkNames content)
		{
			if (Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				// As with buffs, the flag-on branch uses the enum name, and None only gets
				// ToDisableString when the flag is off.
				string contentString = content.ToString();
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(HITMARK_COLOR_INDEX, content.ToString());
				}

				return GetColorString(HITMARK_COLOR_INDEX, contentString);
			}

			if (content == HitmarkNames.None)
			{
				return BeldeRen.ColorStringEx.ToDisableString(content);
			}

			return GetColorString(HITMARK_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this HitmarkNames[] contents)
		{
			// The whole array is turned into one string by StringEx.GetString and colored once, so
			// every element shares a single hitmark color rather than each being passed through
			// the single-value overload.
			return GetColorString(HITMARK_COLOR_INDEX, BeldeRen.StringEx.GetString(contents));
		}

		public static string ToLogString(this AttackTargetTypes content)
		{
			// Attack target types are grouped with hitmarks and print their enum names.
			return GetColorString(HITMARK_COLOR_INDEX, content.ToString());
		}

		// Projectile
		public static string ToLogString(this ProjectileNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(PROJECTILE_COLOR_INDEX, content.ToString());
				}

				return GetColorString(PROJECTILE_COLOR_INDEX, contentString);
			}

			return GetColorString(PROJECTILE_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this ProjectileMotionTypes content)
		{
			// Motion types share the projectile color but, unlike projectile names, never use a
			// lookup.
			return GetColorString(PROJECTILE_COLOR_INDEX, content.ToString());
		}

		// Item
		public static string ToLogString(this ItemNames content)
		{
			// Recipes, foods, elixirs, relics, relic synergies, potions, runes and soul gems below
			// follow this same lookup path with ITEM_COLOR_INDEX, so all of them read as items in
			// the log.
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Recipe
		public static string ToLogString(this RecipeNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Food
		public static string ToLogString(this FoodNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Elixir
		public static string ToLogString(this ElixirNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Relic
		public static string ToLogString(this RelicNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this RelicSynergyNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Potion
		public static string ToLogString(this PotionNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Rune
		public static string ToLogString(this RuneNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// SoulGem
		public static string ToLogString(this SoulGemNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(ITEM_COLOR_INDEX, content.ToString());
				}

				return GetColorString(ITEM_COLOR_INDEX, contentString);
			}

			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Grade
		public static string ToLogString(this GradeNames key)
		{
			// Grades look up their display text regardless of the load-string flag and pass both
			// key and text to ToColorGradeStringGUI, so their coloring depends on the grade itself
			// rather than on any index defined in this class.
			string name = BeldeRen.StringGetter.GetString(key);
			return BeldeRen.ColorStringEx.ToColorGradeStringGUI(key, name);
		}

		public static string ToLogString(this ItemTypes content)
		{
			// Item types and equipment slot types only ever print their enum names under the item
			// color.
			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this EquipmentSlotTypes content)
		{
			return GetColorString(ITEM_COLOR_INDEX, content.ToString());
		}

		// Passive
		public static string ToLogString(this PassiveNames content)
		{
			// None is shown as disabled text, and no passive ever goes through a display lookup.
			if (content == PassiveNames.None)
			{
				return BeldeRen.ColorStringEx.ToDisableString(content);
			}

			return GetColorString(PASSIVE_COLOR_INDEX, content.ToString());
		}

		// 패시브 발동 타입
		public static string ToLogString(this PassiveTriggers content)
		{
			// Passive trigger types share the passive color and print their enum names.
			return GetColorString(PASSIVE_COLOR_INDEX, content.ToString());
		}

		// 스테이지
		public static string ToLogString(this ObmeRix.Stage.StageNames content)
		{
			// Stage names print their enum names only, while area names below may use looked-up
			// text.
			return GetColorString(STAGE_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this ObmeRix.Stage.AreaNames content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				// Area text comes from GetNotStyleString rather than GetString, the only overload
				// in this class that asks for that variant.
				string contentString = BeldeRen.StringGetter.GetNotStyleString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(STAGE_COLOR_INDEX, content.ToString());
				}

				return GetColorString(STAGE_COLOR_INDEX, contentString);
			}

			return GetColorString(STAGE_COLOR_INDEX, content.ToString());
		}

		public static string ToLogString(this ObmeRix.Stage.StageMoveTypes content)
		{
			return GetColorString(STAGE_COLOR_INDEX, content.ToString());
		}

		// 스킬
		public static string ToLogString(this SkillNames content)
		{
			// Skill names, categories and use types all follow the lookup path under
			// SKILL_COLOR_INDEX.
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(SKILL_COLOR_INDEX, content.ToString());
				}

				return GetColorString(SKILL_COLOR_INDEX, contentString);
			}

			return GetColorString(SKILL_COLOR_INDEX, content.ToString());
		}

		// 스킬 카테고리
		public static string ToLogString(this SkillCategories content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(SKILL_COLOR_INDEX, content.ToString());
				}

				return GetColorString(SKILL_COLOR_INDEX, contentString);
			}

			return GetColorString(SKILL_COLOR_INDEX, content.ToString());
		}

		// 스킬 사용 타입
		public static string ToLogString(this SkillUseTypes content)
		{
			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(SKILL_COLOR_INDEX, content.ToString());
				}

				return GetColorString(SKILL_COLOR_INDEX, contentString);
			}

			return GetColorString(SKILL_COLOR_INDEX, content.ToString());
		}

		// 퀘스트
		public static string ToLogString(this QuestNames content)
		{
			// Like NPC names, None returns early as the bare enum name with no color index.
			if (content == QuestNames.None)
			{
				return QuestNames.None.ToString();
			}

			if (ObmeRix.Data.ScriptableDataManager.CheckLogWithLoadString())
			{
				string contentString = BeldeRen.StringGetter.GetString(content);
				if (string.IsNullOrEmpty(contentString))
				{
					return GetColorString(QUEST_COLOR_INDEX, content.ToString());
				}

				return GetColorString(QUEST_COLOR_INDEX, contentString);
			}

			return GetColorString(QUEST_COLOR_INDEX, content.ToString());
		}

		// 퀘스트
		public static string ToLogString(this QuestTypes content)
		{
			// Quest types, reward types and trigger names print their enum names under the quest
			// color with no lookup.
			return GetColorString(QUEST_COLOR_INDEX, content.ToString());
		}

		// 퀘스트
		public static string ToLogString(this QuestRewardTypes content)
		{
			return GetColorString(QUEST_COLOR_INDEX, content.ToString());
		}

		// 퀘스트
		public static string ToLogString(this QuestTriggerNames content)
		{
			return GetColorString(QUEST_COLOR_INDEX, content.ToString());
		}

		//--------------------------------------------------------------

		public static string ToAIString(this string content)
		{
			// Extends any string rather than an enum, so arbitrary AI messages can be tagged with
			// AI_COLOR_INDEX; the text is passed through as given.
			return GetColorString(AI_COLOR_INDEX, content);
		}

		//--------------------------------------------------------

		// UI
		public static string ToLogString(this ObmeRix.UserInterface.UIPopupNames content)
		{
			// UI popup names print their enum names under the UI color.
			return GetColorString(UI_COLOR_INDEX, content.ToString());
		}
	}
}
