/*
 * Base class for pooled floating texts. It holds optional references to a despawner, a follow
 * component, a text and an image. Every public method null-checks the reference it uses, so
 * prefabs without one of these parts still work. OnEnabled hides the image each time the object is
 * enabled, and it stays hidden until SetSprite assigns a sprite and shows it.
 */
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIFollowText : XBehaviour
    {
        public AutoDespawn Despawner;
        public UIFollowObject FollowObject;
        public TextMeshProUGUI Text;
        public Image Image;

        public override void AutoGetComponents()
        {
            Despawner = GetComponent<AutoDespawn>();
            FollowObject = GetComponent<UIFollowObject>();
            // GetComponentInChildren also searches this object itself, so the first matching
            // component wins.
            Text = GetComponentInChildren<TextMeshProUGUI>();
            Image = GetComponentInChildren<Image>();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            if (Image != null)
            {
                // Hidden on every enable so a sprite from the last use of a pooled object does not
                // show again.
                Image.gameObject.SetActive(false);
            }
        }

        public void Despawn()
        {
            Despawner?.Despawn();
        }

        public void SetText(string content)
        {
            if (Text != null)
            {
                Text.SetText(content);
            }
        }

        public void SetSprite(string spriteName)
        {
            if (Image != null)
            {
                Image.SetSprite(spriteName, false);
                Image.gameObject.SetActive(true);
            }
        }
    }
}
