/*
 * At Awake, applies each child CanvasOrder's sorting order and indexes it by its OrderName. Get
 * returns null for a name that was never registered.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class UICanvasManager : XBehaviour
    {
        public Dictionary<CanvasOrderNames, CanvasOrder> canvasOrders = new Dictionary<CanvasOrderNames, CanvasOrder>();

        protected void Awake()
        {
            CanvasOrder[] orders = GetComponentsInChildren<CanvasOrder>();
            for (int i = 0; i < orders.Length; i++)
            {
                orders[i].SetSortingOrder();
                // Dictionary.Add throws if two children share an OrderName.
                canvasOrders.Add(orders[i].OrderName, orders[i]);
            }
        }

        public CanvasOrder Get(CanvasOrderNames canvasOrderName)
        {
            if (canvasOrders.ContainsKey(canvasOrderName))
            {
                return canvasOrders[canvasOrderName];
            }
            return null;
        }
    }
}
