using System;
using System.IO;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.XInspector;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// D4: DevTextDataManager writes the item-name enum with a new Item row's name (into a temporary
    /// project folder); the Auto* helpers fill a prefab's fields from its children's names.
    /// </summary>
    public class AuthoringTests : GameTest
    {
        /// <summary>
        /// Every ItemNames member stays in enum order and the new name comes last; regenerating
        /// again replaces the .cs file and leaves no .txt behind.
        /// </summary>
        [Test]
        public void ItemNameEnumIsRegeneratedWithTheNewNameLast()
        {
            string project = Path.Combine(Path.GetTempPath(), "t9-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(project, "Assets/Resources/Text"));
            string workingDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(project);
            try
            {
                new DevTextDataManager().RefreshData("Helmet11");
                new DevTextDataManager().RefreshData("Helmet12");

                string[] lines = File.ReadAllLines("Assets/Resources/Text/ItemNameEnum.cs");
                string[] names = Enum.GetNames(typeof(ItemNames));
                Assert.AreEqual("\t public enum ItemNames", lines[2]);
                Assert.AreEqual("\t\t" + names[0] + ",", lines[4]);
                Assert.AreEqual("\t\t" + names[names.Length - 1] + ",", lines[3 + names.Length]);
                Assert.AreEqual("\t\tHelmet12,", lines[4 + names.Length]);
                Assert.AreEqual(names.Length + 7, lines.Length);
                Assert.IsFalse(File.Exists("Assets/Resources/Text/ItemNameEnum.txt"));
            }
            finally
            {
                Directory.SetCurrentDirectory(workingDirectory);
                Directory.Delete(project, true);
            }
        }

        /// <summary>
        /// The reward box group's prefab: its renderers and reward points are found by child name,
        /// then AutoSetting makes it a falling body on layer 23 and places the two points; the
        /// points' names come from ObjectNameInOrder.
        /// </summary>
        [Test]
        public void AutoHelpersFillFieldsByChildName()
        {
            GameObject root = new GameObject("Reward Box Group");
            root.AddComponent<Rigidbody2D>();
            root.AddComponent<BoxCollider2D>();
            GameObject renderer = GameScene.Child(root, "Renderer");
            SpriteRenderer bodyRenderer = renderer.AddComponent<SpriteRenderer>();
            SpriteRenderer fxRenderer = GameScene.Child(renderer, "FX Renderer").AddComponent<SpriteRenderer>();
            GameObject points = GameScene.Child(GameScene.Child(root, "#Point"), "#RewardPoints");
            GameScene.Child(points, "A");
            GameScene.Child(points, "B");
            ObjectNameInOrder naming = points.AddComponent<ObjectNameInOrder>();
            naming.objectName = "RewardPoint";
            RewardBoxGroup group = root.AddComponent<RewardBoxGroup>();

            naming.AutoSetting();
            group.AutoGetComponents();
            group.AutoSetting();

            Assert.AreSame(bodyRenderer, group.Renderer);
            Assert.AreSame(fxRenderer, group.FXRenderer);
            Assert.AreEqual(2, group.RewardPoints.Length);
            Assert.AreEqual("RewardPoint (1)", group.RewardPoints[0].name);
            Assert.AreEqual("RewardPoint (2)", group.RewardPoints[1].name);
            Assert.AreEqual(new Vector3(-2.31f, 0f, 0f), group.RewardPoints[0].localPosition);
            Assert.AreEqual(new Vector3(2f, 0f, 0f), group.RewardPoints[1].localPosition);
            Assert.AreEqual(RigidbodyType2D.Dynamic, group.Rigidbody.bodyType);
            Assert.AreEqual(23, root.layer);
        }
    }
}
