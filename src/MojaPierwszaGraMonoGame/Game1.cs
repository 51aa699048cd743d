/*
 * Shows a lit, textured sphere and turns it from the keyboard. One BasicEffect, efekt, carries all
 * shared state: Initialize creates it with the starting tilt, camera, projection, lighting and
 * rasterizer state, and LoadContent then adds the texture. Update changes only efekt.World,
 * multiplying in small rotations. Draw clears the screen and hands efekt to sfera.Rysuj, so every
 * change to World appears on the next frame. The resize handler replaces only the projection.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MojaPierwszaGraMonoGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        BasicEffect efekt;
        
        //sfera
        SferaZBuforemIndeksow sfera = null;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The handler is attached here in the constructor, but it uses efekt, which is only
            // created later in Initialize.
            Window.ClientSizeChanged += Window_ClientSizeChanged;
        }
        private void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            //setting to stay even if there's window resizing
            FieldInfo info = typeof(OpenTKGameWindow).GetField("updateClientBounds", BindingFlags.Instance | BindingFlags.NonPublic);
            if (info != null) info.SetValue(this.Window, false);

            // Rebuilds the projection from the new viewport proportions, so the globe does not
            // stretch. For example, a 1280x720 viewport gives an aspect ratio of about 1.78.
            efekt.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, graphics.GraphicsDevice.Viewport.AspectRatio, 0.1f, 100f);
        }
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            //stworzenie BasicEffect a
                efekt = new BasicEffect(graphics.GraphicsDevice);
                // Vertex colours are multiplied into the result, so the sphere is built with
                // Color.White to leave the texture colours unchanged.
                efekt.VertexColorEnabled = true;  //wcześniej kolory trzeba przypisać w klasie BasicVertexColor
                //poniżej przeniesione z Draw:
                efekt.World = Matrix.Identity;
                // The world matrix starts with a 1 radian (about 57 degrees) turn about Z. The -45
                // degree tilt about X is then applied after it.
                efekt.World *= Matrix.CreateRotationZ(1f); //świat liczony w kierunku przeciwnym do ruchu wskazówek
                //nachylenie o 45 stopni z góry (globus)

                efekt.World *= Matrix.CreateRotationX(MathHelper.ToRadians(-45f)); //nachylenie w kierunku pionu w stronę użytkownika

                // The camera sits one unit from the origin on +Z and looks at it, with Y as up.
                efekt.View = Matrix.CreateLookAt(new Vector3(0.0f, 0.0f, 1.0f), Vector3.Zero, Vector3.Up);  //dalej w stronę gracza +1

                efekt.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, graphics.GraphicsDevice.Viewport.AspectRatio, 0.1f, 100f);



                //oświetlenie

                efekt.EnableDefaultLighting();
                efekt.PreferPerPixelLighting = true;  //polepszenie jakości światła

                var uklad = graphics.GraphicsDevice;  //odnośnik do silnika graficznego
                var stan = new RasterizerState();
                // No culling, so triangles are drawn whichever way their winding faces.
                stan.CullMode = CullMode.None;
                stan.FillMode = FillMode.Solid;
                uklad.RasterizerState = stan;
    
            //okno
            this.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 75.0);
            // With a variable time step, Update and Draw run as often as they can. Because each
            // turn below is a fixed angle per call, the turning speed follows the frame rate.
            this.IsFixedTimeStep = false;
            this.Window.Title = "Moja pierwsza gra MonoGame";
            this.Window.AllowUserResizing = true;



                  // The sphere gets the same device that received the rasterizer state above.
                  sfera = new SferaZBuforemIndeksow(uklad, 0.45f, 100,
                       100, Color.White);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // This must run after Initialize, because efekt is created there.
            efekt.Texture = Content.Load<Texture2D>("earthmap1k");

            efekt.TextureEnabled = true;
    }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // While the window is not focused, key presses are ignored.
            if (this.IsActive == false) return;

            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape)) Exit();


            if (Keyboard.GetState().IsKeyDown(Keys.Escape)) Exit();

            // This is the divisor for the per-frame step. Without Shift, 45 degrees divided by
            // 1000 gives 0.045 degrees per Update. With Shift, the divisor is 10, giving 4.5
            // degrees.
            float podzialkaObrotuMacierzy = 1000f;

            if (Keyboard.GetState().IsKeyDown(Keys.LeftShift) || Keyboard.GetState().IsKeyDown(Keys.RightShift))
                podzialkaObrotuMacierzy = 10f;

            // Each new rotation is multiplied onto the right, so it turns the already tilted globe
            // about the fixed world axes, not its own axes.
            if (Keyboard.GetState().IsKeyDown(Keys.Left)) efekt.World *= Matrix.CreateRotationY(MathHelper.ToRadians(45f) / podzialkaObrotuMacierzy);

            if (Keyboard.GetState().IsKeyDown(Keys.Right)) efekt.World *= Matrix.CreateRotationY(-MathHelper.ToRadians(45f) / podzialkaObrotuMacierzy);

            if (Keyboard.GetState().IsKeyDown(Keys.Up)) efekt.World *= Matrix.CreateRotationX(MathHelper.ToRadians(45f) / podzialkaObrotuMacierzy);

            if (Keyboard.GetState().IsKeyDown(Keys.Down)) efekt.World *= Matrix.CreateRotationX(-MathHelper.ToRadians(45f) / podzialkaObrotuMacierzy);

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // This replaces the window title, and nothing in this class sets the original title
            // back.
            if (gameTime.IsRunningSlowly)
                Window.Title = "Running slowly!";

            // When the window is unfocused, the method returns before clearing and before
            // base.Draw, so the last frame stays on screen.
            if (this.IsActive == false) return;

            GraphicsDevice device = graphics.GraphicsDevice;
            device.Clear(Color.Black);

            // Rysuj receives efekt with its current World, View, Projection and texture.
            sfera.Rysuj(efekt);
            base.Draw(gameTime);
        }
    }
}
