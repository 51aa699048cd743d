/*
 * Builds a single-colour sphere centred at the origin with its poles on the z axis, and draws it
 * band by band as triangle strips. The constructor writes rings of vertices from the top pole down
 * into a vertex buffer. It then writes each vertex paired with the one below it into an index
 * buffer. Rysuj depends on that pairing layout and draws one strip per band for every pass of the
 * given effect.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MojaPierwszaGraMonoGame
{
    internal class SferaZBuforemIndeksów
    {
        private GraphicsDevice gd;
        private float promień;
        private int liczbaSekcjiNaRównoleżnikach;
        private int liczbaSekcjiNaPołudnikach;
        private VertexBuffer buforWerteksów = null;
        private IndexBuffer buforIndeksów = null;

        public SferaZBuforemIndeksów(GraphicsDevice gd, float promień,
          int liczbaSekcjiNaRównoleżnikach,
          int liczbaSekcjiNaPołudnikach,
          Color kolor)
        {
            this.gd = gd;
            this.promień = promień;
            this.liczbaSekcjiNaRównoleżnikach = liczbaSekcjiNaRównoleżnikach;
            this.liczbaSekcjiNaPołudnikach = liczbaSekcjiNaPołudnikach;

            // Each ring repeats its first point at angle 2π so a band's strip can close the seam;
            // with 8 and 4 sections this gives 9 × 5 = 45 vertices.
            int liczbaWerteksów = (liczbaSekcjiNaRównoleżnikach + 1) *
              (liczbaSekcjiNaPołudnikach + 1);

            List<VertexPositionColor> wierzchołki =
                new List<VertexPositionColor>(liczbaWerteksów);

            double ds = Math.PI / liczbaSekcjiNaPołudnikach;
            double dt = 2 * Math.PI / liczbaSekcjiNaRównoleżnikach;

            for (int s = 0; s <= liczbaSekcjiNaPołudnikach; s++)
            {
                double ks = s * ds;
                // At the first and last s, ro is zero up to rounding, so the whole ring collapses
                // onto a pole at z = ±promień.
                float zeta = (float)(promień * Math.Cos(ks));
                float ro = (float)(promień * Math.Sin(ks));
                for (int t = 0; t <= liczbaSekcjiNaRównoleżnikach; t++)
                {
                    double kt = t * dt;
                    int v = t + s * (liczbaSekcjiNaRównoleżnikach + 1);

                    Vector3 pozycja = new Vector3(
                      ro * (float)Math.Cos(kt), -ro * (float)Math.Sin(kt), zeta);

                    wierzchołki.Add(new VertexPositionColor(pozycja, kolor));
                }
            }
            ZbudujBuforWerteksów(wierzchołki.ToArray());

            // Indeksy
            int wierzchołkówNaJednymSegmencie_TS =
                2 * (liczbaSekcjiNaRównoleżnikach + 1);

            int liczbaIndeksów = wierzchołkówNaJednymSegmencie_TS *
                liczbaSekcjiNaPołudnikach;

            List<int> idxs = new List<int>(liczbaIndeksów);

            // Each step pairs vertex ts with the same column on the next ring; with 4 sections the
            // list starts 0,5,1,6,2,7. The last ring appears only as the lower member of a pair.
            for (int ts = 0; ts < liczbaIndeksów / 2; ts++)
            {
                idxs.Add(ts);
                idxs.Add(idxs[2 * ts] + liczbaSekcjiNaRównoleżnikach + 1);
            }
            ZbudujBuforIndeksów(idxs.ToArray());
        }

        void ZbudujBuforWerteksów(VertexPositionColor[] tablicaWerteksów)
        {
            buforWerteksów = new VertexBuffer(gd,
                VertexPositionColor.VertexDeclaration,
                tablicaWerteksów.Length, BufferUsage.WriteOnly);
            buforWerteksów.SetData<VertexPositionColor>(tablicaWerteksów);
        }

        void ZbudujBuforIndeksów(int[] tablicaIndeksów)
        {
            // The 32-bit index size matches the int array.
            buforIndeksów = new IndexBuffer(gd,
              IndexElementSize.ThirtyTwoBits,
              tablicaIndeksów.Length, BufferUsage.WriteOnly);
            buforIndeksów.SetData<int>(tablicaIndeksów);
        }

        public void Rysuj(Effect efekt)
        {
            // Index count of one band; 2(M+1) strip indices yield 2M triangles, the count passed
            // last.
            int na1 = 2 * (liczbaSekcjiNaRównoleżnikach + 1);
            foreach (EffectPass pass in efekt.CurrentTechnique.Passes)
            {
                pass.Apply();
                gd.Indices = buforIndeksów;
                gd.SetVertexBuffer(buforWerteksów);
                // Band j's strip starts at j × na1 in the index buffer, the order in which the
                // constructor wrote the pairs.
                for (int j = 0; j < liczbaSekcjiNaPołudnikach; j++)
                    gd.DrawIndexedPrimitives(PrimitiveType.TriangleStrip,
                        0, 0, na1, j * na1, liczbaSekcjiNaRównoleżnikach * 2);
            }
        }
    }
}
