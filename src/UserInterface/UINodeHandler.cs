/*
 * Computes the id of a neighbouring cell in a grid whose ids join a column label and a row number,
 * such as "B3". Column order comes from the label array given to the constructor, and row numbers
 * are bounded by the vertical count. Each direction method splits the current id with the two
 * regex helpers, moves the column by one label, the row by one, or both, and then rebuilds the id.
 * A move off an edge, or a null or whitespace id, yields an empty string. The handler keeps no
 * state besides the two values set at construction.
 */
using System;
using System.Text.RegularExpressions;
using Sirenix.Utilities;
using ObmeRix;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UINodeHandler
    {
        /// <summary>
        /// Column labels in left-to-right order; a cell's column is found by checking which label
        /// contains its letter part.
        /// </summary>
        private string[] _horizontalIndex;
        /// <summary>
        /// Exclusive upper bound for row numbers produced by upward and diagonal moves.
        /// </summary>
        private int _verticalIndexCount;

        /// <summary>
        /// Keeps the given array reference rather than a copy, so later changes to that array alter
        /// navigation.
        /// </summary>
        public UINodeHandler(string[] horizontalIndex, int verticalIndex)
        {
            _horizontalIndex = horizontalIndex;
            _verticalIndexCount = verticalIndex;
        }


        public string GetLeftIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }
            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            string targetIndex = GetOnlyNumber(currentIndex);
            // Starting at 1 means the first column never matches, so a cell in the leftmost column
            // gets no left neighbour. With labels A,B,C, "B2" matches at index 1 and yields "A2".
            // If several labels match, the last one wins.
            for (int horizontalIndex = 1; horizontalIndex < _horizontalIndex.Length; ++horizontalIndex)
            {
                if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                {
                    nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex - 1], targetIndex);
                }
            }

            return nextIndex;
        }

        public string GetRightIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }
            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            string targetIndex = GetOnlyNumber(currentIndex);
            // Scanning from the second-to-last label down to 0 leaves out the last column, so "C2"
            // with labels A,B,C yields empty. When several labels match, the lowest index is kept
            // because it is assigned last.
            for (int horizontalIndex = _horizontalIndex.Length - 2; horizontalIndex >= 0; --horizontalIndex)
            {
                if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                {
                    nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex + 1], targetIndex);
                }
            }

            return nextIndex;
        }

        public string GetUpIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            // int.Parse throws FormatException if the id has no digits. With a vertical count of
            // 5, "B3" gives "B4", while "B4" gives row 5, which fails the bound and returns empty.
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) + 1;
            if (targetIndex < _verticalIndexCount)
            {
                nextIndex = string.Format("{0}{1}", firstAlphabet, targetIndex.ToString());
            }
            return nextIndex;
        }

        public string GetDownIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) - 1;
            // Row 1 is the lowest reachable row: "B1" gives 0 and returns empty.
            if (targetIndex > 0)
            {
                nextIndex = string.Format("{0}{1}", firstAlphabet, targetIndex.ToString());
            }
            return nextIndex;
        }

        public string GetLeftUpIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) + 1;
            // The row bound is checked first, and the column scan below matches GetLeftIndex, so
            // both axes need room. For example, "B4" with a count of 5 yields empty even though
            // column A exists.
            if (targetIndex > 0 && targetIndex < _verticalIndexCount)
            {
                for (int horizontalIndex = 1; horizontalIndex < _horizontalIndex.Length; ++horizontalIndex)
                {
                    if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                    {
                        nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex - 1], targetIndex);
                    }
                }
            }

            return nextIndex;
        }

        public string GetLeftDownIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) - 1;
            if (targetIndex > 0 && targetIndex < _verticalIndexCount)
            {
                for (int horizontalIndex = 1; horizontalIndex < _horizontalIndex.Length; ++horizontalIndex)
                {
                    if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                    {
                        nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex - 1], targetIndex);
                    }
                }
            }

            return nextIndex;
        }

        public string GetRightUpIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) + 1;
            // Same row check as GetLeftUpIndex, combined with the column scan of GetRightIndex.
            if (targetIndex > 0 && targetIndex < _verticalIndexCount)
            {
                for (int horizontalIndex = _horizontalIndex.Length - 2; horizontalIndex >= 0; --horizontalIndex)
                {
                    if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                    {
                        nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex + 1], targetIndex);
                    }
                }
            }

            return nextIndex;
        }

        public string GetRightDownIndex(string currentIndex)
        {
            string nextIndex = "";
            if (currentIndex.IsNullOrWhitespace())
            {
                return nextIndex;
            }

            string firstAlphabet = GetOnlyFirstAlphabet(currentIndex);
            int targetIndex = int.Parse(GetOnlyNumber(currentIndex)) - 1;
            if (targetIndex > 0 && targetIndex < _verticalIndexCount)
            {
                for (int horizontalIndex = _horizontalIndex.Length - 2; horizontalIndex >= 0; --horizontalIndex)
                {
                    if (_horizontalIndex[horizontalIndex].Contains(firstAlphabet))
                    {
                        nextIndex = string.Format("{0}{1}", _horizontalIndex[horizontalIndex + 1], targetIndex);
                    }
                }
            }

            return nextIndex;
        }


        /// <summary>
        /// Drops every non-digit character: "B12" gives "12".
        /// </summary>
        public string GetOnlyNumber(string value)
        {
            return Regex.Replace(value, @"\D", "");
        }

        /// <summary>
        /// Removes digits only, so every other character stays: "AB12" gives "AB".
        /// </summary>
        public string GetOnlyFirstAlphabet(string value)
        {
            return Regex.Replace(value, @"\d", "");
        }
    }
}
