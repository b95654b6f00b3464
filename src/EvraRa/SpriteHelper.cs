/*
 * Keeps a list of named textured sprites and draws them in insertion order in one SpriteBatch
 * pass, each with an optional caption to its right. Names act as keys: adding an existing name
 * replaces that entry in its slot, so it keeps its place in the draw order, and removing a name
 * drops every match. Textures load through the ContentManager given to the constructor, and
 * captions use its font.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace EvraRa
{
    /// <summary>
    /// Gestor de sprites d'una pantalla: es guarden per nom (afegir un nom que ja hi és el substitueix)
    /// </summary>
    public class SpriteHelper
    {
        private class Sprite
        {
            public string name;
            public Texture2D texture;
            public Vector2 position;
            public float rotation;
            public float scale;
            public Color color;
            public string text;
        }

        private List<Sprite> sprites;
        private ContentManager content;
        private SpriteFont font;

        public SpriteHelper(ContentManager content, SpriteFont font)
        {
            this.sprites = new List<Sprite>();
            this.content = content;
            this.font = font;
        }

        public void AddSprite(string name, string asset, float x, float y)
        {
            // The short overloads default to no rotation, scale 1, full opacity and no caption.
            AddSprite(name, asset, x, y, 0f, 1f, 255, null);
        }

        public void AddSprite(string name, string asset, float x, float y, float rotation, float scale, int alpha)
        {
            AddSprite(name, asset, x, y, rotation, scale, alpha, null);
        }

        /// <summary>
        /// Afegeix un sprite amb un text al costat (p.e. el botó A amb "Accept")
        /// </summary>
        public void AddSprite(string name, string asset, float x, float y, float rotation, float scale, int alpha, string text)
        {
            Sprite s = new Sprite();
            s.name = name;
            s.texture = this.content.Load<Texture2D>(asset);
            s.position = new Vector2(x, y);
            s.rotation = rotation;
            s.scale = scale;
            // Alpha 0..255 becomes a premultiplied tint, as AlphaBlend expects: with alpha 128 the
            // colour is White times about 0.502, so RGB and A all end up near 128.
            s.color = Color.White * (alpha / 255f);
            s.text = text;
            // Replace-or-append keeps names unique for sprites added through this method, and a
            // replaced sprite keeps its slot in the draw order.
            int i = this.sprites.FindIndex(delegate(Sprite o) { return o.name == name; });
            if (i >= 0)
                this.sprites[i] = s;
            else
                this.sprites.Add(s);
        }

        public void RemoveSprite(string name)
        {
            this.sprites.RemoveAll(delegate(Sprite o) { return o.name == name; });
        }

        public void DrawSprites(ref SpriteBatch sp)
        {
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            foreach (Sprite s in this.sprites)
            {
                // Origin Vector2.Zero makes rotation and scaling pivot on the top-left corner at
                // position.
                sp.Draw(s.texture, s.position, null, s.color, s.rotation, Vector2.Zero, s.scale, SpriteEffects.None, 0f);
                if (s.text != null)
                {
                    float h = s.texture.Height * s.scale;
                    // The caption starts 10 px past the right edge of the scaled texture and is
                    // vertically centred on it. Example: a 64 px texture at scale 0.5 placed at
                    // (100,200) with LineSpacing 20 gives h=32, x=100+32+10=142,
                    // y=200+(32-20)/2=206. Rotation is not taken into account here.
                    Vector2 pos = new Vector2(s.position.X + s.texture.Width * s.scale + 10f, s.position.Y + (h - this.font.LineSpacing) / 2f);
                    sp.DrawString(this.font, s.text, pos, s.color);
                }
            }
            sp.End();
        }
    }
}
