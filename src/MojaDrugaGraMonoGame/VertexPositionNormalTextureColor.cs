/*
 * Defines a vertex layout with position, normal, texture coordinates and colour, which the indexed
 * sphere uses for its vertex buffer. A static constructor builds one shared declaration and the
 * explicit IVertexType property returns it, so every buffer of this type describes its data the
 * same way.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MojaDrugaGraMonoGame
{
    public struct VertexPositionNormalTextureColor : IVertexType
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinates;
        public Color Color;

        public static readonly VertexDeclaration VertexDeclaration;

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }

        public VertexPositionNormalTextureColor(Vector3 position,
                                                Vector3 normal,
                                                Vector2 textureCoordinates,
                                                Color color)
        {
            Position = position;
            Normal = normal;
            TextureCoordinates = textureCoordinates;
            Color = color;
        }

        static VertexPositionNormalTextureColor()
        {
            // Byte offsets must track the field sizes and order. The two 12-byte Vector3 fields
            // end at 24, the 8-byte Vector2 ends at 32, and the 4-byte Color ends a 36-byte
            // vertex.
            VertexDeclaration = new VertexDeclaration(
                new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
                new VertexElement(32, VertexElementFormat.Color, VertexElementUsage.Color, 0)
                );
        }
    }
}
