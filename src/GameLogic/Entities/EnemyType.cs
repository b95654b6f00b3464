using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.GameLogic.Entities.Utils;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    /// <summary>
    /// Tipus d'enemic (es llegeix de l'XML de l'escenari): model, paràmetres, cadència i tret
    /// </summary>
    public class EnemyType : Model3D
    {
        /// <summary> Model a Content/Models </summary>
        public string ModelName;
        /// <summary> Vida i poder </summary>
        public Params Param;
        /// <summary> Mil·lisegons entre trets </summary>
        public int Cadency;
        /// <summary> Índex del tipus de tret de l'escenari </summary>
        public int Shot;
        /// <summary> Velocitat horitzontal en píxels per segon </summary>
        public float Speed;

        public void LoadContent(ref ContentManager content)
        {
            LoadModel(ref content, this.ModelName);
        }

        public void Draw(Vector3 pos, float rota, int exploCount, Vector2 exploPos, Vector3 lightPos, int damaged, ref SpriteBatch sp)
        {
            DrawModel3D(exploCount, exploPos, pos, lightPos, rota, 0f, damaged, ref sp);
        }
    }
}
