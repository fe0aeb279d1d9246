/*
 * Models a bouncing sprite. It starts at a random screen spot with a random velocity, and each
 * Update re-tints it, reflects and damps velocity at the edges, adds gravity, then moves.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace SimpleMonoGame
{
    class GameObject
    {
        static Random random = new Random();

        public Vector2 velocity;

        public Texture2D texture;
        public Vector2 position = new Vector2(0, 0);

        public Color color = Color.White;

        public int maxVelocity = 50;

        public GameObject()
        {
            texture = Program.game.texture;

            position = new Vector2(random.Next(0, 1920), random.Next(0, 1080));
            // Next excludes its upper bound, so each component lies between -50 and 49.
            velocity = new Vector2(random.Next(-maxVelocity, maxVelocity), random.Next(-maxVelocity, maxVelocity));
        }

        public void Update()
        {
            // Each channel gets 1 to 254 every frame, while alpha stays 255 from White.
            color.R = (byte)random.Next(1, 255);
            color.G = (byte)random.Next(1, 255);
            color.B = (byte)random.Next(1, 255);

            if (position.X > 1900)
            {
                // Reversing at 80% turns a velocity of 10 into -8. Clamping just inside the edge
                // stops the next frame from flipping it back.
                velocity.X *= -0.8f;
                position.X = 1899;
            }

            if (position.X < 0)
            {
                velocity.X *= -0.8f;
                position.X = 1;
            }

            if (position.Y > 1050)
            {
                velocity.Y *= -0.8f;
                position.Y = 1049;
            }

            if (position.Y < 0)
            {
                velocity.Y *= -0.8f;
                position.Y = 1;
            }

            velocity.Y += 0.5f;

            position += velocity;
        }
    }
}
