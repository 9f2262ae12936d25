/*
 * Shows a block flying into place, followed by a flash at its destination. Start sends a block
 * sprite and a spinning mask from srcPos to dstPos while scaling both from 0 to 1. It also places
 * a mask-image sprite at dstPos that holds its alpha, then stretches vertically as it fades.
 * Update advances every track and writes the flash's alpha and scale. Draw positions and draws the
 * flash, the block and the mask, in that order. The flash's alpha track decides when the effect
 * ends.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia
{
    public class BlockChangeEffect : libdef, IDisposable
    {
        private BlockSprite blockSp;
        private Sprite2D blockMask;
        private Sprite2D sprite;
        private Animation scaleAnim;
        private IntAnimation alphaAnim;

        private Animation blockScale;
        private Animation blockMoveX;
        private Animation blockMoveY;
        private Animation blockRot;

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

        public BlockChangeEffect()
        {
            // The block uses multiply blending and, once loaded, takes the Ojama texture cell.
            blockSp = new BlockSprite(new Material("/Application/C/puzzleData/puz_block.png", PuzzleMain.asyncLoad), 1, PuzzleMain.asyncLoad, BLEND_MODE.MUL);
            blockSp.SetOnLoadDelegate(delegate
            {
                blockSp.SetDefaultSize();
                blockSp.SetTextureUV(BlockType.Ojama);
            });

            // The mask and the flash load the same image but are separate sprites, because they
            // need different position, scale and angle.
            blockMask = new Sprite2D("/Application/C/puzzleData/puz_blockmask.png", PuzzleMain.asyncLoad);
            blockMask.SetOnLoadDelegate(delegate
            {
                blockMask.SetDefaultSize();
            });

            sprite = new Sprite2D("/Application/C/puzzleData/puz_blockmask.png", PuzzleMain.asyncLoad);
            sprite.SetOnLoadDelegate(delegate
            {
                sprite.SetDefaultSize();
            });

            sprite.X = 0;
            sprite.Y = 0;

            blockSp.X = blockSp.Y = 0;
            blockMask.X = blockMask.Y = 0;

            scaleAnim = new Animation(3, true);
            alphaAnim = new IntAnimation(3, false);

            blockScale = new Animation(2, true);
            blockMoveX = new Animation(2, true);
            blockMoveY = new Animation(2, true);
            blockRot = new Animation(2, true);
        }

        public virtual void Dispose()
        {
            sprite.Dispose();
            sprite = null;

            blockSp.Dispose();
            blockSp = null;

            blockMask.Dispose();
            blockMask = null;
        }

        public void Update(float elapsedTime)
        {
            if (!bDraw)
                return;

            alphaAnim.Process(elapsedTime);
            scaleAnim.Process(elapsedTime);


            sprite.A = (byte)alphaAnim.GetNowValue();
            sprite.ScaleX = 1.0f;
            // Only the height grows. scaleAnim holds 0 through its first two segments and then
            // goes toward 4, so the flash ends up to five times as tall while it fades.
            sprite.ScaleY = 1.0f + scaleAnim.GetNowValue();


            blockScale.Process(elapsedTime);
            blockMoveX.Process(elapsedTime);
            blockMoveY.Process(elapsedTime);
            blockRot.Process(elapsedTime);

            // The mask spin is rebuilt each time it completes, which keeps it turning with period
            // 6.
            if (blockRot.IsEndAnimation())
            {
                blockRot.Reset();
                blockRot.SetFrame(0, 0f, 6);
                blockRot.SetFrame(1, 359f, 0);
            }

            // The effect ends when the flash fade ends; the block and mask tracks do not affect
            // this.
            if (alphaAnim.IsEndAnimation())
                bDraw = false;
        }

        public virtual void Draw()
        {
            if (!bDraw)
                return;


            sprite.Z = Z;
            sprite.Draw();

            blockSp.X = blockMoveX.GetNowValue();
            blockSp.Y = blockMoveY.GetNowValue();
            // Depth, alpha 0x60 and scale are fixed for the block here. Only the flash follows Z,
            // and the mask sits 0.5 below the block.
            blockSp.Z = 43f;
            blockSp.A = 0x60;
            blockSp.ScaleX = blockSp.ScaleY = blockScale.GetNowValue();
            blockSp.Draw();

            blockMask.X = blockMoveX.GetNowValue();
            blockMask.Y = blockMoveY.GetNowValue();
            blockMask.Z = blockSp.Z - 0.5f;
            blockMask.A = 0x60;
            blockMask.AngleDeg = blockRot.GetNowValue();
            blockMask.ScaleX = blockMask.ScaleY = blockScale.GetNowValue();
            blockMask.Draw();
        }

        /// <summary>
        /// Timeline with interval 10: the block and mask travel and scale up during the first 10.
        /// The flash stays at alpha 128 through a further segment of 6, then fades to 0 while
        /// stretching.
        /// </summary>
        public void Start(Vector2 srcPos, Vector2 dstPos)
        {
            bDraw = true;

            sprite.X = dstPos.X;
            sprite.Y = dstPos.Y;

            int interval = 10;
            alphaAnim.Reset();
            alphaAnim.SetFrame(0, 128, interval);
            alphaAnim.SetFrame(1, 128, 6);
            alphaAnim.SetFrame(2, 0, 0);
            alphaAnim.SetForward();

            scaleAnim.Reset();
            scaleAnim.SetFrame(0, 0f, interval);
            scaleAnim.SetFrame(1, 0f, 6);
            scaleAnim.SetFrame(2, 4f, 0);
            scaleAnim.SetForward();


            blockMoveX.Reset();
            blockMoveX.SetFrame(0, srcPos.X, interval);
            blockMoveX.SetFrame(1, dstPos.X, 0);
            blockMoveX.SetForward();

            blockMoveY.Reset();
            blockMoveY.SetFrame(0, srcPos.Y, interval);
            blockMoveY.SetFrame(1, dstPos.Y, 0);
            blockMoveY.SetForward();

            blockScale.Reset();
            blockScale.SetFrame(0, 0f, interval);
            blockScale.SetFrame(1, 1f, 0);
            blockScale.SetForward();

            blockRot.Reset();
            blockRot.SetFrame(0, 0f, 6);
            blockRot.SetFrame(1, 359f, 0);
        }
    }
}
