/*
 * Drives the frames of every animated AnimatedImage from one background thread. Subscribe reads
 * an image's frame count and per-frame delays (the GIF frame-delay property, in hundredths of a
 * second) and adds its handler; every tick advances the frame of each image whose delay has run
 * out and calls its handlers. The frame itself is selected later, on the image's own thread, by
 * FlushPending, because a GDI+ image must not be touched from two threads. Images with a single
 * frame or no time dimension are not animated.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;

namespace App
{
    internal static class EventDispatcher
    {
        private const int FrameDelayPropertyId = 0x5100;

        private const int TickMilliseconds = 50;

        private static readonly object sync = new object();

        private static readonly List<AnimationState> states = new List<AnimationState>();

        private static Thread thread;

        public static void Subscribe(AnimatedImage image, EventHandler handler)
        {
            // Nothing loaded (a failed load leaves the handle zero), nothing to animate.
            if (image.NativeHandle == IntPtr.Zero)
                return;

            lock (sync)
            {
                AnimationState state = states.FirstOrDefault(s => s.Image == image);
                if (state == null)
                {
                    int[] delays = ReadDelays(image);
                    if (delays == null)
                        return;
                    state = new AnimationState(image, delays);
                    states.Add(state);
                }
                state.Handlers += handler;

                if (thread == null)
                {
                    thread = new Thread(Run) { IsBackground = true, Name = nameof(EventDispatcher) };
                    thread.Start();
                }
            }
        }

        public static void Unsubscribe(AnimatedImage image, EventHandler handler)
        {
            lock (sync)
            {
                AnimationState state = states.FirstOrDefault(s => s.Image == image);
                if (state == null)
                    return;
                state.Handlers -= handler;
                if (state.Handlers == null)
                    states.Remove(state);
            }
        }

        /// <summary>
        /// Selects the frame that is due in every image of the calling thread whose frame moved on
        /// since the last call.
        /// </summary>
        public static void FlushPending()
        {
            lock (sync)
            {
                foreach (AnimationState state in states)
                {
                    if (!state.Pending || !state.Image.Dispatcher.CheckAccess())
                        continue;
                    state.Pending = false;
                    state.Image.GetFrameProperty(FrameDimension.Time, state.Frame);
                }
            }
        }

        /// <summary>
        /// One delay in milliseconds per frame, or null when the image has fewer than two frames
        /// in time. A missing or zero delay counts as one tick.
        /// </summary>
        private static int[] ReadDelays(AnimatedImage image)
        {
            if (!image.GetFrameDimensions().Contains(FrameDimension.Time.Guid))
                return null;
            int count = image.GetFrameCount(FrameDimension.Time);
            if (count < 2)
                return null;

            byte[] values = null;
            try
            {
                values = image.GetFrameImage(FrameDelayPropertyId)?.Value;
            }
            catch (ArgumentException)
            {
                // The image has no frame-delay property.
            }

            var delays = new int[count];
            for (int i = 0; i < count; i++)
            {
                int delay = values != null && values.Length >= 4 * (i + 1) ? BitConverter.ToInt32(values, 4 * i) * 10 : 0;
                delays[i] = Math.Max(delay, TickMilliseconds);
            }
            return delays;
        }

        private static void Run()
        {
            while (true)
            {
                Thread.Sleep(TickMilliseconds);
                var due = new List<AnimationState>();
                lock (sync)
                {
                    if (states.Count == 0)
                    {
                        thread = null;
                        return;
                    }
                    foreach (AnimationState state in states)
                    {
                        state.Elapsed += TickMilliseconds;
                        if (state.Elapsed < state.Delays[state.Frame])
                            continue;
                        state.Elapsed = 0;
                        state.Frame = (state.Frame + 1) % state.Delays.Length;
                        state.Pending = true;
                        due.Add(state);
                    }
                }
                // Handlers run outside the lock, so they may subscribe or unsubscribe.
                foreach (AnimationState state in due)
                    state.Handlers?.Invoke(state.Image, EventArgs.Empty);
            }
        }

        private sealed class AnimationState
        {
            public AnimationState(AnimatedImage image, int[] delays)
            {
                Image = image;
                Delays = delays;
            }

            public AnimatedImage Image { get; }

            public int[] Delays { get; }

            public EventHandler Handlers;

            public int Frame;

            public int Elapsed;

            public bool Pending;
        }
    }
}
