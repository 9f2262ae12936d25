/*
 * Defines a disposable console type whose constructor, Dispose, Clear, DrawText, UpdateTexture and
 * Draw all have empty bodies, so calling any of them draws and changes nothing.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	public class DebugConsole : IDisposable
	{
		/// <summary>
		/// コンストラクター
		/// </summary>
		public DebugConsole() {
		}
		/// <summary>
		/// Dispose()
		/// </summary>
		public void Dispose() {
		}
		public void Clear() {
		}
		// 使ってないみたいなので仮置き
		public void DrawText(int x, int y, Rgba rgb, string text) {
			
		}
		// 描画テクスチャの更新
		private void UpdateTexture()
		{
	
		}
		public void Draw(GraphicsContext g) {
		}
	}
}
