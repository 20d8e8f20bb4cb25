/*
 * Numbers and drives the rune slot fields of the inventory. AutoSetting gives each field its own
 * selection index and its up, down, left and right neighbours. Setup hands out rune indices and
 * frame size, and Show, Hide and Refresh toggle and redraw all fields together. Every value
 * depends on child order, since RuneSlotFields comes straight from GetComponentsInChildren.
 */
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIInvenRuneGroup : BeldeRen.XBehaviour
    {
        public UIRuneSlotField[] RuneSlotFields;
        public Vector2 SelectFrameSizeDelta;

        public CanvasGroup CanvasGroup;

        public override void AutoGetComponents()
        {
            RuneSlotFields = GetComponentsInChildren<UIRuneSlotField>();
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// Field i gets SelectIndex 64 + i, with left and right one below and one above. The bands
        /// i 0–4, 5–8, 9–13, 14–17 and 18–22 step up or down by 4 or 5 to reach the neighbouring
        /// band. The first band points up to 4, and every field from i 18 on has down 0. For
        /// example, i = 6 gets index 70, up 65 and down 74.
        /// </summary>
        public override void AutoSetting()
        {
            int defaultIndex = 64;

            for (int i = 0; i < RuneSlotFields.Length; i++, defaultIndex++)
            {
                RuneSlotFields[i].SelectIndex = defaultIndex;
                RuneSlotFields[i].SelectLeftIndex = defaultIndex - 1;
                RuneSlotFields[i].SelectRightIndex = defaultIndex + 1;

                if (i <= 4)
                {
                    RuneSlotFields[i].SelectUpIndex = 4;
                    RuneSlotFields[i].SelectDownIndex = defaultIndex + 5;
                }
                else if (i <= 8)
                {
                    RuneSlotFields[i].SelectUpIndex = defaultIndex - 5;
                    RuneSlotFields[i].SelectDownIndex = defaultIndex + 4;
                }
                else if (i <= 13)
                {
                    RuneSlotFields[i].SelectUpIndex = defaultIndex - 4;
                    RuneSlotFields[i].SelectDownIndex = defaultIndex + 5;
                }
                else if (i <= 17)
                {
                    RuneSlotFields[i].SelectUpIndex = defaultIndex - 5;
                    RuneSlotFields[i].SelectDownIndex = defaultIndex + 4;
                }
                else
                {
                    RuneSlotFields[i].SelectUpIndex = defaultIndex - 4;
                    RuneSlotFields[i].SelectDownIndex = 0;
                }


                // The last field of the first, third and fifth band gets right 0. The first and
                // third of these jump down by 9 and the third and fifth jump up by 9. For example,
                // i = 4 (index 68) gets down 77, which is i = 13.
                if (i == 4 || i == 13 || i == 22)
                {
                    RuneSlotFields[i].SelectRightIndex = 0;

                    if (i == 4 || i == 13)
                    {
                        RuneSlotFields[i].SelectDownIndex = defaultIndex + 9;
                    }

                    if (i == 13 || i == 22)
                    {
                        RuneSlotFields[i].SelectUpIndex = defaultIndex - 9;
                    }
                }
            }
        }


        /// <summary>
        /// Non-special fields get rune indices 1, 2, 3 and so on in order and are refreshed. Every
        /// special field gets RuneSlotFields.Length and skips Refresh. With 23 fields and only the
        /// last special, the others get 1–22 and the special one 23.
        /// </summary>
        public void Setup()
        {
            int runeIndexCount = 1;
            for (int i = 0; i < RuneSlotFields.Length; i++)
            {
                RuneSlotFields[i].SelectFrameSizeDelta = SelectFrameSizeDelta;

                if (!RuneSlotFields[i].IsSpecialRune)
                {
                    RuneSlotFields[i].Initialize(runeIndexCount);
                    runeIndexCount++;
                }
                else
                {
                    RuneSlotFields[i].Initialize(RuneSlotFields.Length);
                    continue;
                }

                RuneSlotFields[i].Refresh();
            }
        }


        public void Show()
        {
            for (int i = 0; i < RuneSlotFields.Length; i++)
            {
                RuneSlotFields[i].SetActive(true);
                RuneSlotFields[i].Refresh();
            }
            // Show refreshes each field as it is activated, while Hide only deactivates the
            // fields; both set the group alpha after the loop.
            CanvasGroup.alpha = 1f;
        }
        public void Hide()
        {
            for (int i = 0; i < RuneSlotFields.Length; i++)
            {
                RuneSlotFields[i].SetActive(false);
            }
            CanvasGroup.alpha = 0f;
        }
        public void Refresh()
        {
            for (int i = 0; i < RuneSlotFields.Length; i++)
            {
                RuneSlotFields[i].Refresh();
            }
        }
    }
}
