/*
 * A collapsible stat category row in the status panel. A left click, or a right click with a
 * joystick, toggles it open or closed. Open reads the stat list for its Type from a cloned data
 * record and spawns one stat element per stat as siblings right after this row, and Close despawns
 * those elements. Both update the background and arrow sprites and, one frame later, ask the
 * element group to renumber pad navigation so the added or removed rows are counted. With a
 * joystick, entering the row also moves the group's scrollbar based on the stick direction.
 */
using Rewired;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIStatusDetailsCategory : TSUIPointerEvent
	{
		public UIStatusDetailsElementGroup ElementGroup;
		public XImage Background;
		public XImage ArrowIcon;
		public ItemOptionAttributeTypes Type;
		public List<Sprite> ArrowSprite;
		public List<Sprite> ButtonSprites;

		private bool _isOpen;
		private List<UIStatusDetailsStatElement> _elements = new List<UIStatusDetailsStatElement>();
		/// <summary>
		/// These are indices into ArrowSprite, so that list needs at least two sprites.
		/// </summary>
		private const int _OPEN = 0, _CLOSE = 1;
		/// <summary>
		/// These are indices into ButtonSprites in the order click, mouse-over, normal, so that
		/// list needs at least three sprites.
		/// </summary>
		private const int _CLICK = 0, _MOUSEOVER = 1, _NORMAL = 2;

		public override void AutoGetComponents()
		{
			Background = this.FindComponent<XImage>("Background");
			ArrowIcon = this.FindComponent<XImage>("Arrow Icon");
			ElementGroup = GetComponentInParent<UIStatusDetailsElementGroup>();
		}

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
			{
				// 300 is the index ResigeterEventPoint gives the first element, so landing on the
				// first row resets the scroll value to 1.
				if (SelectIndex == 300)
				{
					ElementGroup.Scroll.SetValue(1);
				}

				// When the stick is pushed up past 0.8, offsetY is the distance between this row
				// and the previous one, measured by absolute y. For example, this row at y -180
				// and the previous row at y -120 give 60, and the first row uses 0. The row's
				// index among its siblings must match its position in DetailsElements.
				if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.8f)
				{
					float offsetY = 0;
					int index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);
					if (index > 0)
					{
						offsetY = Mathf.Abs(anchoredPosition3D.y) - Mathf.Abs(ElementGroup.DetailsElements[index - 1].anchoredPosition3D.y);
					}

					ElementGroup.Scroll.MoveScrollbarUp(ElementGroup.Scroll.ScrollMaxTopPoint, offsetY, anchoredPosition3D.y);
				}
				else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.8f)
				{
					// When the stick is pushed down past 0.8, offsetY is the distance from this
					// row to the next one, and the last row uses 0.
					float offsetY = 0;
					int index = GetChildIndex<TSUIPointerEvent>(transform.parent.gameObject, this);
					if (index < ElementGroup.DetailsElements.Length - 1)
					{
						offsetY = Mathf.Abs(ElementGroup.DetailsElements[index + 1].anchoredPosition3D.y) - Mathf.Abs(anchoredPosition3D.y);
					}

					ElementGroup.Scroll.MoveScrollbarDown(offsetY, anchoredPosition3D.y);
				}
			}

			Background.SetSprite(ButtonSprites[_MOUSEOVER]);

			SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform, transform);
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();

			// While the category is open, leaving the row keeps the clicked sprite, so an open
			// category stays marked.
			if (!_isOpen)
			{
				Background.SetSprite(ButtonSprites[_NORMAL]);
			}
			else
			{
				Background.SetSprite(ButtonSprites[_CLICK]);
			}

			DespawnSelectSlotFrame();
		}

		public override void OnPointerUpClickLeft()
		{
			base.OnPointerUpClickLeft();
			ClickEvent();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
			{
				ClickEvent();
			}
		}

		public void ClickEvent()
		{
			if (!_isOpen)
			{
				Open();
			}
			else
			{
				Close();
			}
		}

		public void Open()
		{
			_isOpen = true;

			StatNames[] statNames = GetStatsInOptionAttribute();
			int currentIndex = GetChildIndex<TSUIPointerEvent>(ElementGroup.gameObject, this);

			PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
			// Stats are spawned from last to first, and each one is inserted at currentIndex + 1,
			// which pushes the ones spawned earlier down. The final order therefore matches
			// IncludeStats: for stats A, B, C, C goes in first, then B above it, then A above B.
			for (int i = statNames.Length - 1; i >= 0; i--)
			{
				SpawnStatusDetails(statNames[i], currentIndex);
			}

			Background.SetSprite(ButtonSprites[_CLICK]);
			ArrowIcon.SetSprite(ArrowSprite[_OPEN]);

			// Renumbering waits one frame after the sprites change.
			CoroutineNextFrame(WaitForRefreshEventPoint);
		}

		public void Close()
		{
			// Show in the group calls Close on every category, including closed ones, and in that
			// case only the flag and sprites change.
			if (_elements.IsValid())
			{
				for (int i = 0; i < _elements.Count; i++)
				{
					_elements[i].Despawn();
				}

				_elements.Clear();
			}

			_isOpen = false;

			Background.SetSprite(ButtonSprites[_NORMAL]);
			ArrowIcon.SetSprite(ArrowSprite[_CLOSE]);

			CoroutineNextFrame(WaitForRefreshEventPoint);
		}

		private void SpawnStatusDetails(StatNames statName, int currentIndex)
		{
			// Elements are spawned under this row's parent so they become siblings that
			// SetSiblingIndex can order.
			UIStatusDetailsStatElement element = ResourcesManager.SpawnPrefab<UIStatusDetailsStatElement>("UIStatusDetailsStatElement", transform.parent);
			if (element != null)
			{
				element.Setup(statName, ElementGroup);
				element.transform.SetSiblingIndex(currentIndex + 1);
				_elements.Add(element);
			}
		}

		private StatNames[] GetStatsInOptionAttribute()
		{
			PlayerStatCategoryData itemData = JsonDataManager.FindPlayerStatCategoryDataClone(Type);
			if (itemData.IsValid())
			{
				return itemData.IncludeStats;
			}

			// Returns null when no valid category data exists for Type.
			return null;
		}

		private void WaitForRefreshEventPoint()
		{
			ElementGroup.ResigeterEventPoint();
		}
	}
}
