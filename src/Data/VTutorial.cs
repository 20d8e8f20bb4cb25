/*
 * Remembers completed tutorials by enum name: Complete adds and logs each name at most once, and
 * CheckCompleted reports whether it was added.
 */
using System;
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class VTutorial
    {
        public List<string> Tutorials = new List<string>();

        public bool CheckCompleted(TutorialNames tutorialName)
        {
            return Tutorials.Contains(tutorialName.ToString());
        }

        public void Complete(TutorialNames tutorialName)
        {
            if (CheckCompleted(tutorialName) == false)
            {
                Tutorials.Add(tutorialName.ToString());
                Log.Info("{0}, 튜토리얼을 완료합니다.", tutorialName);
            }
        }
    }
}
