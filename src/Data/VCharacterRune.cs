/*
 * Keeps a serializable list of rune names stored as enum strings; Add appends and logs a rune only
 * when it is absent, so each name appears once.
 */
using System;
using System.Collections.Generic;

namespace ObmeRix.Data {
	[Serializable]
	public class VCharacterRune {
		public List<string> Runes = new List<string>();

		public void Add(RuneNames runeName) {
			if (!Runes.Contains(runeName.ToString())) {
				Runes.Add(runeName.ToString());
				BeldeRen.Log.Info(LogTags.Item, $"룬({runeName.ToLogString()})을 획득합니다.");
			}
		}

		public bool Contains(RuneNames runeName) {
			return Runes.Contains(runeName.ToString());
		}
	}
} // ObmeRix.Data
