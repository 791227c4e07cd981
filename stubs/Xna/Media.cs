// Stand-in for XNA Framework 3.1: video. The game's video is not here: a Video is a zero-length
// placeholder, and VideoPlayer plays it without showing anything (PlayPosition stays zero,
// GetTexture returns null; Stop ends nothing).
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal Video()
        {
        }
    }

    public sealed class VideoPlayer
    {
        public bool IsMuted { get; set; }
        public TimeSpan PlayPosition { get { return TimeSpan.Zero; } }

        public void Play(Video video)
        {
        }

        public void Stop()
        {
        }

        /// <summary>No frame is ever decoded.</summary>
        public Texture2D GetTexture()
        {
            return null;
        }
    }
}
