using System.Collections.Generic;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Orders buttons by Index, so a button group's previous and next follow the numbering rather
    /// than the order the buttons were added in.
    /// </summary>
    public class ButtonComparer : IComparer<XButton>
    {
        public int Compare(XButton x, XButton y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return x.Index.CompareTo(y.Index);
        }
    }
}
