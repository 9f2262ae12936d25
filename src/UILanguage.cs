namespace Mellavia{
	
	/// <summary>
	/// UIの言語設定
	/// </summary>
	public enum UILanguage {		
		/// <summary>
		/// English is 0 and therefore the default of the enum.
		/// </summary>
		English	= 0,
		Japanese,
	};
}	// namespace Mellavia
