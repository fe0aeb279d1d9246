/*
 * Runs a full-screen 1920x1080 window that loads one image from disk and creates 100 objects
 * sharing that texture. Each frame it asks every object to move itself, then draws them all in
 * their current tint over a light blue background. Escape ends the game through the static
 * Program.game reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace SimpleMonoGame
{
    class Game : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager graphics;

        SpriteBatch batch;
        public Texture2D texture;

        static Random random = new Random();

        List<GameObject> gameObjects = new List<GameObject>();

        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = true;

            graphics.PreferredBackBufferWidth = 1920;
            graphics.PreferredBackBufferHeight = 1080;

            graphics.SynchronizeWithVerticalRetrace = true; 
            graphics.PreferMultiSampling = true;
            // With no device yet MonoGame asks for 32 samples, which no GL pixel format offers.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
            graphics.HardwareModeSwitch = true;

            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            batch = new SpriteBatch(GraphicsDevice);

            // The relative path is resolved against the process working directory, so the images
            // folder must sit where the game is started.
            var stream = System.IO.File.Open("images/mario_sun.png", System.IO.FileMode.Open);

            texture = Texture2D.FromStream(GraphicsDevice, stream);

            stream.Dispose();

            // The texture must be assigned before this loop, because each GameObject constructor
            // also reads Program.game.texture.
            for (int i = 0; i < 100; i++)
            {
                GameObject obj = new GameObject();
                obj.texture = texture;
                gameObjects.Add(obj);
            }
        }

        protected override void Update(GameTime gameTime)
        {
            // Objects move a fixed step per call, so speed follows the update rate rather than
            // elapsed time.
            for (int i = 0; i < gameObjects.Count; i++)
            {
                gameObjects[i].Update();
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                Program.game.Exit();
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.LightBlue);

            batch.Begin();
            
            foreach (var item in gameObjects)
            {
                batch.Draw(item.texture, item.position, item.color);
            }
             
            batch.End();
        }

        protected override void UnloadContent()
        {
            batch.Dispose();
        }
    }
}
