namespace Mellavia
{
	using System;

	/// <summary>
	/// リソースインターフェイス
	/// </summary>
	public interface IResource : IDisposable
	{
		/// <summary>
		/// Loads the resource; release goes through Dispose.
		/// </summary>
		void Load();
	}
}
