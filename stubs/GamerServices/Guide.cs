// Substitut de Microsoft.Xna.Framework.GamerServices (Xbox Live), que MonoGame no té.
// Només els membres que el joc crida. La versió és sempre de prova (no pagada):
// només la crida pròpia d'un test la pot canviar.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary> Versió de prova: sempre, llevat que un test ho canviï </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary> No hi ha cap guia de sistema que es pugui obrir </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary> No hi ha botiga: no obre res </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
