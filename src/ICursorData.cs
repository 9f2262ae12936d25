/*
 * Interface for any type that exposes a read-only cursor sprite.
 */
namespace Mellavia
{
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Input;

	/// <summary>
	/// カーソル操作
	/// </summary>
	public interface ICursorData {
		CursorSprite2D Cursor {get;}
	}
}
