/*
 * Merges one puzzle block into another in two phases. Start copies the source block's texture cell
 * and position into a translucent block sprite and an overlay mask. It then fades the mask in over
 * a third of the interval. When that fade ends, Update suspends it and moves both sprites to the
 * destination block over the other two thirds. The alpha track's suspended state switches Update
 * between the phases, and the effect ends when both move tracks have finished.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
    public class BlockUnionEffect : IDisposable
    {
        private Sprite2D sprite;
        private Sprite2D mask;

        private IntAnimation alphaAnim;

        private Animation effectAnimX;
        private Animation effectAnimY;

        #region 他クラスからアクセスされるもの

        // Z軸
        private float z = 0;

        public float Z
        {
            get { return z; }
            set { z = value; }
        }

        private bool bDraw = false;

        public bool IsDraw
        {
            get { return bDraw; }
            set	// Updateによる描画タイミング調整およびセーブデータのロードで使用
            {
            }
        }

        #endregion

        public BlockUnionEffect()
        {
            // On load, the sprite is sized to one block, and its UV rectangle to one cell of the
            // block sheet.
            sprite = new Sprite2D("/Application/C/puzzleData/puz_block.png", PuzzleMain.asyncLoad);
            sprite.SetOnLoadDelegate(delegate
            {
                sprite.SetDefaultSize();
                sprite.Width  = PuzzleBase.blockSize.X;
                sprite.Height = PuzzleBase.blockSize.Y;
                sprite.TextureUV.X = 0;
                sprite.TextureUV.Y = 0;
                sprite.TextureUV.Width  = PuzzleBase.blockImgSize.X;
                sprite.TextureUV.Height = PuzzleBase.blockImgSize.Y;
            });

            mask = new Sprite2D("/Application/C/puzzleData/puz_block_union.png", PuzzleMain.asyncLoad);
            mask.SetOnLoadDelegate(delegate
            {
                mask.SetDefaultSize();
            });

            effectAnimX = new Animation( 2, true, false, -2 );
            effectAnimY = new Animation( 2, true, false, -2 );

			alphaAnim = new IntAnimation(2, false);
			// Kept suspended until Start, so nothing animates before the first call.
			alphaAnim.Suspend();

            Z = 47f;

            sprite.X = 0;
            sprite.Y = 0;
        }

        public virtual void Dispose()
        {
            sprite.Dispose();
            sprite = null;

            mask.Dispose();
            mask = null;
        }

        public void Update(float elapsedTime)
        {
            if (!bDraw)
                return;

            // Phase one: only the mask alpha animates, and both sprites stay at the source
            // position.
            if (!alphaAnim.IsSuspend())
            {
                alphaAnim.Process(elapsedTime);

                mask.A = (byte)alphaAnim.GetNowValue();

                if (alphaAnim.IsEndAnimation())
                    alphaAnim.Suspend();
            }
            else
            {
                effectAnimX.Process(elapsedTime);
                effectAnimY.Process(elapsedTime);

			    // Phase two: the sprite and the mask share one position, so the overlay stays
			    // aligned while moving.
			    sprite.X = mask.X = effectAnimX.GetNowValue();
			    sprite.Y = mask.Y = effectAnimY.GetNowValue();

                if (effectAnimX.IsEndAnimation() && effectAnimY.IsEndAnimation())
					bDraw = false;
            }
        }

        public virtual void Draw()
        {
            if (!bDraw)
                return;

            sprite.Z = Z;
            sprite.Draw();

            // The mask draws half a unit below Z, and Z defaults to 47.
            mask.Z = Z - 0.5f;
            mask.Draw();
        }

        public void Start(PuzzleBlock src, PuzzleBlock dst, int interval = 30)
        {
            bDraw = true;

            sprite.X = src.X;
            sprite.Y = src.Y;
			// The block copy keeps a fixed alpha of 64 for the whole effect; only the mask alpha
			// is animated.
			sprite.A = 64;

            mask.X = src.X;
            mask.Y = src.Y;
            mask.A = 0;

            Texture2D tex = sprite.Material.Texture;
            sprite.TextureUV.X = BlockSprite.GetTextureU(src.Type);
            sprite.TextureUV.Y = BlockSprite.GetTextureV(src.Type);

            effectAnimX.Reset();
            // Integer math multiplies before dividing. Interval 30 gives 20 for the move and 10
            // for the fade; interval 2 gives 1 and 0.
            effectAnimX.SetFrame(0, src.X, interval * 2/3, -2);
			effectAnimX.SetFrame(1, dst.X, 0 );
			effectAnimX.SetForward();

            effectAnimY.Reset();
            effectAnimY.SetFrame(0, src.Y, interval * 2/3, -2);
			effectAnimY.SetFrame(1, dst.Y, 0 );
            effectAnimY.SetForward();

            // Resuming the alpha track starts phase one. The move tracks wait in Update's else
            // branch until it ends.
            alphaAnim.Reset();
            alphaAnim.Resume();
            alphaAnim.SetFrame(0, 0, interval/3);
            alphaAnim.SetFrame(1, 64, 0 );
            alphaAnim.SetForward();
        }
    }
}
