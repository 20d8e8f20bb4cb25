using System.Collections.Generic;
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// The UI objects that the scenes' prefabs hold, with the fields the editor sets; a component
    /// whose Awake reads its fields gets them while inactive, as a prefab wakes with them set.
    /// </summary>
    internal static class UIScreens
    {
        /// <summary>
        /// The UI root: canvases (HUD, Popup, Details), the popup manager with its select
        /// controller, the details and gauge managers.
        /// </summary>
        public static UIManager BuildUIManager()
        {
            CanvasOrderNames[] canvases = { CanvasOrderNames.HUD, CanvasOrderNames.Popup, CanvasOrderNames.Details };
            UIManager uiManager = GameScene.BuildUI(canvases, details: true, gauges: true);
            // The screens here lay out inside their canvas's rectangle.
            foreach (CanvasOrder canvas in uiManager.GetComponentsInChildren<CanvasOrder>())
            {
                canvas.gameObject.AddComponent<RectTransform>();
            }
            return uiManager;
        }

        /// <summary>
        /// The title menu: the controller, its "Title Canvas" and the toggle group with one
        /// toggle per entry (Profile, Option, Credits, Quit), each clickable and hoverable.
        /// </summary>
        public static GameTitleController BuildTitle(GameTitleScene titleScene)
        {
            GameObject root = new GameObject("Title Controller");
            GameObject canvas = Child(root, "Title Canvas");
            canvas.AddComponent<CanvasGroup>();
            canvas.AddComponent<UICanvasGroupFader>().AutoGetComponents();

            UIToggleGroup group = Child(canvas, "Toggles").AddComponent<UIToggleGroup>();
            group.ToggleList = new List<UIToggle>();
            group.OnSelectEvent = new UnityEvent<UIToggle>();
            group.OnExecuteEvent = new UnityEvent<UIToggle>();
            foreach (string entry in new[] { "Profile", "Option", "Credits", "Quit" })
            {
                GameObject toggleObject = Child(group.gameObject, entry + " Toggle");
                toggleObject.SetActive(false);
                toggleObject.AddComponent<UISelectable>();
                toggleObject.AddComponent<UIClickable>();
                toggleObject.AddComponent<UIToggle>().AutoGetComponents();
                toggleObject.SetActive(true);
            }
            group.AutoGetComponents();

            // The controller hooks the group when it wakes.
            root.SetActive(false);
            GameTitleController controller = root.AddComponent<GameTitleController>();
            controller.TitleScene = titleScene;
            controller.TitleCanvas = canvas.GetComponent<UICanvasGroupFader>();
            controller.TitleToggleGroup = group;
            root.SetActive(true);
            return controller;
        }

        /// <summary>
        /// The credits (UICreditsPopup prefab): the contents with the credits text and the speed
        /// text under "Rect/Mask".
        /// </summary>
        public static UICreditsPopup BuildCreditsPopup()
        {
            GameObject root = new GameObject("UICreditsPopup", typeof(RectTransform));
            root.SetActive(false);
            UICreditsPopup popup = root.AddComponent<UICreditsPopup>();
            popup.Name = UIPopupNames.Credits;
            GameObject mask = Child(Child(root, "Rect"), "Mask");
            Child(Child(mask, "Contents"), "Credits Text").AddComponent<TMPro.TextMeshProUGUI>();
            Child(mask, "Speed Text").AddComponent<TMPro.TextMeshProUGUI>();
            popup.AutoGetComponents();
            root.SetActive(true);
            return popup;
        }

        /// <summary>
        /// The HUD under the UI root: the player's panel with its skill row and its life, barrier
        /// and resource gauges and the currency counters.
        /// </summary>
        public static void BuildHUD(UIManager uiManager)
        {
            GameObject hudCanvas = uiManager.GetCanvas(CanvasOrderNames.HUD).gameObject;
            GameObject hud = Child(hudCanvas, "HUD Player Character");
            hud.SetActive(false);
            HUDPlayerCharacter player = hud.AddComponent<HUDPlayerCharacter>();
            GameObject rect = Child(hud, "Rect");
            Child(rect, "#Skills").AddComponent<HUDSkillCommand>().AutoGetComponents();
            GameObject gauges = Child(rect, "#Gauge");
            PlayerGauge(gauges, "Life Gauge", VitalResourceTypes.Life);
            PlayerGauge(gauges, "Barrier Gauge", VitalResourceTypes.Barrier);
            PlayerGauge(gauges, "Resource Gauge", VitalResourceTypes.None);
            player.AutoGetComponents();
            hud.SetActive(true);

            GameObject currency = Child(hudCanvas, "Currency");
            foreach (string name in new[] { "Gold Text", "MagicStone Text", "MysteryKey Text" })
            {
                Child(currency, name).AddComponent<TMPro.TextMeshProUGUI>();
            }
            currency.AddComponent<UIPlayerCurrency>().AutoGetComponents();

            uiManager.AutoGetComponents();
        }

        /// <summary>
        /// The remaining-monster counter on the HUD canvas: the "Rect" it shows and hides and the
        /// count text in it, woken with its fields set.
        /// </summary>
        public static UIRemainingMonster BuildRemainingMonster(UIManager uiManager)
        {
            GameObject counterObject = Child(uiManager.GetCanvas(CanvasOrderNames.HUD).gameObject, "UIRemainingMonster");
            counterObject.SetActive(false);
            UIRemainingMonster counter = counterObject.AddComponent<UIRemainingMonster>();
            GameObject text = Child(Child(counterObject, "Rect"), "Count Text");
            text.AddComponent<TMPro.TextMeshProUGUI>();
            UILocalizedText countText = text.AddComponent<UILocalizedText>();
            countText.AutoGetComponents();
            counter.AutoGetComponents();
            // The editor's lookup sees the inactive prefab's children too.
            counter.CountText = countText;
            counterObject.SetActive(true);

            uiManager.AutoGetComponents();
            return counter;
        }

        /// <summary>
        /// A gauge of the player's panel: front and back images, the value text and the line and
        /// fill animations of its "Value Group".
        /// </summary>
        private static UIPlayerVitalGauge PlayerGauge(GameObject parent, string name, VitalResourceTypes resourceType)
        {
            GameObject gaugeObject = Child(parent, name);
            GameObject group = Child(gaugeObject, "Value Group");
            foreach (string part in new[] { "Line Image", "Fillamount Value Image", "Back Line Image", "Back Fillamount Value Image" })
            {
                GameObject partObject = Child(group, part);
                Child(partObject, "Animation Image").AddComponent<Image>();
                partObject.AddComponent<UIPlayerVitalGaugeAnimation>().AutoGetComponents();
            }

            UIPlayerVitalGauge gauge = gaugeObject.AddComponent<UIPlayerVitalGauge>();
            gauge.ResourceType = resourceType;
            gauge.AutoGetComponents();
            gauge.FrontImage = Child(gaugeObject, "Front Image").AddComponent<Image>();
            gauge.BackImage = Child(gaugeObject, "Back Image").AddComponent<Image>();
            gauge.ValueText = Child(gaugeObject, "Value Text").AddComponent<TMPro.TextMeshProUGUI>();
            return gauge;
        }

        /// <summary>
        /// The pause menu (UIPausePopup prefab): its main buttons, the hidden "#Option" group with
        /// its back button and the hidden exit confirmation with yes and no.
        /// </summary>
        public static UIPausePopup BuildPausePopup()
        {
            GameObject root = new GameObject("UIPausePopup");
            root.SetActive(false);
            UIPausePopup popup = root.AddComponent<UIPausePopup>();
            popup.Name = UIPopupNames.Pause;

            GameObject rect = Child(root, "Rect");
            GameObject buttons = Child(rect, "#Buttons");
            foreach (string name in new[] { "Continue Button", "GameOption Button", "GiveUp Button", "Exit Button" })
            {
                Button<TSUIPointerEventButton>(buttons, name);
            }
            Button<TSUIPointerEventButton>(Child(rect, "#Option"), "Back Button");
            GameObject confirmButtons = Child(Child(rect, "#Confirm"), "#Buttons");
            Button<TSUIPointerEventButton>(confirmButtons, "Yes Button");
            Button<TSUIPointerEventButton>(confirmButtons, "No Button");

            popup.AutoGetComponents();
            popup.BackButton = root.transform.Find("Rect/#Option/Back Button").GetComponent<TSUIPointerEventButton>();
            root.SetActive(true);
            return popup;
        }

        /// <summary>
        /// A pause-menu style button: the pointer element with a name text (and its text mesh).
        /// </summary>
        public static T Button<T>(GameObject parent, string name) where T : TSUIPointerEvent
        {
            GameObject buttonObject = Child(parent, name);
            buttonObject.AddComponent<UISelectable>();
            buttonObject.AddComponent<UIClickable>();
            T button = buttonObject.AddComponent<T>();

            GameObject textObject = Child(buttonObject, "Name Text");
            textObject.AddComponent<TMPro.TextMeshProUGUI>();
            UILocalizedText text = textObject.AddComponent<UILocalizedText>();
            text.AutoGetComponents();
            if (button is TSUIPointerEventButton eventButton)
            {
                eventButton.NameText = text;
            }
            return button;
        }

        /// <summary>
        /// The player prefab's parts that the vital needs: its systems and vital
        /// (GameScene.BuildPlayerSystems) with the mana on "Vital"; woken with its fields set and
        /// initialized as the spawner does.
        /// </summary>
        public static PlayerCharacter BuildPlayer(CharacterNames characterName)
        {
            PlayerCharacter player = GameScene.BuildPlayerSystems(characterName, Vector3.zero, Vector2.zero);
            player.transform.Find("Vital").gameObject.AddComponent<PlayerMana>();
            return GameScene.Wake(player);
        }

        /// <summary>
        /// A hit of value points of physical damage on the vital, as an attack computes it.
        /// </summary>
        public static void Hit(Vital vital, float value)
        {
            DamageResult damage = new DamageResult();
            damage.Asset = new Data.DamageAssetData();
            damage.Asset.DamageType = DamageTypes.Physical;
            damage.DamageValue = value;
            damage.TargetVital = vital;
            vital.TakeDamage(damage);
        }

        /// <summary>
        /// A UI object (with a RectTransform) under parent.
        /// </summary>
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>
        /// A left click on the object, as the event system sends it.
        /// </summary>
        public static void Click(Component target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.button = PointerEventData.InputButton.Left;
            ExecuteEvents.Execute(target.gameObject, eventData, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(target.gameObject, eventData, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(target.gameObject, eventData, ExecuteEvents.pointerClickHandler);
        }

        public static void Hover(Component target)
        {
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
        }
    }
}
