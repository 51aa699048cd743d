/*
 * Builds a sphere of the given radius, centred at the origin, as a grid of shared vertices: one
 * ring per latitude step from the +Z pole to the −Z pole. Each vertex carries a position, an
 * outward normal, texture coordinates and a colour. An index buffer pairs each vertex with the one
 * in the same column of the next ring, so every band between two rings reads as a triangle strip.
 * The constructor fills both GPU buffers, and Rysuj draws one strip per band using the section
 * counts it stored.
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
using MojaDrugaGraMonoGame;

namespace MojaPierwszaGraMonoGame
{
    class SferaZBuforemIndeksow
    {
        private GraphicsDevice gd;
        private float promień;
        private int liczbaSekcjiNaRównoleżnikach;
        private int liczbaSekcjiNaPołudnikach;

        private VertexBuffer buforWerteksów = null;
        private IndexBuffer buforIndeksów = null;

        public SferaZBuforemIndeksow(GraphicsDevice gd, float promień, int liczbaSekcjiNaRównoleżnikach, int liczbaSekcjiNaPołudnikach, Color kolor)
        {
            this.gd = gd;
            this.promień = promień;
            this.liczbaSekcjiNaRównoleżnikach = liczbaSekcjiNaRównoleżnikach;
            this.liczbaSekcjiNaPołudnikach = liczbaSekcjiNaPołudnikach;

            // Rings and columns are both inclusive, so 4 azimuth sections and 2 latitude sections
            // give 5 × 3 = 15 vertices, with ring k starting at k * 5.
            int liczbaWerteksów = (liczbaSekcjiNaRównoleżnikach + 1) * (liczbaSekcjiNaPołudnikach + 1);
            List<VertexPositionNormalTextureColor> tablicaWerteksów =
                new List<VertexPositionNormalTextureColor>(liczbaWerteksów);


            // dodawanie do tablicy nastpnych kolejnych werteksów pasm pomiędzy południkami
            double kąt_pomiędzy_południkami = Math.PI / liczbaSekcjiNaPołudnikach;
            double kąt_pomiędzy_równoleżnikami = 2.0 * Math.PI / liczbaSekcjiNaRównoleżnikach;
            double kąt_poł;
            double kąt_ró;
            for (int nr_poł = 0; nr_poł <= liczbaSekcjiNaPołudnikach; nr_poł++)
            {
                kąt_poł = nr_poł * kąt_pomiędzy_południkami;
                float z = (float)(promień * (Math.Cos(kąt_poł)));                // udział promienia kuli na oś Z
                float promień_równoleżnika = (float)(promień * (Math.Sin(kąt_poł))); // w połowie długości promienia kuli, kula jest najbardziej "roztrzepana" 

                for (int nr_ró = 0; nr_ró <= liczbaSekcjiNaRównoleżnikach; nr_ró++)
                {
                    kąt_ró = nr_ró * kąt_pomiędzy_równoleżnikami;

                    // The azimuth runs up to 2π inclusive, so the seam column is stored twice,
                    // once with U = 1 and once with U = 0. Because y is negated, the azimuth turns
                    // clockwise when seen from +Z.
                    Vector3 położenie = new Vector3(promień_równoleżnika * (float)Math.Cos(kąt_ró), -promień_równoleżnika * (float)Math.Sin(kąt_ró), z);
                    // Normalizing the position gives the outward normal because the sphere is
                    // centred at the origin.
                    Vector3 normalny = Vector3.Normalize(położenie);
                    // U falls from 1 to 0 around the ring, and V rises from 0 at the +Z pole to 1
                    // at the −Z pole.
                    Vector2 wsp_tekstury = new Vector2((float)(1 - kąt_ró / (2 * Math.PI)), (float)((kąt_poł / Math.PI)));
                    tablicaWerteksów.Add(new VertexPositionNormalTextureColor(położenie, normalny, wsp_tekstury, kolor));
                }
            }
            ZbudujBuforWerteksów(tablicaWerteksów.ToArray());

            // dodawanie do tablicy indeksów werteksów w odpowiedniej kolejności 
            // tak żeby mogły one zostać narysowane za pomocą schematu Triangle Strip 

            int liczbaIndeksówNaJednoPołudnikowePasmo = 2 * (liczbaSekcjiNaRównoleżnikach + 1);
            int liczbaWszystkichIndeksów = liczbaIndeksówNaJednoPołudnikowePasmo * liczbaSekcjiNaPołudnikach;
            List<int> tablicaIndeksów = new List<int>(liczbaWszystkichIndeksów);

            // i runs over every vertex except those in the last ring and pairs each with the same
            // column one ring further south. With 4 and 2 sections, i = 0..4 gives (0, 5) … (4, 9)
            // for band 0, and i = 5..9 gives (5, 10) … (9, 14) for band 1, ending at the last
            // vertex.
            for (int i = 0; i < liczbaWszystkichIndeksów / 2; i++)
            {
                tablicaIndeksów.Add(i);
                tablicaIndeksów.Add(i + (liczbaSekcjiNaRównoleżnikach + 1));
            }

            ZbudujBuforIndeksów(tablicaIndeksów.ToArray());
        }
        private void ZbudujBuforWerteksów(VertexPositionNormalTextureColor[] tablicaWerteksów)
        {
            buforWerteksów = new VertexBuffer(gd, VertexPositionNormalTextureColor.VertexDeclaration, tablicaWerteksów.Length, BufferUsage.WriteOnly);
            buforWerteksów.SetData<VertexPositionNormalTextureColor>(tablicaWerteksów);
        }
        private void ZbudujBuforIndeksów(int[] tablicaIndeksów)
        {
            buforIndeksów = new IndexBuffer(gd, IndexElementSize.ThirtyTwoBits, tablicaIndeksów.Length, BufferUsage.WriteOnly);
            buforIndeksów.SetData<int>(tablicaIndeksów);
        }
        public void Rysuj(Effect efekt)
        {
            // Here the count is the number of indices per band, 2 * (sections + 1), used as the
            // stride to each band's start in the index buffer. With 4 sections a strip of 10
            // indices draws 8 triangles.
            int liczbaWerteksów = (liczbaSekcjiNaRównoleżnikach + 1) * 2;
            foreach (EffectPass pass in efekt.CurrentTechnique.Passes)
            {
                pass.Apply();
                gd.Indices = buforIndeksów;
                gd.SetVertexBuffer(buforWerteksów);

                for (int i = 0; i < liczbaSekcjiNaPołudnikach; i++)
                {
                    gd.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0, liczbaWerteksów, i * liczbaWerteksów, liczbaSekcjiNaRównoleżnikach * 2/*liczba trójkątów*/);
                }
            }
        }
    }
}
