/*
 * Builds triangle-strip meshes for surfaces of revolution around the Z axis (truncated cone,
 * cylinder, cone, flat ring, filled circle and two kinds of sphere) and draws them with a given
 * effect. Every shape comes from one routine that lays out a pair of ring vertices per angular
 * step; the public factories only choose the two radii, the base height and the band height. Each
 * factory creates an instance through the private constructor, which fixes the per-band vertex and
 * triangle counts. It then uploads the vertices to a GPU buffer and, for one sphere variant, the
 * indices too. Rysuj picks the draw path from a flag set at creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MojaPierwszaGraMonoGame
{

    class Kwadryka
    {
        private GraphicsDevice gd;
        /// <summary>
        /// These per-band counts are fixed by the constructor. Drawing uses them both as the strip
        /// length and as the stride from one band to the next.
        /// </summary>
        private int liczbaWerteksówWPaśmie;
        private int liczbaTrójkątówWPaśmie;

        private VertexBuffer buforWerteksów = null;
        private IndexBuffer buforIndeksów = null;

        /// <summary>
        /// Number of bands drawn. It stays 1 for the single-band shapes and is set to the latitude
        /// section count by the sphere factories.
        /// </summary>
        private int liczbaPasm = 1;
        /// <summary>
        /// Set only by StwórzSferęZBuforemIndeksów. Rysuj uses it to choose the indexed path,
        /// because no other shape gets an index buffer.
        /// </summary>
        private bool czySferaZBuforemIndeksów = false;

        private Kwadryka(GraphicsDevice gd, int liczbaSekcji)
        {
            this.gd = gd;
            // A strip of V vertices gives V - 2 triangles. With 8 sections a band has 16 triangles
            // over 18 vertices, which matches the 2 * (sections + 1) vertices the builder emits
            // per band.
            liczbaTrójkątówWPaśmie = 2 * liczbaSekcji;
            liczbaWerteksówWPaśmie = 2 + liczbaTrójkątówWPaśmie;

        }
        private static VertexPositionColor[] BudujTablicęWerteksówŚciętegoStożka(float promieńDolny, float promieńGórny, float położeniePodstawy, float wysokość, int liczbaSekcji, Color kolor)
        {
            // Runs sections + 1 steps, so the last pair, at angle 2π, repeats the first pair's
            // positions and closes the seam. With 4 sections the step is π/2 and vertices 8 and 9
            // sit where 0 and 1 do.
            int liczbaWszystkichWerteksów = 2 * (liczbaSekcji + 1);
            VertexPositionColor[] tablicaWerteksów = new VertexPositionColor[liczbaWszystkichWerteksów];
            float krok_kątowy = (float)(2.0 * Math.PI) / (liczbaSekcji);

            for (int i = 0; i <= liczbaSekcji; i++)
            {
                float k = i * krok_kątowy;
                Vector3 wspólnaCzęść = new Vector3((float)Math.Cos(k), (float)Math.Sin(k), 0);

                // Even slots hold the lower ring at the base height and odd slots hold the upper
                // ring. Read in order, the vertices zigzag between the rings as a triangle strip
                // needs.
                tablicaWerteksów[2 * i].Position = promieńDolny * wspólnaCzęść + położeniePodstawy * Vector3.UnitZ;
                tablicaWerteksów[2 * i].Color = kolor;

                tablicaWerteksów[2 * i + 1].Position = promieńGórny * wspólnaCzęść + (położeniePodstawy + wysokość) * Vector3.UnitZ;
                tablicaWerteksów[2 * i + 1].Color = kolor;

            }
            return tablicaWerteksów;
        }

        /// <summary>
        /// Shared by the single-band factories, which produce one band, one vertex buffer and no
        /// index buffer.
        /// </summary>
        private static Kwadryka StwórzKwadrykę(GraphicsDevice gd, float promieńDolny, float promieńGórny, float położeniePodstawy, float wysokość, int liczbaSekcji, Color kolor)
        {
            Kwadryka k = new Kwadryka(gd, liczbaSekcji);
            VertexPositionColor[] tablicaWerteksów = BudujTablicęWerteksówŚciętegoStożka(promieńDolny, promieńGórny, położeniePodstawy, wysokość, liczbaSekcji, kolor);
            k.ZbudujBuforWerteksów(tablicaWerteksów);
            return k;
        }

        public static Kwadryka StwórzŚciętyStożek(GraphicsDevice gd, float promieńDolny, float promieńGórny, float położeniePodstawy, float wysokość, int liczbaSekcji, Color kolor)
        {
            return StwórzKwadrykę(gd, promieńDolny, promieńGórny, położeniePodstawy, wysokość, liczbaSekcji, kolor);
        }

        public static Kwadryka StwórzWalec(GraphicsDevice gd, float promień, float położeniePodstawy, float wysokość, int liczbaSekcji, Color kolor)
        {
            return StwórzKwadrykę(gd, promień, promień, położeniePodstawy, wysokość, liczbaSekcji, kolor);
        }

        public static Kwadryka StwórzStożek(GraphicsDevice gd, float promieńDolny, float położeniePodstawy, float wysokość, int liczbaSekcji, Color kolor)
        {
            // A top radius of 0 collapses every upper vertex onto the apex at (0, 0, base +
            // height).
            return StwórzKwadrykę(gd, promieńDolny, 0, położeniePodstawy, wysokość, liczbaSekcji, kolor);
        }

        public static Kwadryka StwórzDysk(GraphicsDevice gd, float promieńWewnętrzny, float promieńZewnętrzny, float położeniePodstawy, int liczbaSekcji, Color kolor)
        {
            // With zero height both rings lie in the plane z = base, the outer ring taken as the
            // lower and the inner as the upper, which gives a flat ring. StwórzKoło does the same
            // with an inner radius of 0 to fill the whole circle.
            return StwórzKwadrykę(gd, promieńZewnętrzny, promieńWewnętrzny, położeniePodstawy, 0, liczbaSekcji, kolor);
        }

        public static Kwadryka StwórzKoło(GraphicsDevice gd, float promień, float położeniePodstawy, int liczbaSekcji, Color kolor)
        {
            return StwórzKwadrykę(gd, promień, 0, położeniePodstawy, 0, liczbaSekcji, kolor);
        }

        /// <summary>
        /// Funkcja do wykorzystania gdy sfera jest narysowana za pomocą polygonów(==podziału na figury proste i trójkąty)
        /// </summary>
        public static Kwadryka StwórzSferę(GraphicsDevice gd, float promień, int liczbaSekcjiNaRównoleżnikach, int liczbaSekcjiNaPołudnikach, Color kolor)
        {

            Kwadryka k = new Kwadryka(gd, liczbaSekcjiNaRównoleżnikach);
            k.liczbaPasm = liczbaSekcjiNaPołudnikach;
            List<VertexPositionColor> tablicaWerteksów = new List<VertexPositionColor>(k.liczbaPasm * k.liczbaWerteksówWPaśmie);

            // Splits the polar angle, from 0 at the +Z pole to π, into equal steps. Each iteration
            // builds the band between one step and the next as a truncated cone, with radii R·sin
            // and heights R·cos of those angles. For example, with 2 sections the first band runs
            // from the pole (z = R, radius 0) down to the equator (z = 0, radius R).
            double kąt_pomiędzy_południkami = Math.PI / liczbaSekcjiNaPołudnikach;
            double kąt_północny;
            double kąt_południowy;
            for (int nr_poł = 0; nr_poł <= liczbaSekcjiNaPołudnikach; nr_poł++)
            {
                kąt_północny = nr_poł * kąt_pomiędzy_południkami;
                kąt_południowy = (nr_poł + 1) * kąt_pomiędzy_południkami;
                float z_północny = (float)(promień * (Math.Cos(kąt_północny)));
                float z_południowy = (float)(promień * (Math.Cos(kąt_południowy)));
                float promień_północny = (float)(promień * (Math.Sin(kąt_północny)));
                float promień_południowy = (float)(promień * (Math.Sin(kąt_południowy)));

                // The southern ring is passed as the lower one and the height is z_north −
                // z_south. Because each band has the same length, band k starts at vertex k *
                // liczbaWerteksówWPaśmie, the offset RysujBezBuforaIndeksów draws from.
                VertexPositionColor[] jednoPoołudnikowePasmo = BudujTablicęWerteksówŚciętegoStożka(promień_południowy, promień_północny /*promiene dolny,górny*/, z_południowy, z_północny - z_południowy /*wysokość*/, liczbaSekcjiNaRównoleżnikach, kolor);
                tablicaWerteksów.AddRange(jednoPoołudnikowePasmo);
            }

            k.ZbudujBuforWerteksów(tablicaWerteksów.ToArray());
            return k;
        }

        /// <summary>
        /// Sfera podzielona na pasma
        /// </summary>
        public static Kwadryka StwórzSferęZBuforemIndeksów(GraphicsDevice gd, float promień, int liczbaSekcjiNaRównoleżnikach, int liczbaSekcjiNaPołudnikach, Color kolor)
        {
            Kwadryka k = new Kwadryka(gd, liczbaSekcjiNaRównoleżnikach);
            k.czySferaZBuforemIndeksów = true;
            k.liczbaPasm = liczbaSekcjiNaPołudnikach;
            List<VertexPositionColor> tablicaWerteksów = new List<VertexPositionColor>(k.liczbaPasm / 2 * k.liczbaWerteksówWPaśmie);

            // dodawanie pasm pomiędzy południkami
            double kąt_pomiędzy_południkami = Math.PI / liczbaSekcjiNaPołudnikach;
            double kąt_północny;
            double kąt_południowy;
            // Only even-numbered bands get vertices. The odd bands between them are formed later
            // from indices into their neighbours' rings, so the vertex buffer holds about half the
            // bands.
            for (int nr_poł = 0; nr_poł <= liczbaSekcjiNaPołudnikach; nr_poł += 2)
            {
                kąt_północny = nr_poł * kąt_pomiędzy_południkami;
                kąt_południowy = (nr_poł + 1) * kąt_pomiędzy_południkami;
                float z_północny = (float)(promień * (Math.Cos(kąt_północny)));
                float z_południowy = (float)(promień * (Math.Cos(kąt_południowy)));
                float promień_północny = (float)(promień * (Math.Sin(kąt_północny)));
                float promień_południowy = (float)(promień * (Math.Sin(kąt_południowy)));

                // Replaces the caller's colour by band number: band 0 is red, band 2 blue, and
                // later bands keep the colour left from the previous iteration.
                switch (nr_poł)
                {
                    case 0:
                        kolor = Color.Red;
                        break;
                    case 1:
                        kolor = Color.Green;
                        break;
                    case 2:
                        kolor = Color.Blue;
                        break;
                }

                VertexPositionColor[] jednoPoołudnikowePasmo = BudujTablicęWerteksówŚciętegoStożka(promień_południowy, promień_północny /*promiene dolny,górny*/, z_południowy, z_północny - z_południowy /*wysokość*/, liczbaSekcjiNaRównoleżnikach, kolor);

                tablicaWerteksów.AddRange(jednoPoołudnikowePasmo);
            }

            k.ZbudujBuforWerteksów(tablicaWerteksów.ToArray());

            // dodawanie do tablicy indeksów werteksów w odpowiedniej kolejności

            List<int> tablicaIndeksów = new List<int>(k.liczbaPasm * k.liczbaWerteksówWPaśmie);

            // nie można współdzielić wierzchołków i z tego powodu trzeba rozdzielić iteratory na dwie pętle i w drugiej dodawać w inny sposób werteksy

            for (int m = 0; m <= liczbaSekcjiNaPołudnikach; m += 2)
            {
                for (int i = 0; i <= liczbaSekcjiNaRównoleżnikach; i++)
                {
                    // Stored band m / 2 starts at vertex m * (sections + 1), because each stored
                    // band is 2 * (sections + 1) vertices long. This loop emits that band's
                    // vertices in their own strip order.
                    int n = 2 * i + m * (liczbaSekcjiNaRównoleżnikach + 1);
                    tablicaIndeksów.Add(n);
                    tablicaIndeksów.Add(n + 1);
                }

                // Each index group is 2 * (sections + 1) long, the same as liczbaWerteksówWPaśmie.
                // As a result, the groups land in latitude order: band 0, band 1, band 2 and so
                // on.
                if (m + 1 < k.liczbaPasm)
                {
                    for (int i = 0; i <= liczbaSekcjiNaRównoleżnikach; i++) // dodawanie indeksów pasma drugiego i innych nieparzystych 
                    {
                        int n = 2 * i + m * (liczbaSekcjiNaRównoleżnikach + 1);
                        tablicaIndeksów.Add(n);
                        // The odd band m + 1 is stitched from the two rings that bound it: the
                        // southern ring of band m (even slot n) and the northern ring of band m +
                        // 2 (the odd slot 2 * (sections + 1) further on). With 4 sections the
                        // pairs are (0, 11), (2, 13) … (8, 19).
                        tablicaIndeksów.Add(n + 2 * (liczbaSekcjiNaRównoleżnikach + 1) + 1);
                    }
                }
            }

            k.ZbudujBuforIndeksów(tablicaIndeksów.ToArray());
            return k;
        }

        private void ZbudujBuforWerteksów(VertexPositionColor[] tablicaWerteksów)
        {
            // The buffer is sized to exactly the array passed in and filled in one SetData call.
            buforWerteksów = new VertexBuffer(gd, VertexPositionColor.VertexDeclaration, tablicaWerteksów.Length, BufferUsage.WriteOnly);
            buforWerteksów.SetData<VertexPositionColor>(tablicaWerteksów);

        }
        private void ZbudujBuforIndeksów(int[] tablicaIndeksów)
        {
            // Indices are 32-bit to match the int array uploaded next.
            buforIndeksów = new IndexBuffer(gd, IndexElementSize.ThirtyTwoBits, tablicaIndeksów.Length, BufferUsage.WriteOnly);
            buforIndeksów.SetData<int>(tablicaIndeksów);
        }

        public void RysujBezBuforaIndeksów(Effect efekt)
        {
            foreach (EffectPass pass in efekt.CurrentTechnique.Passes)
            {
                pass.Apply();
                gd.SetVertexBuffer(buforWerteksów);

                // Makes one draw call per band, each starting at that band's first vertex, so no
                // triangles join the end of one band to the start of the next. Single-band shapes
                // draw once.
                for (int k = 0; k < liczbaPasm; k++)
                {
                    gd.DrawPrimitives(PrimitiveType.TriangleStrip, k * liczbaWerteksówWPaśmie, liczbaTrójkątówWPaśmie);
                }
            }
        }

        public void RysujZBuforemIndeksów(Effect efekt)
        {
            foreach (EffectPass pass in efekt.CurrentTechnique.Passes)
            {
                pass.Apply();
                gd.Indices = buforIndeksów;
                gd.SetVertexBuffer(buforWerteksów);


                for (int i = 0; i < liczbaPasm; i++)
                {
                    // Strip i starts at index i * liczbaWerteksówWPaśmie, which is the i-th index
                    // group, laid out in latitude order by the index builder.
                    gd.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0, liczbaWerteksówWPaśmie, i * liczbaWerteksówWPaśmie, liczbaTrójkątówWPaśmie);
                }

            }
        }
        public void Rysuj(Effect efekt)
        {
            // Shapes other than the indexed sphere have no index buffer, so they must take the
            // non-indexed path.
            if (!czySferaZBuforemIndeksów)
                RysujBezBuforaIndeksów(efekt);
            else
                RysujZBuforemIndeksów(efekt);
        }

    }
}
