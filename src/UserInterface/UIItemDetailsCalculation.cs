/*
 * Declares an empty class with no fields or methods.
 */
using DG.Tweening;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsCalculation
    {
    }
}
