// Substitut de build: efectes MGFX (perfil OpenGL, shaders GLSL escrits a mà com els de MojoShader).
// Els paràmetres van transposats (com els desa EffectParameter.SetValue): registre i = columna i de la matriu XNA.
using System.IO;
using System.Linq;
using System.Text;

namespace ContentWriter
{
    internal static class Mgfx
    {
        public static readonly float[] Identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        private const string Fixup = "gl_Position.y = gl_Position.y * posFixup.y;\ngl_Position.xy += posFixup.zw * gl_Position.ww;\ngl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n}\n";

        /// <summary> Tècnica Color: posició ja en espai de clip, color uniforme </summary>
        public static byte[] Blur()
        {
            string vs = "uniform vec4 posFixup;\nattribute vec4 vs_v0;\nvoid main()\n{\ngl_Position = vs_v0;\n" + Fixup;
            string ps = "uniform vec4 ps_uniforms_vec4[1];\nvoid main()\n{\ngl_FragColor = ps_uniforms_vec4[0];\n}\n";
            return Build("Color", vs, ps, new[] { "Color" }, new[] { 1 }, new float[1][], new int[0], new[] { 0 });
        }

        /// <summary> Llum puntual difusa + ambient sobre material gris </summary>
        public static byte[] Model()
        {
            string vs = "uniform vec4 vs_uniforms_vec4[12];\nuniform vec4 posFixup;\nattribute vec4 vs_v0;\nattribute vec4 vs_v1;\n"
                + "varying vec4 vTexCoord0;\nvarying vec4 vTexCoord1;\n"
                + "#define M(v, i) vec4(dot(v, vs_uniforms_vec4[i]), dot(v, vs_uniforms_vec4[i + 1]), dot(v, vs_uniforms_vec4[i + 2]), dot(v, vs_uniforms_vec4[i + 3]))\n"
                + "void main()\n{\nvec4 w = M(vs_v0, 0);\nvTexCoord0 = w;\nvTexCoord1 = M(vec4(vs_v1.xyz, 0.0), 0);\ngl_Position = M(M(w, 4), 8);\n" + Fixup;
            string ps = "uniform vec4 ps_uniforms_vec4[3];\nvarying vec4 vTexCoord0;\nvarying vec4 vTexCoord1;\nvoid main()\n{\n"
                + "float d = max(dot(normalize(vTexCoord1.xyz), normalize(ps_uniforms_vec4[0].xyz - vTexCoord0.xyz)), 0.0);\n"
                + "gl_FragColor = vec4(0.6 * (ps_uniforms_vec4[2].rgb + ps_uniforms_vec4[1].rgb * d), 1.0);\n}\n";
            string[] names = { "World", "View", "Projection", "LightPosition", "LightColor", "AmbientLightColor" };
            float[][] init = { Identity, Identity, Identity, null, null, null };
            return Build("Model", vs, ps, names, new[] { 4, 4, 4, 1, 1, 1 }, init, new[] { 0, 1, 2 }, new[] { 3, 4, 5 });
        }

        public static void Ints(BinaryWriter w, params int[] v)
        {
            foreach (int i in v)
            {
                w.Write(i);
            }
        }

        public static void Floats(BinaryWriter w, params float[] v)
        {
            foreach (float f in v)
            {
                w.Write(f);
            }
        }

        /// <summary> Efecte amb la mida davant (EffectReader); rows 4 = float4x4, 1 = float4 (float3 si es diu LightPosition) </summary>
        private static byte[] Build(string technique, string vs, string ps, string[] names, int[] rows, float[][] init, int[] vsParams, int[] psParams)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            int[][] buffers = vsParams.Length > 0 ? new[] { vsParams, psParams } : new[] { psParams };
            w.Write(buffers.Length);
            foreach (int[] b in buffers)
            {
                w.Write(b == vsParams ? "vs_uniforms_vec4" : "ps_uniforms_vec4");
                w.Write((short)(b.Sum(p => rows[p]) * 16));
                w.Write(b.Length);
                int offset = 0;
                foreach (int p in b)
                {
                    w.Write(p);
                    w.Write((ushort)offset);
                    offset += rows[p] * 16;
                }
            }
            w.Write(2);
            WriteShader(w, true, vs, vsParams.Length > 0 ? new byte[] { 0 } : new byte[0], vs.Contains("vs_v1") ? 2 : 1);
            WriteShader(w, false, ps, new[] { (byte)(buffers.Length - 1) }, 0);
            w.Write(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                int cols = names[i] == "LightPosition" ? 3 : 4;
                w.Write((byte)(rows[i] == 4 ? 2 : 1));
                w.Write((byte)3);
                w.Write(names[i]);
                w.Write("");
                w.Write(0);
                w.Write((byte)rows[i]);
                w.Write((byte)cols);
                Ints(w, 0, 0);
                for (int k = 0; k < rows[i] * cols; k++)
                {
                    w.Write(init[i] != null ? init[i][k] : 0f);
                }
            }
            w.Write(1);
            w.Write(technique);
            Ints(w, 0, 1);
            w.Write("P0");
            Ints(w, 0, 0, 1);
            w.Write(new byte[3]);
            w.Write(0x5846474D);
            w.Flush();

            byte[] body = ms.ToArray();
            int key = -2128831035;
            foreach (byte b in body)
            {
                key = (key ^ b) * 16777619;
            }
            MemoryStream fx = new MemoryStream();
            BinaryWriter f = new BinaryWriter(fx);
            f.Write(body.Length + 10);
            f.Write(0x5846474D);
            f.Write((byte)10);
            f.Write((byte)0);
            f.Write(key);
            f.Write(body);
            f.Flush();
            return fx.ToArray();
        }

        /// <summary> Shader GLSL: atributs vs_v0 = POSITION0, vs_v1 = NORMAL0 </summary>
        private static void WriteShader(BinaryWriter w, bool vertex, string glsl, byte[] buffers, int attributes)
        {
            byte[] code = Encoding.ASCII.GetBytes(glsl);
            w.Write(vertex);
            w.Write(code.Length);
            w.Write(code);
            w.Write((byte)0);
            w.Write((byte)buffers.Length);
            w.Write(buffers);
            w.Write((byte)attributes);
            for (int a = 0; a < attributes; a++)
            {
                w.Write("vs_v" + a);
                w.Write((byte)(a == 0 ? 0 : 3));
                w.Write((byte)0);
                w.Write((short)0);
            }
        }
    }
}
