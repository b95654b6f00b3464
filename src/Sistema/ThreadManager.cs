using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.Sistema
{
    /// <summary>
    /// Executa cada codi cada període amb l'últim GameTime. A la Xbox 360 cada codi anava al seu fil
    /// de maquinari; aquí s'executen des de l'Update, al fil del joc, ja que el SpriteBatch i les
    /// llistes de l'escenari no són segurs entre fils.
    /// </summary>
    class ThreadManager
    {
        private class Thread
        {
            public ThreadCode code;
            public double period;
            public double elapsed;
        }

        private List<Thread> threads;

        public ThreadManager()
        {
            this.threads = new List<Thread>();
        }

        /// <summary>
        /// Afegeix un codi a executar cada periodMs mil·lisegons (hwThread era el fil de la Xbox 360)
        /// </summary>
        public void AddThread(ThreadCode code, int periodMs, int hwThread)
        {
            Thread t = new Thread();
            t.code = code;
            t.period = periodMs;
            this.threads.Add(t);
        }

        public void Update(ref GameTime gTime)
        {
            //Còpia: un codi pot afegir o treure fils
            foreach (Thread t in this.threads.ToArray())
            {
                t.elapsed += gTime.ElapsedGameTime.TotalMilliseconds;
                if (t.elapsed >= t.period)
                {
                    t.elapsed %= t.period;
                    t.code(gTime);
                }
            }
        }

        /// <summary>
        /// Atura i oblida tots els codis; el gestor es pot tornar a fer servir
        /// </summary>
        public void Dispose()
        {
            this.threads.Clear();
        }
    }
}
