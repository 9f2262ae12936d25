/*
 * Wraps one SDK sound player together with the Sound.Resource and group ID it was created under.
 * Playback settings and status pass straight through to the wrapped player, while Stop goes
 * through the resource's StopSE instead of the player.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace Mellavia
{
    /***
     * サウンドプレイヤークラス
     * SDKのサウンドプレイヤーをラップして、GroupAddAtとかグループとかさわれるようにする
     */
    public class SoundPlayer : IDisposable
    {
        private Sce.PlayStation.Core.Audio.SoundPlayer mPlayer;
        private int mGroupID;
        private Sound.Resource mResource;

        /// <summary>
        /// The wrapped player is passed in rather than created, and Dispose releases it, so this
        /// wrapper takes responsibility for it.
        /// </summary>
        public SoundPlayer( Sound.Resource resource, int group, Sce.PlayStation.Core.Audio.SoundPlayer player )
        {
            mResource = resource;
            mGroupID = group; 
            mPlayer = player;
        }

        public void Dispose()
        {
            mPlayer.Dispose();
        }

        public void Play()
        {
            mPlayer.Play();
        }

        /// <summary>
        /// Stops the SDK player directly, without the resource; Stop below routes through
        /// Sound.Resource.StopSE with this wrapper.
        /// </summary>
        public void StopPlayer()
        {
            mPlayer.Stop();
        }

        public void Stop()
        {
            mResource.StopSE( this );
        }

        public SoundStatus Status
        {
            get
            {
                return mPlayer.Status;
            }
        }

        public float Volume
        {
            set
            {
                mPlayer.Volume = value;
            }

            get
            {
                return mPlayer.Volume;
            }
        }

        public float Pan
        {
            set
            {
                mPlayer.Pan = value;
            }

            get
            {
                return mPlayer.Pan;
            }
        }

        public bool Loop
        {
            set
            {
                mPlayer.Loop = value;
            }

            get
            {
                return mPlayer.Loop;
            }
        }
        
        public float PlaybackRate
        {
            set
            {
                mPlayer.PlaybackRate = value;
            }

            get
            {
                return mPlayer.PlaybackRate;
            }
        }

        public Sound.Resource   Resource
        {
            get
            {
                return mResource;
            }
        }

        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        public int GroupID
        {
            get
            {
                return mGroupID;
            }
        }
    }
}
