/*
 * Timeline signal that moves objects, where each ObjectPositionData pairs a transform to move with
 * a point whose world position it takes.
 */
using System;
using BeldeRen;

namespace ObmeRix
{
    [Serializable]
    public class ObjectPositionData
    {
        public UnityEngine.Transform Target;
        public UnityEngine.Transform DestinationPoint;
    }

    public class SignalObjectPosition : TimelineSignal
    {
        public ObjectPositionData[] Datas;

        public void SetPosition()
        {
            // Entries are applied in array order, so if two share a Target the later destination
            // wins.
            if (DataValidator.IsValid(Datas))
            {
                for (int i = 0; i < Datas.Length; i++)
                {
                    Datas[i].Target.position = Datas[i].DestinationPoint.position;
                }
            }
        }
    }
}
