/*
 * Represents one cell of the skill tree grid. It holds the cell's grid label and coordinates, a
 * type (empty, category, sub-category or skill), and the image and text children it draws. The
 * controller assigns Index, Row, Column and CenterLine, then calls ResetSlot to return the cell to
 * its layout type, then Setup to turn it into a Skill cell. SetActiveByType then decides which
 * children are visible. Awake hides every child, and the text and image setters only write to
 * children that are themselves active, so the order of visibility changes and setup affects what
 * gets drawn.
 */
using ObmeRix.Data;
using BeldeRen;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Log = BeldeRen.Log;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeSlot : XBehaviour
    {
        public enum SlotTypes
        {
            None,
            Category,
            SubCategory,
            Skill,
        }

        #region Variables

        /// <summary>
        /// Grid label built by the controller from a column entry followed by the row number. The
        /// controller uses it as the dictionary key in FindSlot.
        /// </summary>
        public string Index;
        public int Row;
        public int Column;

        public SlotTypes Type;

        /// <summary>
        /// Category and Use supply the text shown on category and sub-category cells, and the key
        /// that FindSubCategorySlot matches on.
        /// </summary>
        public SkillCategories Category;
        public SkillUseTypes Use;

        /// <summary>
        /// True for cells in the controller's centre column. Empty cells there are tinted
        /// translucent green instead of grey.
        /// </summary>
        public bool CenterLine;
        public SkillData SkillData { get; set; }
        /// <summary>
        /// Gives None when SkillData is not valid.
        /// </summary>
        public SkillNames SkillName => SkillData.IsValid() ? SkillData.Name : SkillNames.None;

        public TextMeshProUGUI IndexText;
        public TextMeshProUGUI SkillText;

        public Image SlotImage;
        public Image SymbolImage;

        #endregion Variables

        #region Component

        public override void AutoGetComponents()
        {
            // Child paths relative to this object; a renamed child leaves its field without a
            // component.
            string ImgPath1 = "Rect/Slot Image";
            string ImgPath2 = "Rect/Symbol Image";
            string TxtPath1 = "Rect/Skill Name Text";
            string TxtPath2 = "Rect/Index Name Text";

            SlotImage = this.FindComponent<Image>(ImgPath1);
            SymbolImage = this.FindComponent<Image>(ImgPath2);
            SkillText = this.FindComponent<TextMeshProUGUI>(TxtPath1);
            IndexText = this.FindComponent<TextMeshProUGUI>(TxtPath2);
        }

        #endregion Component

        #region Setting

        public override void AutoSetting()
        {
            if (IndexText != null)
            {
                IndexText.SetText(Index);
            }
        }

        public override void AutoNaming()
        {
        }

        #endregion Setting

        private void Awake()
        {
            // Every child starts hidden. SetActiveByType or SetActiveForEditor later decides what
            // shows.
            SkillText?.SetActive(false);
            IndexText?.SetActive(false);
            SlotImage?.SetActive(false);
            SymbolImage?.SetActive(false);
        }

        #region Spawn Element

        public void Setup(SkillData skillData)
        {
            // Invalid data turns the cell back to None, but its images and text are left
            // untouched.
            if (skillData.IsValid())
            {
                SkillData = skillData;
                Type = SlotTypes.Skill;
                // SetSlotImage and SetSkillText change nothing if their child is inactive, which
                // it is straight after Awake.
                SetSlotImage(SkillData.Use);
                SetSkillText(SkillData.Name.GetString());
                if (skillData.IsValid())
                {
                    Log.Info(LogTags.UI_Skill, $"기술({SkillData.Name}) 슬롯({Index})의 타입({Type})을 설정합니다.");
                }
                else
                {
                    Log.Info(LogTags.UI_Skill, $"기술(None) 슬롯({Index})의 타입({Type})을 설정합니다.");
                }
            }
            else
            {
                SkillData = null;
                Type = SlotTypes.None;
            }
        }

        public void Refresh()
        {
            // Only cells holding valid skill data are redrawn; other cells keep their current
            // look.
            if (SkillData.IsValid())
            {
                SetSlotImage(SkillData.Use);
                SetSkillText(SkillData.Name.GetString());
            }
        }

        #endregion Spawn Element

        #region Reset Slot

        public void ResetSlot()
        {
            // Only Skill cells fall back to None. Category and SubCategory cells keep the type set
            // in the scene, so resetting can be repeated every time the tree is rebuilt.
            if (Type == SlotTypes.Skill)
            {
                if (SkillData.IsValid())
                {
                    Log.Info(LogTags.UI_Skill, $"기술({SkillData.Name}) 슬롯({Index})의 타입(Skill → None)을 초기화합니다.");
                }
                else
                {
                    Log.Info(LogTags.UI_Skill, $"기술(None) 슬롯({Index})의 타입(Skill → None)을 초기화합니다.");
                }

                Type = SlotTypes.None;
                SkillData = null;
            }

            // Text and image are reset according to the Type as it stands after the step above.
            ResetSkillText();
            RefreshSlotImage();
        }

        /// <summary>
        /// 에디터 전용
        /// </summary>
        public void SetActiveForEditor()
        {
            // Unlike SetActiveByType, Skill cells here show their slot image, name text and index
            // text.
            switch (Type)
            {
                case SlotTypes.Category:
                    SetActive(true);
                    SlotImage?.SetActive(true);
                    SymbolImage?.SetActive(false);
                    SkillText?.SetActive(false);
                    IndexText?.SetActive(false);
                    break;
                case SlotTypes.SubCategory:
                    SetActive(true);
                    SlotImage?.SetActive(true);
                    SymbolImage?.SetActive(true);
                    SkillText?.SetActive(false);
                    IndexText?.SetActive(false);
                    break;
                case SlotTypes.Skill:
                    SetActive(true);
                    SlotImage?.SetActive(true);
                    SymbolImage?.SetActive(false);
                    SkillText?.SetActive(true);
                    IndexText?.SetActive(true);
                    break;
                default:
                    SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// At runtime, Skill cells stay active but all four children are hidden; None cells are
        /// deactivated entirely.
        /// </summary>
        public void SetActiveByType()
        {
            switch (Type)
            {
                case SlotTypes.Category:
                    SetActive(true);
                    SlotImage?.SetActive(true);
                    SymbolImage?.SetActive(false);
                    SkillText?.SetActive(false);
                    IndexText?.SetActive(false);
                    break;
                case SlotTypes.SubCategory:
                    SetActive(true);
                    SlotImage?.SetActive(true);
                    SymbolImage?.SetActive(true);
                    SkillText?.SetActive(false);
                    IndexText?.SetActive(false);
                    break;
                case SlotTypes.Skill:
                    SetActive(true);
                    SlotImage?.SetActive(false);
                    SymbolImage?.SetActive(false);
                    SkillText?.SetActive(false);
                    IndexText?.SetActive(false);
                    break;
                default:
                    SetActive(false);
                    break;
            }
        }

        private void SetSkillText(string content)
        {
            // Writes only to an active text object. Null or empty content leaves the previous text
            // in place.
            if (SkillText != null && SkillText.gameObject.activeSelf)
            {
                if (string.IsNullOrEmpty(content))
                {
                    return;
                }

                SkillText.SetText(content);
            }
        }

        private void ResetSkillText()
        {
            if (SkillText != null)
            {
                switch (Type)
                {
                    case SlotTypes.Category:
                        // Category cells show the Category enum name, and sub-category cells show
                        // the Use enum name.
                        SkillText.SetText(Category.ToString());
                        break;

                    case SlotTypes.SubCategory:
                        SkillText.SetText(Use.ToString());
                        break;

                    default:
                        SkillText.SetText(string.Empty);
                        break;
                }
            }
        }

        private void RefreshSlotImage()
        {
            switch (Type)
            {
                case SlotTypes.Category:
                    SlotImage.SetSprite("ui_skilltree_category");
                    SlotImage.SetColor(Color.white);
                    break;

                case SlotTypes.SubCategory:
                    SlotImage.SetSprite("ui_skilltree_category_sub");
                    SlotImage.SetColor(Color.white);
                    break;

                // Skill cells keep whatever colour SetSlotImage gave them.
                case SlotTypes.Skill:
                    break;

                // Empty cells lose their sprite and are sized 64 by 64. They are then tinted
                // half-transparent green on the centre line, or half-transparent grey otherwise.
                default:
                    SlotImage.sprite = null;
                    SlotImage.rectTransform.sizeDelta = Vector2.one * 64.0f;
                    if (CenterLine)
                    {
                        SlotImage.SetColor(new Color(0.0f, 1.0f, 0.0f, 0.5f));
                        SlotImage.sprite = null;
                    }
                    else
                    {
                        ResetSlotImage();
                    }
                    break;
            }
        }

        #endregion Reset Slot

        #region Design

        private void SetSlotImage(SkillUseTypes useType)
        {
            if (SlotImage != null && SlotImage.gameObject.activeSelf)
            {
                SlotImage.sprite = null;
                SlotImage.rectTransform.sizeDelta = Vector2.one * 64.0f;

                // Only Active is red; every other use type, including Instant and Passive, is
                // blue.
                if (useType == SkillUseTypes.Active)
                {
                    SlotImage.SetColor(Color.red);
                }
                else
                {
                    SlotImage.SetColor(Color.blue);
                }
            }
        }

        private void ResetSlotImage()
        {
            // Applies only while the slot image object is itself active.
            if (SlotImage != null && SlotImage.gameObject.activeSelf)
            {
                SlotImage.SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
                SlotImage.sprite = null;
            }
        }

        #endregion Design
    }
}
