using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace MUCcontrol
{
    /// <summary>
    /// The frames of an animated GIF (one frame for a still picture), shown one after the other:
    /// getNextFrame steps on, getFramerate gives the delay of the current frame in ms.
    /// </summary>
    public class GifImage
    {
        private readonly Image gif;
        private readonly FrameDimension dimension;
        private readonly int frameCount;
        private readonly int[] delays;
        public int currentFrame = 0;

        public GifImage(Image gif)
        {
            this.gif = gif;
            dimension = new FrameDimension(gif.FrameDimensionsList[0]);
            frameCount = Math.Max(1, gif.GetFrameCount(dimension));
            delays = new int[frameCount];
            // PropertyTagFrameDelay (0x5100): one 4-byte delay per frame, in 1/100 s
            try
            {
                byte[] raw = gif.GetPropertyItem(0x5100).Value;
                for (int i = 0; i < frameCount && i * 4 + 3 < raw.Length; i++)
                    delays[i] = BitConverter.ToInt32(raw, i * 4) * 10;
            }
            catch
            {
            }
        }

        public Image getNextFrame()
        {
            currentFrame = (currentFrame + 1) % frameCount;
            return getFrame(currentFrame);
        }

        public Image getFrame(int index)
        {
            gif.SelectActiveFrame(dimension, index % frameCount);
            return (Image)gif.Clone();
        }

        /// <summary>
        /// Delay of the current frame in ms (100 where the GIF gives none).
        /// </summary>
        public int getFramerate()
        {
            int d = delays[currentFrame];
            return d > 0 ? d : 100;
        }
    }
}
