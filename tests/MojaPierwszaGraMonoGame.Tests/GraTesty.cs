/*
 * Each test runs the real Game1 with game.Run() in a window on the X display (here Xvfb), while a
 * second thread finds the window by its title, holds keys with xdotool and then ends the game.
 * All tests stand in this one class, so only one game runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace MojaPierwszaGraMonoGame.Tests
{
    public class GraTesty
    {
        // Records efekt.World after every Update of Game1, and the back buffer of the first frame
        // that Game1 draws.
        class Rejestrator : DrawableGameComponent
        {
            public List<Matrix> światy = new List<Matrix>();
            public Color[] obraz;

            public Rejestrator(Game gra) : base(gra) { }

            public override void Update(GameTime gameTime)
            {
                światy.Add(Efekt((Game1)Game).World);
            }

            public override void Draw(GameTime gameTime)
            {
                if (obraz != null) return;
                var pp = GraphicsDevice.PresentationParameters;
                obraz = new Color[pp.BackBufferWidth * pp.BackBufferHeight];
                GraphicsDevice.GetBackBufferData(obraz);
            }
        }

        static BasicEffect Efekt(Game1 gra)
        {
            return (BasicEffect)typeof(Game1).GetField("efekt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gra);
        }

        static void Xdotool(string argumenty)
        {
            using (var p = Process.Start("xdotool", argumenty)) p.WaitForExit();
        }

        // Runs the game until it ends. Meanwhile, once the window has its title, each xdotool
        // command is given in turn (keys held for 0.4 s); if the game has not ended 2 s later, it
        // is ended from outside. Returns true when the game ended by itself.
        static bool Uruchom(Game1 gra, params string[] polecenia)
        {
            var koniec = new ManualResetEventSlim();
            bool sama = true;
            var wątek = new Thread(() =>
            {
                try
                {
                    Xdotool("search --sync --name \"Moja pierwsza gra MonoGame\" windowfocus --sync");
                    Thread.Sleep(500);
                    foreach (var polecenie in polecenia)
                    {
                        if (polecenie.StartsWith("windowsize"))
                            Xdotool("search --name \"Moja pierwsza gra MonoGame\" " + polecenie);
                        else
                        {
                            Xdotool("keydown " + polecenie);
                            Thread.Sleep(400);
                            Xdotool("keyup " + polecenie);
                        }
                        Thread.Sleep(300);
                    }
                }
                finally
                {
                    if (!koniec.Wait(2000)) { sama = false; gra.Exit(); }
                }
            });
            wątek.IsBackground = true;
            wątek.Start();
            // MonoGame deletes a disposed game's GL context only in the next game's run loop, after
            // SDL has been quit and started again, and that crashes in Mesa: the stale handles of
            // the previous game are dropped first.
            ((List<IntPtr>)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            try { gra.Run(); }
            finally { koniec.Set(); }
            wątek.Join();
            return sama;
        }

        static bool Bliskie(Matrix a, Matrix b, float tolerancja)
        {
            return Matrix.ToFloatArray(a).Zip(Matrix.ToFloatArray(b), (x, y) => Math.Abs(x - y)).Max() < tolerancja;
        }

        [Fact]
        public void StartPokazujeOświetlonyGlobusNaCzarnymTle()
        {
            using (var gra = new Game1())
            {
                var rejestrator = new Rejestrator(gra);
                gra.Components.Add(rejestrator);
                Uruchom(gra);

                var pp = gra.GraphicsDevice.PresentationParameters;
                int nrŚrodka = pp.BackBufferHeight / 2 * pp.BackBufferWidth + pp.BackBufferWidth / 2;
                Color środek = rejestrator.obraz[nrŚrodka];
                Assert.True(środek.R + środek.G + środek.B > 300, "środek: " + środek);
                // From one unit away the whole sphere reaches 0.504 of the half-height; its half
                // beyond the origin alone reaches only 0.45.
                Color brzeg = rejestrator.obraz[nrŚrodka - (int)(0.48f * pp.BackBufferHeight / 2)];
                Assert.True(brzeg.R + brzeg.G + brzeg.B > 60, "brzeg: " + brzeg);
                Assert.Equal(Color.Black, rejestrator.obraz[0]);
            }
        }

        [Fact]
        public void StrzałkiObracająGlobusAShiftObracaSzybciej()
        {
            using (var gra = new Game1())
            {
                var rejestrator = new Rejestrator(gra);
                gra.Components.Add(rejestrator);
                Uruchom(gra, "Left", "Right", "Up", "Down", "shift+Left");

                // Update multiplies each turn onto the right of World, so each update's turn is
                // the inverse of the previous World times the next.
                var obroty = rejestrator.światy.Zip(rejestrator.światy.Skip(1), (a, b) => Matrix.Invert(a) * b)
                    .Where(o => !Bliskie(o, Matrix.Identity, 1e-6f)).ToList();
                float krok = MathHelper.ToRadians(45f) / 1000f, krokZShiftem = MathHelper.ToRadians(45f) / 10f;
                var oczekiwane = new[]
                {
                    Matrix.CreateRotationY(krok), Matrix.CreateRotationY(-krok),
                    Matrix.CreateRotationX(krok), Matrix.CreateRotationX(-krok),
                    Matrix.CreateRotationY(krokZShiftem),
                };
                foreach (var o in oczekiwane)
                    Assert.Contains(obroty, obrót => Bliskie(obrót, o, 1e-5f));
                Assert.All(obroty, obrót => Assert.Contains(oczekiwane, o => Bliskie(obrót, o, 1e-5f)));
            }
        }

        [Fact]
        public void EscapeKończyGrę()
        {
            using (var gra = new Game1())
                Assert.True(Uruchom(gra, "Escape"));
        }

        [Fact]
        public void PoZmianieRozmiaruOknaRzutowanieMaNoweProporcje()
        {
            using (var gra = new Game1())
            {
                Uruchom(gra, "windowsize 900 300");

                Assert.Equal(new Rectangle(0, 0, 900, 300), gra.GraphicsDevice.Viewport.Bounds);
                var oczekiwane = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, 3f, 0.1f, 100f);
                Assert.True(Bliskie(Efekt(gra).Projection, oczekiwane, 1e-5f), "Projection: " + Efekt(gra).Projection);
            }
        }

        [Fact]
        public void DrugieUruchomienieWracaOdRazu()
        {
            bool nowy;
            using (var m = new Mutex(true, "MojaPierwszaGraMonoGame", out nowy))
            {
                Assert.True(nowy);
                var program = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "MojaPierwszaGraMonoGame"));
                program.RedirectStandardOutput = true;
                using (var p = Process.Start(program))
                {
                    bool wróciło = p.WaitForExit(10000);
                    if (!wróciło) p.Kill();
                    Assert.True(wróciło);
                    Assert.Equal(0, p.ExitCode);
                }
                m.ReleaseMutex();
            }
        }
    }
}
