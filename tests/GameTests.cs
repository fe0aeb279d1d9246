/*
 * Tests the game through one shared Game instance. The rendering test runs a single frame and
 * counts back-buffer colours, and the physics tests call GameObject.Update directly and check
 * velocity, position and tint. The Escape test launches the built executable as its own process
 * and drives it with xdotool, so it needs an X display with xdotool installed.
 */
using Microsoft.Xna.Framework;
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace SimpleMonoGame.Tests
{
    public class GameTests
    {
        // One Game per process, stored where GameObject constructors read it, as Program.Main does.
        static GameTests()
        {
            Program.game = new Game();
        }

        [Fact]
        public void StartDrawsTintedSpritesOnLightBlue()
        {
            Program.game.RunOneFrame();

            Assert.Equal(64, Program.game.texture.Width);
            // The back buffer is read as 1920x1080 in row-major order, so pixel (x, y) sits at
            // index y * 1920 + x.
            var pixels = new Color[1920 * 1080];
            Program.game.GraphicsDevice.GetBackBufferData(pixels);
            // Without a window manager only the 800x480 window at the bottom left reads back.
            int background = 0, tinted = 0;
            for (int y = 1080 - 480; y < 1080; y++)
            {
                for (int x = 0; x < 800; x++)
                {
                    var pixel = pixels[y * 1920 + x];
                    // Pixels that are neither the LightBlue background nor White count as tinted
                    // sprite pixels.
                    if (pixel == Color.LightBlue)
                    {
                        background++;
                    }
                    else if (pixel != Color.White)
                    {
                        tinted++;
                    }
                }
            }
            // More than half of the 384000 window pixels must be background.
            Assert.True(background > 800 * 480 / 2, $"{background} LightBlue pixels");
            Assert.True(tinted > 0);
        }

        /// <summary>
        /// Each row hits one edge: the velocity component is reversed and scaled by 0.8, then
        /// gravity adds 0.5 to vy. For example, vy 20 becomes -16 + 0.5 = -15.5. Position minus
        /// velocity recovers where the bounce placed the object.
        /// </summary>
        [Theory]
        [InlineData(1950, 500, 20, 0, 1899, 500, -16, 0.5f)]
        [InlineData(-5, 500, -20, 0, 1, 500, 16, 0.5f)]
        [InlineData(500, 1100, 0, 20, 500, 1049, 0, -15.5f)]
        [InlineData(500, -5, 0, -20, 500, 1, 0, 16.5f)]
        public void EdgeReversesSpeedKeepingEightyPercent(float x, float y, float vx, float vy, float bounceX, float bounceY, float newVx, float newVy)
        {
            var obj = new GameObject { position = new Vector2(x, y), velocity = new Vector2(vx, vy) };

            obj.Update();

            Assert.Equal(new Vector2(newVx, newVy), obj.velocity);
            Assert.Equal(new Vector2(bounceX, bounceY), obj.position - obj.velocity);
        }

        [Fact]
        public void UpdateAddsGravityAndTintsEachChannelWithin1To254()
        {
            var obj = new GameObject { position = new Vector2(500, 500), velocity = new Vector2(3, 2) };

            obj.Update();
            obj.Update();

            // Each update adds 0.5 gravity before moving, so y goes 500 + 2.5 + 3 = 505.5 and x
            // goes 500 + 3 + 3 = 506.
            Assert.Equal(new Vector2(3, 3), obj.velocity);
            Assert.Equal(new Vector2(506, 505.5f), obj.position);
            // A thousand further updates check that the tint never reaches 0 or 255 on any
            // channel.
            for (int i = 0; i < 1000; i++)
            {
                obj.Update();
                foreach (byte channel in new[] { obj.color.R, obj.color.G, obj.color.B })
                {
                    Assert.InRange(channel, (byte)1, (byte)254);
                }
            }
        }

        [Fact]
        public void EscapeQuits()
        {
            var start = new ProcessStartInfo(AppContext.BaseDirectory + "SimpleMonoGame") { WorkingDirectory = AppContext.BaseDirectory };
            using var game = Process.Start(start);

            // --sync blocks until the game window exists, so the keys reach it.
            Xdotool("search --sync --name SimpleMonoGame");
            // Held for half a second so that at least one frame sees it down.
            Xdotool("keydown Escape");
            Thread.Sleep(500);
            Xdotool("keyup Escape");

            bool exited = game.WaitForExit(20000);
            // The process is killed so that a hung game does not outlive the test.
            if (!exited)
            {
                game.Kill();
            }
            Assert.True(exited, "still running after Escape");
            Assert.Equal(0, game.ExitCode);
        }

        /// <summary>
        /// Runs one xdotool command and waits up to 30 seconds for it to finish.
        /// </summary>
        static void Xdotool(string arguments)
        {
            Process.Start("xdotool", arguments).WaitForExit(30000);
        }
    }
}
