namespace ObmeRix {
	//============================================================================

	/// <summary>
	/// 이벤트 메시지 (타입)
	/// </summary>
	public enum EventMessageNames {
		/// <summary>
		/// None is 0, the value of any EventMessageNames left unset.
		/// </summary>
		None,
		/// <summary>
		/// 스테이지 클리어
		/// </summary>
		ClearStage,
		/// <summary>
		/// 물약 강화
		/// </summary>
		UpgradePotion,
		/// <summary>
		/// 유물
		/// </summary>
		Relic,
	}
}
