/*
 * Keeps a global event type as an enum plus its name string, syncing the two in the editor and
 * during setup, and sends that type through GlobalEvent when Send is called.
 */
using BeldeRen;

namespace ObmeRix
{
    public class GlobalEventSender : BeldeRen.XBehaviour
    {
        public GlobalEventType Type;

        public string TypeString;

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref Type, TypeString, false);
        }

        public override void AutoSetting()
        {
            if (Type != GlobalEventType.None)
            {
                TypeString = Type.ToString();
            }
        }

        public void Send()
        {
            GlobalEvent.Send(Type);
        }
    }
}
