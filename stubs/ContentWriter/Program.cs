// Substitut de build: escriu els .xnb que MGCB no pot construir en aquestes màquines
// (els efectes volen el compilador de shaders de Windows, els models una glibc més nova
// per a Assimp i les cançons ffprobe). Ús: dotnet ContentWriter.dll <carpeta Content>
using System;
using System.IO;

namespace ContentWriter
{
    internal class Program
    {
        /// <summary> Cançons: Music/NOM.xnb + Music/NOM.ogg (silenci) </summary>
        private static readonly string[] Songs = { "Menu" };

        private readonly string root;

        private Program(string root)
        {
            this.root = root;
        }

        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Ús: ContentWriter <carpeta Content>");
                return 1;
            }
            Program p = new Program(args[0]);
            p.WriteXnb("Effects/Blur", new[] { "EffectReader" }, 0, w =>
            {
                w.Write7BitEncodedInt(1);
                w.Write(Mgfx.Blur());
            });
            for (int i = 0; i < 6; i++)
            {
                // Each player and enemy model is a plain box of the given width, height and depth,
                // not geometry taken from a source model as MGCB would build it.
                p.WriteBox("Models/Player" + i, 96, 40, 40);
            }
            for (int i = 0; i < 4; i++)
            {
                p.WriteBox("Models/Enemy" + i, 80, 56, 56);
            }
            foreach (string song in Songs)
            {
                p.WriteSong(song);
            }
            return 0;
        }

        /// <summary> Capçalera XNB (DesktopGL, v5, sense comprimir) + lectors + cos </summary>
        private void WriteXnb(string name, string[] readers, int shared, Action<BinaryWriter> body)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write7BitEncodedInt(readers.Length);
            foreach (string r in readers)
            {
                w.Write("Microsoft.Xna.Framework.Content." + r);
                w.Write(0);
            }
            w.Write7BitEncodedInt(shared);
            body(w);
            w.Flush();
            string path = Path.Combine(this.root, name + ".xnb");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter f = new BinaryWriter(File.Create(path)))
            {
                f.Write("XNBd".ToCharArray());
                f.Write((byte)5);
                f.Write((byte)0);
                f.Write((int)ms.Length + 10);
                f.Write(ms.ToArray());
            }
        }

        private void WriteSong(string name)
        {
            this.WriteXnb("Music/" + name, new[] { "SongReader", "Int32Reader" }, 0, w =>
            {
                w.Write7BitEncodedInt(1);
                w.Write(name + ".ogg");
                w.Write7BitEncodedInt(2);
                // Declares a fixed 1000 ms duration whatever the copied audio file holds.
                w.Write(1000);
            });
            // The song's audio is a copy of Silence.ogg from the tool's own folder rather than a
            // conversion of the source track, so the song plays whatever that file holds.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Silence.ogg"), Path.Combine(this.root, "Music", name + ".ogg"), true);
        }

        /// <summary> Model d'una caixa centrada a l'origen: 1 os, 1 malla, 1 part, efecte compartit </summary>
        private void WriteBox(string name, float width, float height, float depth)
        {
            float[] h = { width / 2, height / 2, depth / 2 };
            string[] readers = { "ModelReader", "StringReader", "VertexBufferReader", "VertexDeclarationReader", "IndexBufferReader", "EffectReader" };
            this.WriteXnb(name, readers, 3, w =>
            {
                w.Write7BitEncodedInt(1);
                w.Write(1u);
                w.Write7BitEncodedInt(2);
                w.Write("Root");
                Mgfx.Floats(w, Mgfx.Identity);
                w.Write((byte)0);
                w.Write(0u);
                w.Write(1);
                w.Write7BitEncodedInt(2);
                w.Write("Box");
                w.Write((byte)1);
                Mgfx.Floats(w, 0, 0, 0, MathF.Sqrt(h[0] * h[0] + h[1] * h[1] + h[2] * h[2]));
                w.Write7BitEncodedInt(0);
                Mgfx.Ints(w, 1, 0, 24, 0, 12);
                w.Write7BitEncodedInt(0);
                for (int i = 1; i <= 3; i++)
                {
                    w.Write7BitEncodedInt(i);
                }
                w.Write((byte)1);
                w.Write7BitEncodedInt(0);

                // Recurs 1: vèrtexs Position + Normal (Vector3), 24 bytes
                w.Write7BitEncodedInt(3);
                Mgfx.Ints(w, 24, 2, 0, 2, 0, 0, 12, 2, 3, 0);
                w.Write(24u);
                for (int a = 0; a < 3; a++)
                {
                    for (int s = -1; s <= 1; s += 2)
                    {
                        for (int c = 0; c < 4; c++)
                        {
                            float[] p = new float[3], n = new float[3];
                            p[a] = s * h[a];
                            n[a] = s;
                            p[(a + 1) % 3] = (c == 1 || c == 2 ? 1 : -1) * h[(a + 1) % 3];
                            p[(a + 2) % 3] = s * (c >= 2 ? 1 : -1) * h[(a + 2) % 3];
                            Mgfx.Floats(w, p);
                            Mgfx.Floats(w, n);
                        }
                    }
                }

                // Recurs 2: índexs de 16 bits
                w.Write7BitEncodedInt(5);
                w.Write(true);
                w.Write(72);
                for (int q = 0; q < 6; q++)
                {
                    foreach (int i in new[] { 0, 1, 2, 0, 2, 3 })
                    {
                        w.Write((short)(q * 4 + i));
                    }
                }

                // Recurs 3: efecte
                w.Write7BitEncodedInt(6);
                w.Write(Mgfx.Model());
            });
        }
    }
}
