/*
 * Creates the game object, runs its loop until it ends, and disposes it on exit.
 */
namespace Divine_Justice_Zero
{
    static class Program
    {
        /// <summary>
        /// Punt d'entrada del joc
        /// </summary>
        static void Main(string[] args)
        {
            using (DivineJusticeZero game = new DivineJusticeZero())
            {
                game.Run();
            }
        }
    }
}
